/*
 * Plain award fields keyed by cityid and star; goods is a string.
 */
namespace BrateLix.Scene.VO.map
{
    public class FuBenAwardVO
    {
        public int cityid;
        public int star;
        public string goods;
        public int exp;
        public int gold;
        public int cash;
        public int energy;
        public int love;
    }
}
