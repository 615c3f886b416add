namespace BrateLix.Scene.Fight
{
    public class ActHitManager
    {
        private static readonly ActHitManager _instance = new ActHitManager();

        public static ActHitManager Instance
        {
            get
            {
                return ActHitManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
