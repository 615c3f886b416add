/*
 * Returns clones of DropManager's DropVOs, optionally with a new price, so edits leave the stored
 * entry's fields and item list unchanged; the ItemVOs inside stay shared.
 */
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.Utils
{
    public static class DropUtils
    {
        public static DropVO GetDropVO(int id)
        {
            return DropManager.Instance.GetDropVOById(id).Clone();
        }

        public static DropVO GetDropVO(int id, int price)
        {
            DropVO vo = GetDropVO(id);
            vo.price = price;
            return vo;
        }
    }
}
