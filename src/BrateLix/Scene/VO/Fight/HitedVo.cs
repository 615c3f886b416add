/*
 * Holds a single int, damage, and nothing else.
 */
namespace BrateLix.Scene.VO.Fight
{
    public class HitedVo
    {
        public int damage;
    }
}
