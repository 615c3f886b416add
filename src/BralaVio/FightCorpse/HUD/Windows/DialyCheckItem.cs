/*
 * One reward cell of the daily check-in grid: shows the goods icon and count, and marks the cell
 * as today's or as already checked from the VO's status.
 */
using UnityEngine;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.DialyCheck;
using BrateLix.Scene.VO.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DialyCheckItem : MonoBehaviour
    {
        public UITexture icon;
        public UILabel labNum;
        public GameObject checkedGo;
        public GameObject todayGo;
        public DialyCheckVO dialyCheckVO;

        public void SetData(DialyCheckVO vo)
        {
            dialyCheckVO = vo;
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(vo.goods);
            if (basic != null)
            {
                icon.mainTexture = basic.goodsIcon();
            }
            labNum.text = "x" + vo.num;
            // Status 1 is today's reward and status 2 is already checked; any other value shows
            // neither mark.
            todayGo.SetActive(vo.status == 1);
            checkedGo.SetActive(vo.status == 2);
        }

        public void SetCheked()
        {
            // Also writes status 2 into the shared VO, so a later SetData with it stays checked.
            dialyCheckVO.status = 2;
            todayGo.SetActive(false);
            checkedGo.SetActive(true);
        }
    }
}
