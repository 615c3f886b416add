/*
 * One entry of AreaVO.monsterList: dropId, type, hp, attack and skillId.
 */
namespace BrateLix.Scene.VO.map
{
    public class AreaMonsterVO
    {
        public int dropId;
        public int type;
        public int hp;
        public int attack;
        public int skillId;
    }
}
