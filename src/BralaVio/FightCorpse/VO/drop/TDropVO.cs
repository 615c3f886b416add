/*
 * Plain data that holds a drop id with code and item strings.
 */
namespace BralaVio.FightCorpse.VO.drop
{
    public class TDropVO
    {
        public int drop_id;
        public string code;
        public string itemStr;
    }
}
