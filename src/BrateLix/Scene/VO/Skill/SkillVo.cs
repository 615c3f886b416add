/*
 * One row of skill.txt; SkillManager keys it by skill_id.
 */
namespace BrateLix.Scene.VO.Skill
{
    public class SkillVo
    {
        public int skill_id;
        public string icon;
        public float flyspeed;
        public int setCd;
        public int number;
        public float attarea;
        public string action;
        public int hurt;
        public float range;
        public float time;
        /// <summary>
        /// A row with no effect value keeps "0", not null.
        /// </summary>
        public string effect = "0";
        public int sound;
        public int shakemod;
        public int shakecount;
        public float shaketime;
        public float amplitude;
        public int upgrade_gold;
    }
}
