namespace BralaVio.FightCorpse.Configs
{
    public class BetGoodsConfig
    {
        private static readonly BetGoodsConfig _instance = new BetGoodsConfig();

        public static BetGoodsConfig Instance
        {
            get
            {
                return BetGoodsConfig._instance;
            }
        }

        public void InitData()
        {
            // Nothing in the game reads a table of this manager.
        }
    }
}
