namespace BrateLix.Scene.Skill
{
    public class Type2SkillIdManager
    {
        private static readonly Type2SkillIdManager _instance = new Type2SkillIdManager();

        public static Type2SkillIdManager Instance
        {
            get
            {
                return Type2SkillIdManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
