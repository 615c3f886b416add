/*
 * Draws one equipment slot with an icon, a count, an equipped marker and a strengthen number, and
 * turns press, release and drag input into click, long-press and release callbacks. SetData resets
 * every visual and the press listener before filling them from an EquipVO, so an empty slot has no
 * icon and ignores presses. OnPressItem records the press time. FixedUpdate fires the long press
 * once 0.3 s pass while the slot is still pressed, and the release or a drag decides between a
 * click and the end of a long press. OnItemEvent routes all three to the delegate fields set by
 * the owner.
 */
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO;
using BrateLix.Resources;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Audio;

namespace BralaVio.FightCorpse.HUD.Windows
{
    [AddComponentMenu("Windows/WeaponItem")]
    public class WeaponItem : MonoBehaviour
    {
        //===================HIDE START================
        [HideInInspector]
        public bool showNum = false;

        /// <summary>
        /// When true, a click also shows or hides the check marker. The selection toggles and is
        /// reported either way.
        /// </summary>
        [HideInInspector]
        public bool showChecked = false;

        // 物品填充视图数据
        [HideInInspector]
        public EquipVO equipVO;
        [HideInInspector]
        public ItemDelegateEvent ClickItemDelegateEvent;
        [HideInInspector]
        public ItemDelegateEvent LongPressItemDelegateEvent;
        [HideInInspector]
        public ItemDelegateEvent UnLongPressItemDelegateEvent;
        [HideInInspector]
        public ItemSelectDelegateEvent ItemSelectDelegateEvent;
        /// <summary>
        /// Flipped on every click and overwritten by SetSelect.
        /// </summary>
        [HideInInspector]
        private bool selected;
        //===================HIDE END================


        public UITexture icon;
        public UILabel labCount;
        public UILabel labEquip;

        public UIButton btn;
        public GameObject check;
        public GameObject spDonate;
        public UISprite bg;
        public UILabel labStrenNum;
        /// <summary>
        /// Slot size in pixels. SetData applies it to the background and collider and makes the
        /// icon 10 smaller each way, so 88 gives a 78 by 78 icon.
        /// </summary>
        public int width = 88;
        public int height = 88;

        /// <summary>
        /// Press state shared by OnPressItem, FixedUpdate, OnDrag and OnLongPressItem.
        /// </summary>
        private bool isPress = false;
        private float pressTime = 0;
        private GameObject pressItem = null;

        void Awake()
        {
            labCount.text = string.Empty;
            labEquip.text = string.Empty;
            if (labStrenNum != null)
            {
                labStrenNum.text = string.Empty;
            }
            if(check != null)
            {
                check.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the item's own num as the count. A null item clears the slot with a count of 0.
        /// </summary>
        public  void  SetData(EquipVO item)
        {
            if (item != null)
            {
                SetData(item, item.num);
            }
            else
            {
                SetData(null, 0);
            }
        }

        public void ReFresh()
        {
            if (equipVO != null)
            {
                // Recomputes the item's properties before redrawing it with its current num.
                equipVO.initProperties();
                SetData(equipVO, equipVO.num);
            }
        }

        public void SetData(EquipVO item, int num)
        {
            if (bg != null)
            {
                bg.width = width;
                bg.height = height;
            }
            // The collider is resized too, so the touch area follows width and height.
            GetComponent<BoxCollider>().size = new Vector2(width, height);
            equipVO = item;
            EquipUtils.ShowStar(transform, item);
            labCount.text = string.Empty;
            labEquip.text = string.Empty;
            if (labStrenNum != null)
            {
                labStrenNum.text = string.Empty;
            }
            icon.mainTexture = null;
            if (GetComponent<UIEventListener>() == null)
            {
                gameObject.AddComponent<UIEventListener>();
            }
            // The press handler and button are cleared here and restored below only for a non-null
            // item.
            GetComponent<UIEventListener>().onPress = null;
            btn.enabled = false;
            icon.width = width - 10;
            icon.height = height - 10;
            if (item != null)
            {
                if (showNum)
                {
                    labCount.text = num.ToString();
                }
                icon.mainTexture = item.basic.goodsIcon();
                if (item.location == 1)
                {
                    labEquip.text = "E";
                }
                if (labStrenNum != null)
                {
                    // The strengthen count is shown only for items that can be strengthened and
                    // have a count above zero.
                    if (item.CanStren() && item.stren_num > 0)
                    {
                        labStrenNum.text = item.stren_num.ToString();
                    }
                    else
                    {
                        labStrenNum.text = string.Empty;
                    }
                }
                btn.enabled = true;
                btn.tweenTarget = icon.gameObject;
                btn.defaultColor = Color.white;
                GetComponent<UIEventListener>().onPress = OnPressItem;
            }
        }

        void FixedUpdate()
        {
            // Runs each physics step. OnLongPressItem clears isPress, so the long press fires once
            // per press.
            if (isPress && (Time.time - pressTime) > 0.3f)
            {
                OnLongPressItem(pressItem);
            }
        }

        void OnDrag(Vector2 delta)
        {
            // A drag cancels the pending long press and reports type 2.
            isPress = false;
            pressTime = 0f;
            OnItemEvent(gameObject, 2);
        }

        public void OnPressItem(GameObject go, bool state)
        {
            isPress = state;
            pressItem = go;
            if (state)
            {
                pressTime = Time.time;
            }
            else
            {
                // A release before 0.3 s is a click, so a press at 1.0 and release at 1.2 clicks.
                // A later release reports type 2.
                if ((Time.time - pressTime) < 0.3f)
                {
                    OnItemEvent(go, 0);
                }
                else
                {
                    isPress = false;
                    OnItemEvent(go, 2);
                }
            }
        }

        public void OnLongPressItem(GameObject go)
        {
            isPress = false;
            OnItemEvent(go, 1);
        }

        /// <summary>
        /// 物品交互为处理方法
        /// </summary>
        /// <param name="go"></param>
        /// <param name="type">0：点击事件，1：长按事件，2释放长按</param>
        public void OnItemEvent(GameObject go, int type)
        {
            if (type == 0)
            {
                // Selection listeners are told before click listeners, and both get the item
                // rather than the GameObject.
                selected = !selected;
                if (showChecked)
                {
                    SetSelect(selected);
                }
                if (ItemSelectDelegateEvent != null)
                {
                    ItemSelectDelegateEvent(equipVO, selected);
                }
                if (ClickItemDelegateEvent != null)
                {
                    ClickItemDelegateEvent(equipVO);
                }
            }
            else if (type == 1)
            {
                if (LongPressItemDelegateEvent != null)
                {
                    LongPressItemDelegateEvent(equipVO);
                }
            }
            else if (type == 2)
            {
                if (UnLongPressItemDelegateEvent != null)
                {
                    UnLongPressItemDelegateEvent(equipVO);
                }
            }
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        public void SetSelect(bool isSel)
        {
            selected = isSel;
            if (check != null)
            {
                check.SetActive(selected);
            }
        }
    }
}
