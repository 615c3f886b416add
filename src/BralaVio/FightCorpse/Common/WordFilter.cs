using System;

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
            throw new NotImplementedException("config data");
        }
    }
}
