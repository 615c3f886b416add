using System;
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

        public static DropVO GetDropVO(int id, int num)
        {
            // num is the pack's price (drop 10014 is priced 30).
            DropVO vo = GetDropVO(id);
            vo.price = num;
            return vo;
        }
    }
}
