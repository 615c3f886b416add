/*
 * One map row: shows the map name, up to stars.Length earned stars and a lock, and reports clicks
 * on open maps through OnClickItem.
 */
using UnityEngine;
using BrateLix.Scene.VO.map;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenListItem : MonoBehaviour
    {
        public UILabel labName;
        public GameObject[] stars;
        public GameObject lockGo;
        public MapVO mapVO;
        public ClickFuBenListItemDelegateEvent OnClickItem;

        public void SetData(MapVO vo)
        {
            mapVO = vo;
            labName.text = vo.name;
            lockGo.SetActive(!vo.isOpened);
            for (int i = 0; i < stars.Length; i++)
            {
                // Star i is lit when i is below vo.star: a value of 2 lights the first two.
                stars[i].SetActive(i < vo.star);
            }
        }

        /// <summary>
        /// NGUI calls this on a click; locked maps ignore it.
        /// </summary>
        private void OnClick()
        {
            if (mapVO.isOpened && OnClickItem != null)
            {
                OnClickItem(mapVO);
            }
        }
    }
}
