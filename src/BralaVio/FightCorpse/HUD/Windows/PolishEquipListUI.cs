/*
 * Builds a paged, horizontally scrolling grid of equipment slots and fills it from the bag's
 * goods. initUI creates totalPage boards of ITEMCOUNT slot objects under a soft-clipped scroll
 * view and collects them in uiList in page order. RefreshData keeps goods of selected types, wraps
 * them as EquipVO in goodsList and writes them into the slots by index, marking the remaining
 * slots empty. When a drag ends, OnDragFinish picks a page from the scroll offset, springs the box
 * to it and moves the page-indicator ball. Clicking a slot reads its id label back and passes the
 * matching EquipVO to DelegateBagWindow.RunSelInBag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BrateLix.HUD;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.HUD.DelegateClass;


namespace BralaVio.FightCorpse.HUD.Windows
{
    public class PolishEquipListUI: GameBehaviour
    {
        /// <summary>
        /// Slots per page, laid out as two rows of ROW_NUM, so three pages give 54 slots; goods
        /// past the 54th stay in goodsList but get no slot.
        /// </summary>
        private const int ITEMCOUNT = 18;
        private const int ROW_NUM = 9;
        /// <summary>
        /// Page width used both for the drag threshold (20% = 171) and, plus 30, for the page
        /// spacing.
        /// </summary>
        private const int WIDTH = 855;

        private Transform boxTrans;
        private Transform thisTrans;

        /// <summary>
        /// Number of boards built and the upper bound for nowPage; TwScale looks up a child named
        /// "ltBall" plus the 1-based page number for each page.
        /// </summary>
        private int totalPage = 3;
        /// <summary>
        /// Toggled by OnDragFinish so only every second drag-finished callback does the snapping.
        /// </summary>
        private bool first = true;

        private List<EquipVO> goodsList;
        private List<GameObject> uiList;

        private int nowPage;

        private UIScrollView view;
        private UIPanel panel;

        /// <summary>
        /// Starting local position of the box, reused as the spring target with only x changed.
        /// </summary>
        private Vector3 viewVet3;

        /// <summary>
        /// x of the last snapped page; the drag direction is measured against it.
        /// </summary>
        private float oldPX;

        // equipment change
        private DelegateBagWindow delegayeBag;

        /// <summary>
        /// 武器界面
        /// </summary>
        public PolishEquipListUI()
            : base()
        {
        }

        public override void OnAwake()
        {
            base.OnAwake();
            // initUI must run first because RefreshData writes into the slots it puts in uiList.
            initUI();
            goodsList = new List<EquipVO>();
            RefreshData();
        }

        public void ReLoadBagData()
        {
        }
        /**
         * 更新翻页
         * 
         * */
        private void updatePage()
        {
            // Clamps to 0..totalPage-1, e.g. 3 becomes 2 and -1 becomes 0 with three pages.
            nowPage = nowPage >= 0 ? nowPage : 0;
            nowPage = nowPage < totalPage ? nowPage : totalPage - 1;
            StartCoroutine(TwScale());
        }

        private IEnumerator TwScale()
        {
            // The big ball shrinks to half, jumps to the small ball of the current page after 0.05
            // s and grows back.
            Transform ltTrans = thisTrans.FindChild("ltBall" + (nowPage + 1));
            Transform bigTrans = thisTrans.FindChild("bigBall");

            TweenScale.Begin(bigTrans.gameObject, 0.1f, new Vector3(0.5f, 0.5f, 0));
            yield return new WaitForSeconds(0.05f);
            bigTrans.position = ltTrans.position;
            TweenScale.Begin(bigTrans.gameObject, 0.1f, new Vector3(1f, 1f, 0));
        }

        /// <summary>
        /// An empty slot gets "-1" as its id text, which SelectWeapon treats as "nothing to
        /// select".
        /// </summary>
        private void updateItem(GameObject obj, EquipVO item)
        {
            Transform transform = obj.transform;
            if (item != null)
            {
                transform.FindChild("labID").GetComponent<UILabel>().text = item.id.ToString();
                transform.FindChild("icon").GetComponent<UITexture>().mainTexture = item.basic.goodsIcon();
            }
            else
            {
                transform.FindChild("labID").GetComponent<UILabel>().text = "-1";
                transform.FindChild("icon").GetComponent<UITexture>().mainTexture = null; 
            }
        }

        //初始化窗口
        private void initUI()
        {
            thisTrans = base.transform;
            boxTrans = thisTrans.FindChild("weaponBox");

            // The box's starting x becomes the page-0 reference for the drag comparison.
            viewVet3 = boxTrans.localPosition;
            oldPX = viewVet3.x;

            uiList = new List<GameObject>();

            delegayeBag = DelegateBagWindow.Instance;

            // Used only as the x of the drag background.
            int posTop = 657;
            // 创建滚动;
            view = boxTrans.gameObject.AddComponent<UIScrollView>();
            view.onDragFinished = OnDragFinish;
            panel = view.panel;
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            // Clip centre (40, 39), size 862 by 272.
            panel.baseClipRegion = new Vector4(40, 39, 862, 272);
            panel.clipSoftness = Vector2.one;
            panel.depth = 230;

            Transform dragBg = boxTrans.FindChild("DragItembg");
            dragBg.localPosition = new Vector3(posTop, 15, 0);
            dragBg.gameObject.AddComponent<UIDragScrollView>().scrollView = view;

            GameObject cube = null;
            Transform cubeTr = null;
            Vector3 vec3 = Vector3.one;
            int row = 0;
            int col = 0;

            GameObject goboard = null;
            Transform boardTr = null;

            for (int i = 0; i < totalPage; i++)
            {
                goboard = new GameObject();
                goboard.name = "weaponList" + i;
                boardTr = goboard.transform;
                boardTr.parent = boxTrans;
                // Boards sit WIDTH + 30 = 885 units apart, the snap step in OnDragFinish.
                boardTr.localPosition = new Vector3(i * (WIDTH + 30) - 290, 0);

                for (int j = 0; j < ITEMCOUNT; j++)
                {
                    cube = ResourcesManager.Instance.InstantiateHUDObject("WeaponItem");
                    cubeTr = cube.transform;

                    Transform backtr = cubeTr.FindChild("bg");
                    backtr.GetComponent<UISprite>().spriteName = "eqb01";

                    // Each slot forwards drags to the view, so dragging on an item also scrolls.
                    cube.AddComponent<UIDragScrollView>().scrollView = view;
                    cube.AddComponent<UIEventListener>().onClick = this.SelectWeapon;
                    cubeTr.parent = boardTr;
                    // col is the column within the page (0..8) and row the line (0..1);
                    // cell j = 10 lands at x = 95*1 - 50 = 45, y = 100 - 101 = -1.
                    col = j % ROW_NUM;
                    row = j / ROW_NUM;
                    cubeTr.localPosition = new Vector3(95 * col - 50, 100 - row * 101, 0);
                    cubeTr.localScale = vec3;
                    // uiList holds page 0's 18 slots, then page 1's and so on, so its index
                    // matches goodsList's index in RefreshData.
                    uiList.Add(cube);
                }
            }
        }

        #region private function()
        private void OnClickHandler(GameObject go)
        {
            // Only "btnDsty" does anything, opening DecomposeWindow through HUDManager; the other
            // two names fall through.
            switch (go.name)
            {
                case "btnSort":
                   break;
                case "btnSell":
                   break;
                case "btnDsty":
                    {
                        HUDManager.Instance.ShowModelWindow("DecomposeWindow");
                        break;
                    }
            }
        }

        private void OnDragFinish()
        {
            if (!first)
            {
                first = true;

                return;
            }
            first = false;

            float tempX = boxTrans.localPosition.x;

            // Whole pages scrolled past; e.g. x = -1000 gives 1000 / 855 = 1.
            int tempNum = (int)(Math.Abs(tempX) / WIDTH);

            // Dragging left more than 171 units moves one page further: oldPX 0, tempX -200 gives
            // 200 > 171, so page 1; dragging right gives a negative difference and keeps tempNum,
            // e.g. oldPX -885, tempX -700 gives page 0.
            if ((oldPX - tempX) > (WIDTH * 0.2f))
            {
                nowPage = tempNum + 1;
            }
            else
            {
                nowPage = tempNum;
            }
            // updatePage clamps nowPage before it is used for the snap target below.
            updatePage();

            // Page 2 snaps to -885 * 2 = -1770.
            oldPX = -(WIDTH + 30) * nowPage;
            viewVet3.x = oldPX;
            SpringPanel.Begin(boxTrans.gameObject, viewVet3, 3);
        }

        /* 加载背包数据
         *
         */
        public void RefreshData()
        {
            {
                EquipVO equipItem = null;
                Dictionary<int, GoodsInfo> itemList = GoodsListManage.Instance.GoodsList;
                List<GoodsInfo> list = new List<GoodsInfo>();


                foreach (GoodsInfo goods in itemList.Values)
                {
                    // Only goods of types 1, 2, 6, 7 and 8 are listed, in the dictionary's
                    // enumeration order.
                    if (goods.type == 1 || goods.type == 2 ||
                        goods.type == 6 || goods.type == 7 || 
                        goods.type == 8)
                    {
                        list.Add(goods);
                    }
                }

                {
                    // Cleared so repeated refreshes do not append duplicates.
                    goodsList.Clear();
                    foreach (GoodsInfo x in list)
                    {
                        equipItem = new EquipVO();
                        equipItem.id = x.id;
                        equipItem.basicId = x.goods_id;
                        equipItem.name = x.name;
                        equipItem.initProperties();
                        goodsList.Add(equipItem);
                    }

                    int max = goodsList.Count;
                    // Loops over every slot, not every good, so slots left over from an earlier,
                    // longer list are blanked.
                    for (int j = 0; j < uiList.Count; j++)
                    {
                        equipItem = null;
                        if (j < max)
                        {
                            equipItem = goodsList[j];
                        }
                        updateItem(uiList[j], equipItem);
                    }
                    // Re-clamps the current page and replays the ball animation.
                    updatePage();
                }
            }
        }

        /// <summary>
        /// Linear search returning the first match, or null when no item has that id.
        /// </summary>
        private EquipVO GetWeaponById(int id)
        {
            foreach (EquipVO equip in goodsList)
            {
                if (equip != null && equip.id == id)
                {
                    return equip;
                }
            }

            return null;
        }

        #endregion

        private void SelectWeapon(GameObject go)
        {
            EquipVO equipVO = null;
            Transform labId = go.transform.FindChild("labID");
            // The label holds either an item id or "-1", both written by updateItem.
            int id = int.Parse(labId.gameObject.GetComponent<UILabel>().text);

            if (id != -1)
            {
                equipVO = GetWeaponById(id);
                // equipVO may be null if the id is no longer in goodsList.
                delegayeBag.RunSelInBag(equipVO);
            }
        }
    }
}
