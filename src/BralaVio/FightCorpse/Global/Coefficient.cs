using System;

namespace BralaVio.FightCorpse.Global
{
    public class Coefficient
    {
        private static readonly Coefficient _instance = new Coefficient();

        public static Coefficient Instance
        {
            get
            {
                return Coefficient._instance;
            }
        }

        public string MapResId;

        public void InitData()
        {
            throw new NotImplementedException("config data");
        }
    }
}
