using System.Collections.Generic;
using BrateLix.HUD.Windows;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class GetGoodsWin : BaseWindow
    {
        public UILabel labGoods;

        public void SetData(Dictionary<int, int> goods, bool isSubmit = false)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<int, int> pair in goods)
            {
                GoodsBasic basic = GoodsListManage.Instance.getBasicGood(pair.Key);
                lines.Add((basic == null ? pair.Key.ToString() : basic.goods_name) + " x" + pair.Value);
            }
            labGoods.text = string.Join("\n", lines);
        }
    }
}
