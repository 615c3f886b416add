namespace BralaVio.FightCorpse.Common
{
    public class WordFilter
    {
        private static readonly WordFilter _instance = new WordFilter();

        public static WordFilter Instance
        {
            get
            {
                return WordFilter._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
