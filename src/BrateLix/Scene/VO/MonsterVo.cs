namespace BrateLix.Scene.VO
{
    public class MonsterVo
    {
        public int id;
        public int type;
    }
}
