/*
 * Loads fighter base data from role.txt into a dictionary keyed by job and looks roles up by
 * career, so career numbers and job numbers share the same key.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.Role;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Configs
{
    public class RoleBasicConfig
    {
        private static readonly RoleBasicConfig _instance = new RoleBasicConfig();

        public static RoleBasicConfig Instance
        {
            get
            {
                return RoleBasicConfig._instance;
            }
        }

        public Dictionary<int, RoleVO> RoleDic = new Dictionary<int, RoleVO>();

        public IEnumerable<RoleVO> AllRoles
        {
            // A live view of the dictionary values; its order is not guaranteed to match the file.
            get { return RoleDic.Values; }
        }

        public RoleVO GetBasicRoleById(int career)
        {
            RoleVO vo;
            // An unknown career returns null.
            RoleDic.TryGetValue(career, out vo);
            return vo;
        }

        public void InitData()
        {
            foreach (RoleVO vo in ConfigDataManager.Instance.LoadFileToList<RoleVO>("role.txt"))
            {
                // A repeated job overwrites the earlier row.
                RoleDic[vo.job] = vo;
            }
        }
    }
}
