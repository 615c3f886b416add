/*
 * Plain fields goods_id, star and cash, with no logic.
 */
namespace BrateLix.Scene.VO.TuJian
{
    public class TuJianVO
    {
        public int goods_id;
        public int star;
        public int cash;
    }
}
