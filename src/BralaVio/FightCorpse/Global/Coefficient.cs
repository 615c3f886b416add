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
            // Nothing in the game reads a table of this manager.
        }
    }
}
