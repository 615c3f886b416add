namespace BrateLix.Scene.Monster
{
    public class MonsterManager
    {
        private static readonly MonsterManager _instance = new MonsterManager();

        public static MonsterManager Instance
        {
            get
            {
                return MonsterManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
