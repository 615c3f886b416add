namespace BralaVio.FightCorpse.Common
{
    public class SociatyManager
    {
        private static readonly SociatyManager _instance = new SociatyManager();

        public static SociatyManager Instance
        {
            get
            {
                return SociatyManager._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
