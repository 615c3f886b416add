using UnityEngine;
using BrateLix.Resources;

namespace BrateLix.Scene.VO.BackPack
{
    public class GoodsBasic
    {
        public int id;
        public string goods_name;
        public int type;
        public int subtype;
        public int quality;
        public int color;
        public string icon;

        public Texture goodsIcon()
        {
            return ResourcesManager.Instance.LoadGoodsIcon(icon);
        }

        public bool isEquip()
        {
            return type != 4 && type != 5;
        }
    }
}
