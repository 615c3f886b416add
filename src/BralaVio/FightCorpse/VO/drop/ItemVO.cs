/*
 * Plain data for one drop item; skillpro and skill start as empty strings rather than null.
 */
namespace BralaVio.FightCorpse.VO.drop
{
    public class ItemVO
    {
        public int id;
        public int type;
        public int goods_id;
        public int num;
        public int star;
        public int probability;
        public string skillpro = string.Empty;
        public string skill = string.Empty;
        public string icon;
        public string name;
    }
}
