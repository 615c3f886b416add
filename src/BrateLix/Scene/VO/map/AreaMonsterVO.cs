namespace BrateLix.Scene.VO.map
{
    public class AreaMonsterVO
    {
        public int dropId;
    }
}
