/*
 * Equipment display helpers: a goods-name tip for a goods id, star icons toggled under a "stars"
 * child, an EquipVO built from a goods id and star, and property values formatted as plain numbers
 * or percents.
 */
using UnityEngine;
using BrateLix.HUD;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Utils
{
    public static class EquipUtils
    {
        public static void ShowGoodsTipsByGoodsId(int goodsId)
        {
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsId);
            // Unknown goods ids show nothing.
            if (basic != null)
            {
                HUDManager.Instance.AlertMessageTip(basic.goods_name);
            }
        }

        public static void ShowStar(Transform trans, EquipVO vo)
        {
            // A null EquipVO hides every star.
            ShowStar(trans, vo == null ? 0 : vo.star);
        }

        public static void ShowStar(Transform trans, int star)
        {
            Transform stars = trans.FindChild("stars");
            if (stars == null)
            {
                return;
            }
            for (int i = 0; i < stars.childCount; i++)
            {
                // Children are lit in order, so star 3 with five children turns on the first three
                // and hides the last two.
                stars.GetChild(i).gameObject.SetActive(i < star);
            }
        }

        public static EquipVO CalculateEquipProperties(int goodsId, int star)
        {
            if (GoodsListManage.Instance.getBasicGood(goodsId) == null)
            {
                return null;
            }
            EquipVO vo = new EquipVO();
            vo.basicId = goodsId;
            vo.star = star;
            // initProperties derives attack, hit and crit from the basic goods and this star; star
            // 2 gives 12/10 of each basic value.
            vo.initProperties();
            return vo;
        }

        public static string MakeEquipPropertyValue(int value, bool isPercent)
        {
            if (isPercent)
            {
                // The value is in hundredths of a percent: 1250 gives "12.5%" and 300 gives "3%".
                return (value / 100f).ToString("0.##") + "%";
            }
            return value.ToString();
        }
    }
}
