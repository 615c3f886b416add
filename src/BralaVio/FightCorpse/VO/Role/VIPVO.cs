/*
 * Plain per-level data of totals and stat values; daoju starts as an empty string rather than
 * null.
 */
namespace BralaVio.FightCorpse.VO.Role
{
    public class VIPVO
    {
        public int level;
        public int totalPrice;
        public int exp;
        public int bullet_num;
        public int attack;
        public int hp;
        public int def;
        public int crit_hurt;
        public int weapon_speed;
        public int att_distan;
        public string daoju = string.Empty;
    }
}
