/*
 * One city row of the world map: shows the city id and a lock while the city is closed, adds a
 * FuBenListItem for each of its maps, and passes map clicks up through OnOpenFuBen together with
 * the city.
 */
using UnityEngine;
using BrateLix.Resources;
using BrateLix.Scene.VO.map;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class CityItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labStar;
        public GameObject lockGo;
        public UITable mapContent;
        public OpenFuBenDelegateEvent OnOpenFuBen;

        private CityVO cityVO;
        private FuBenListItem lastOpen;

        public void SetData(CityVO vo)
        {
            cityVO = vo;
            labName.text = vo.id.ToString();
            lockGo.SetActive(!vo.isOpened);
            int star = 0;
            // Items are added without removing earlier ones, so calling SetData twice lists the
            // maps twice.
            foreach (MapVO map in vo.maps)
            {
                FuBenListItem item = ResourcesManager.Instance.InstantiateHUDObject("FuBenListItem").GetComponent<FuBenListItem>();
                item.transform.parent = mapContent.transform;
                item.transform.localScale = Vector3.one;
                item.SetData(map);
                item.OnClickItem = OnClickMap;
                // Overwritten on every open map, so the last open map in list order wins; it stays
                // null if none is open.
                if (map.isOpened)
                {
                    lastOpen = item;
                }
                star += map.star;
            }
            // Three stars per map is the maximum: two maps with 2 and 3 stars show 5/6.
            labStar.text = star + "/" + vo.maps.Count * 3;
            // Asks the UITable to lay out the new children.
            mapContent.repositionNow = true;
        }

        public FuBenListItem GetlLastOpen()
        {
            return lastOpen;
        }

        private void OnClickMap(MapVO mapVO)
        {
            if (OnOpenFuBen != null)
            {
                OnOpenFuBen(cityVO, mapVO);
            }
        }
    }
}
