/*
 * Plain data: job, two EquipVO slots, and hp and attack values.
 */
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.VO.Role
{
    public class RoleVO
    {
        public int job;
        public EquipVO bodyUp;
        public EquipVO weapon;
        public int hp;
        public int attack;
    }
}
