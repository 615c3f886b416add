/*
 * Plain fields for one monster: id, type, hp, attack, skillId.
 */
namespace BrateLix.Scene.VO
{
    public class MonsterVo
    {
        public int id;
        public int type;
        public int hp;
        public int attack;
        public int skillId;
    }
}
