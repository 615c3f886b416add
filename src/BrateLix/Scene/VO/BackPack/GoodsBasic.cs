/*
 * Plain item data from the goods tables, with an icon loader and an equipment test.
 */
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
        public int attack;
        public int hit;
        public int crit;
        public int att_distan;
        public int weapon_speed;
        public int bullet_num;
        public int stren_gold;

        public Texture goodsIcon()
        {
            // Loads the texture through ResourcesManager on every call, using the icon name.
            return ResourcesManager.Instance.LoadGoodsIcon(icon);
        }

        public bool isEquip()
        {
            // Only types 4 and 5 are not equipment; any other value, 0 included, counts as
            // equipment.
            return type != 4 && type != 5;
        }
    }
}
