namespace BrateLix.Scene.VO.Player
{
    public class PlayerBaseVo
    {
        public string name;
        public int career;
        public int sex;
        public int Cloth;
        public int gunBodyId;
        public int hp;
        public int maxHp;
        public int level;
        public bool isVip;
        public int vipLevel;
    }
}
