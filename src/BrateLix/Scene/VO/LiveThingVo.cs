namespace BrateLix.Scene.VO
{
    public class LiveThingVo
    {
    }
}
