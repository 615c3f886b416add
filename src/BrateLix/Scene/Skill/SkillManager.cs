/*
 * InitData fills SkillDic from skill.txt, keyed by skill_id. Lookups return null until then, or
 * for ids the file lacks.
 */
using System.Collections.Generic;
using BrateLix.Scene.VO.Skill;
using Welrinex.GameBase.SDK;

namespace BrateLix.Scene.Skill
{
    public class SkillManager
    {
        private static readonly SkillManager _instance = new SkillManager();

        public static SkillManager Instance
        {
            get
            {
                return SkillManager._instance;
            }
        }

        public Dictionary<int, SkillVo> SkillDic = new Dictionary<int, SkillVo>();

        public void InitData()
        {
            foreach (SkillVo vo in ConfigDataManager.Instance.LoadFileToList<SkillVo>("skill.txt"))
            {
                // Duplicate skill_id rows: the last one wins.
                SkillDic[vo.skill_id] = vo;
            }
        }

        public SkillVo GetSkillVOByTypeId(int typeId)
        {
            SkillVo vo;
            // Returns null when the id is absent.
            SkillDic.TryGetValue(typeId, out vo);
            return vo;
        }
    }
}
