/*
 * Keeps the drop entries from drop.txt in a public id-keyed dictionary and looks them up by id.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.drop;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Common
{
    public class DropManager
    {
        private static readonly DropManager _instance = new DropManager();

        public static DropManager Instance
        {
            get
            {
                return DropManager._instance;
            }
        }

        public Dictionary<int, DropVO> DropDic = new Dictionary<int, DropVO>();

        public DropVO GetDropVOById(int id)
        {
            DropVO vo;
            // An unknown id returns null.
            DropDic.TryGetValue(id, out vo);
            return vo;
        }

        public void InitData()
        {
            // The dictionary is not cleared first, so a second call overwrites matching ids but
            // keeps ids that are no longer in the file.
            foreach (DropVO vo in ConfigDataManager.Instance.LoadFileToList<DropVO>("drop.txt"))
            {
                DropDic[vo.id] = vo;
            }
        }
    }
}
