/*
 * Plain fields for one goods entry, with no logic.
 */
namespace BrateLix.Scene.VO.BackPack
{
    public class GoodsInfo
    {
        public int id;
        public int goods_id;
        public int type;
        public string name;
        public int star;
        public int stren_num;
        public int level;
        public int num;
        public int location;
    }
}
