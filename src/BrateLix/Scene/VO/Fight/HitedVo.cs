namespace BrateLix.Scene.VO.Fight
{
    public class HitedVo
    {
    }
}
