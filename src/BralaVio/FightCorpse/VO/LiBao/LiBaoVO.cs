/*
 * Plain data with id, price, goods text and payid, which defaults to "0".
 */
namespace BralaVio.FightCorpse.VO.LiBao
{
    public class LiBaoVO
    {
        public int id;
        public string payid = "0";
        public float price;
        public string goods = string.Empty;
    }
}
