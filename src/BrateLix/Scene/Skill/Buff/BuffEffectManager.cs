namespace BrateLix.Scene.Skill.Buff
{
    public class BuffEffectManager
    {
        private static readonly BuffEffectManager _instance = new BuffEffectManager();

        public static BuffEffectManager Instance
        {
            get
            {
                return BuffEffectManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
