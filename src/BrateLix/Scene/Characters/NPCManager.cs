namespace BrateLix.Scene.Characters
{
    public class NPCManager
    {
        private static readonly NPCManager _instance = new NPCManager();

        public static NPCManager Instance
        {
            get
            {
                return NPCManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
