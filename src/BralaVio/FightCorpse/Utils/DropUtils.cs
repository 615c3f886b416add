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
            throw new NotImplementedException("gift and pay windows");
        }
    }
}
