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
        public int upgrade_gold;
    }
}
