/*
 * Plain hp, maxHp, attack and defense fields; PlayerBaseVo extends it.
 */
namespace BrateLix.Scene.VO
{
    public class LiveThingVo
    {
        public int hp;
        public int maxHp;
        public int attack;
        public int defense;
    }
}
