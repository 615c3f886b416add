/*
 * Builds a horizontally paged map with one page for each city whose id is above zero, each page
 * paired with a page-indicator toggle, and keeps the indicator, a focus effect and the two gift
 * buttons in step with the scroll position. Pages are 800 units wide. Dragging or the prev/next
 * buttons move the scroll view, and onStoppedMoving turns its x position back into a page index,
 * lights that page's toggle and places the focus effect on the item GetlLastOpen returns for that
 * city. Opening a dungeon or gift window works only while the focus effect is showing, and that
 * window's close event shows it again.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.Map;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Characters;
using BrateLix.Scene;
using BrateLix.HUD;
using System.Collections.Generic;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Configs;


namespace BralaVio.FightCorpse.HUD.Windows
{
    public class WorldMap : BaseWindow
    {
        public UIScrollView cityScroll;
        public UITable cityItemContent;
        public UITable pageItemContent;

        /// <summary>
        /// Filled in the same order as pageItemArr below, so index i in both lists refers to the
        /// same city and page.
        /// </summary>
        private List<CityItem> cityItemArr;
        private List<UIToggle> pageItemArr;

        public GameObject btnPrev;
        public GameObject btnNext;
        public GameObject btnLibao1;
        public GameObject btnLibao2;

        /// <summary>
        /// Its active state doubles as the gate that OnOpenFuBen and OnShowLiBao check, so it is
        /// hidden while scrolling and while a child window is open.
        /// </summary>
        public GameObject focuceffect;

        /// <summary>
        /// Counts cities that are open and have at least one open map, then serves as a 1-based
        /// page number to scroll to when the window opens.
        /// </summary>
        private int prevCityId = 0;
        private int curSelModel = 1;

        public override void OnAwake()
        {
            base.OnAwake();
            SetEeffctRenderQueue(focuceffect);
            focuceffect.SetActive(false);
            cityScroll.onDragStarted += onDragStarted;
            cityScroll.onStoppedMoving += onStoppedMoving;
            btnPrev.AddComponent<UIEventListener>().onClick = OnPrev;
            btnNext.AddComponent<UIEventListener>().onClick = OnNext;
            btnLibao1.AddComponent<UIEventListener>().onClick = OnShowLiBao;
            btnLibao2.AddComponent<UIEventListener>().onClick = OnShowLiBao;
            cityItemArr = new List<CityItem>();
            pageItemArr = new List<UIToggle>();

            foreach (CityVO cityVO in MapManager.Instance.CityDic.Values)
            {
                if (cityVO.id > 0)
                {
                    // Each added city widens the table by one column, so all city items stay on a
                    // single row.
                    cityItemContent.columns++;
                    Transform trans = InstantiateHUDObject("CityItem").transform;
                    trans.parent = cityItemContent.transform;
                    trans.localPosition = Vector3.zero;
                    trans.localScale = Vector3.one;
                    CityItem cityItem = trans.GetComponent<CityItem>();
                    cityItem.OnOpenFuBen = OnOpenFuBen;
                    cityItem.SetData(cityVO);
                    cityItemArr.Add(cityItem);

                    trans = InstantiateHUDObject("pageItem").transform;
                    trans.parent = pageItemContent.transform;
                    trans.localPosition = Vector3.zero;
                    trans.localScale = Vector3.one;
                    pageItemArr.Add(trans.GetComponent<UIToggle>());
                    // A city counts towards prevCityId only if the city itself is open and at
                    // least one of its maps is open.
                    bool isOpen = false;
                    foreach (MapVO vo in cityVO.maps)
                    {
                        if (vo.isOpened)
                        {
                            isOpen = true;
                            break;
                        }
                    }
                    if (cityVO.isOpened)
                    {
                        if (isOpen)
                        {
                            prevCityId += 1;
                        }

                    }

                }
            }

            pageItemContent.repositionNow = true;
            cityItemContent.repositionNow = true;
            SceneManager.Instance.CurFubenLevel = curSelModel;

            // The scroll runs after a 0.1 s delay through Invoke, and OnClose cancels it if the
            // window closes first; with no counted city the view just resets to its start.
            if (prevCityId > 0)
            {
                Invoke("ResetCityScroll", 0.1f);
            }
            else
            {
                cityScroll.ResetPosition();
            }
        }
        private int curIndex = 0;
        private UIToggle prePageItem;
        private void onStoppedMoving()
        {
            if (pageItemArr == null) return;
            // Page index from the scroll offset: x = -1650 gives 1650 / 800 = 2.06, floored to 2;
            // an offset right of zero gives the same index as its mirror on the left.
            curIndex = Mathf.FloorToInt(Mathf.Abs(Mathf.CeilToInt(cityScroll.transform.localPosition.x) / 800f));

            // The previously lit toggle is turned off before the new one is lit, so only one
            // indicator is on.
            if (prePageItem != null)
                prePageItem.value = false;

            if (curIndex > -1 && curIndex < pageItemArr.Count)
            {
                prePageItem = pageItemArr[curIndex];
                prePageItem.value = true;
            }

            FuBenListItem item = cityItemArr[curIndex].GetlLastOpen();
            if (item != null)
            {
                focuceffect.transform.position = item.transform.position;
                focuceffect.SetActive(true);
            }
            else
            {
                focuceffect.SetActive(false);
            }
        }

        /// <summary>
        /// Dragging clears the indicator and hides the focus effect, which also blocks opening
        /// windows until the scroll settles.
        /// </summary>
        private void onDragStarted()
        {
            if (prePageItem != null)
                prePageItem.value = false;
            focuceffect.SetActive(false);
        }

        private void ResetCityScroll()
        {
            // Springs to page prevCityId - 1 with strength 10, so three counted cities give x =
            // -1600. onStoppedMoving runs on arrival, so the indicator and effect update just as
            // they do after a drag.
            SpringPanel springPanel = SpringPanel.Begin(cityScroll.gameObject, new Vector3((prevCityId - 1) * -800, 0, 0), 10);
            springPanel.onFinished = onStoppedMoving;
        }

        private void OnPrev(GameObject btn)
        {
            int pageIndex = Mathf.FloorToInt(Mathf.Abs(Mathf.CeilToInt(cityScroll.transform.localPosition.x) / 800f));
            SpringPanel springPanel;
            // Steps one page left and does nothing on page 0; onDragStarted runs first so the
            // indicator and effect stay hidden during the spring.
            if (pageIndex > 0)
            {
                onDragStarted();
                springPanel = SpringPanel.Begin(cityScroll.gameObject, new Vector3((pageIndex - 1) * -800, 0, 0), 10);
                springPanel.onFinished = onStoppedMoving;
            }
        }

        private void OnNext(GameObject btn)
        {
            int pageIndex = Mathf.FloorToInt(Mathf.Abs(Mathf.CeilToInt(cityScroll.transform.localPosition.x) / 800f));
            SpringPanel springPanel;
            // Stops at the last page, whose index is the page count minus one.
            if (pageIndex < pageItemArr.Count - 1)
            {
                onDragStarted();
                springPanel = SpringPanel.Begin(cityScroll.gameObject, new Vector3((pageIndex + 1) * -800, 0, 0), 10);
                springPanel.onFinished = onStoppedMoving;
            }
        }

        public void OnOpenFuBen(CityVO cityVO, MapVO mapVO)
        {

            // Ignored while the focus effect is hidden, that is during scrolling or while another
            // window from this map is open; FuBenWindowClose brings the effect and gift buttons
            // back when the child window closes.
            if (focuceffect.activeInHierarchy)
            {
                Transform trans = SceneManager.Instance.CurrentSence.ShowWindow("FuBenWindow").transform;
                FuBenWindow fuBenWindow = trans.GetComponent<FuBenWindow>();
                fuBenWindow.SetData(cityVO.id);
                fuBenWindow.ClickFuBenListItem(mapVO);
                fuBenWindow.OnCloseEvent += FuBenWindowClose;

                focuceffect.SetActive(false);
                btnLibao1.SetActive(false);
                btnLibao2.SetActive(false);
            }
        }

        private void FuBenWindowClose()
        {
            focuceffect.SetActive(true);
            btnLibao1.SetActive(true);
            btnLibao2.SetActive(true);
        }

        public override void OnClose(GameObject button)
        {
            // The cast requires the current scene to be a HomeScene and throws
            // InvalidCastException otherwise; cancelling ResetCityScroll stops a pending delayed
            // scroll from running after close.
            HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
            homeScene.PlayPosition(false);
            CancelInvoke("ResetCityScroll");
            base.OnClose(button);
        }

        private void OnShowLiBao(GameObject btn)
        {
            int id = 0;
            // The gift id is picked by the button's GameObject name: TongGuan gives 1, ZhanDui
            // gives 2, and any other name gives 0.
            if (btn.name == "TongGuan")
            {
                id = 1;
            }
            else if (btn.name == "ZhanDui")
            {
                id = 2;
            }
            if (focuceffect.activeInHierarchy)
            {
                focuceffect.SetActive(false);
                btnLibao1.SetActive(false);
                btnLibao2.SetActive(false);
                DropBoxWindow win = ((HomeScene)SceneManager.Instance.CurrentSence).ShowLBWindow(id);

                win.isFromHome = false;
                win.OnCloseEvent += FuBenWindowClose;
            }
        }
    }

}
