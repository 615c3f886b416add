/*
 * Adds name, level, VIP and other player fields to LiveThingVo's hp, attack and defense.
 */
namespace BrateLix.Scene.VO.Player
{
    public class PlayerBaseVo : BrateLix.Scene.VO.LiveThingVo
    {
        public string name;
        public int career;
        public int sex;
        public int Cloth;
        public int gunBodyId;
        public int level;
        public bool isVip;
        public int vipLevel;
    }
}
