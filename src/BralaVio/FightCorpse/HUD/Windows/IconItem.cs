/**小头像关联逻辑类*/
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// Turns NGUI press events into click, long-press and release callbacks, using a 0.3 second
    /// hold threshold.
    /// </summary>
    public class IconItem : MonoBehaviour
    {
        public UITexture icon;
        [HideInInspector]
        public EquipVO equipVO;
        [HideInInspector]
        public ItemDelegateEvent ClickItemDelegateEvent;
        [HideInInspector]
        public ItemDelegateEvent LongPressItemDelegateEvent;//长按
        [HideInInspector]
        public ItemDelegateEvent UnLongPressItemDelegateEvent;
        [HideInInspector]
        public ItemSelectDelegateEvent ItemSelectDelegateEvent;
        [HideInInspector]
        private bool selected;
        private bool isPress;//是否正在点击
        private float pressTime;//按压时间
        private GameObject pressItem;

        /// <summary>
        /// Makes sure a UIEventListener exists so SetData can attach onPress to it.
        /// </summary>
        private void Awake()
        {
            if (this.GetComponent<UIEventListener>() == null)
            {
                this.gameObject.AddComponent<UIEventListener>();
            }
        }

        /// <summary>
        /// The star display is updated even for a null item; only a non-null item sets the texture
        /// and enables press handling.
        /// </summary>
        public void SetData(EquipVO item)
        {
            
            EquipUtils.ShowStar(transform, item);
            if (item != null)
            {
                icon.mainTexture = item.basic.goodsIcon();
                this.GetComponent<UIEventListener>().onPress = OnPressItem;
                
            }
        }

        /// <summary>
        /// A long press fires once the hold passes 0.3 s, and OnLongPressItem clears isPress, so it
        /// fires once per press; e.g. a press at 1.0 s raises type 1 on the first fixed step after
        /// 1.3 s.
        /// </summary>
        void FixedUpdate()
        {
            if (isPress && (Time.time-pressTime) > 0.3f)
            {
                OnLongPressItem(pressItem);
            }
        }

        /// <summary>
        /// Dragging cancels the press so no long press follows, and raises the release event (type
        /// 2).
        /// </summary>
        private void OnDrag(Vector2 delta)
        {
            isPress = false;
            pressTime = 0;
            OnItemEvent(gameObject, 2);
        }

        /**点击物品*/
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
                // A release within 0.3 s counts as a click, e.g. press at 1.0 s and release at 1.2
                // s. A longer hold raises type 2 instead.
                if (Time.time - pressTime < 0.3f)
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

        /**长按物品*/
        public void OnLongPressItem(GameObject go)
        {
            isPress = false;
            OnItemEvent(go, 1);
        }

        /// <summary>
        /// type 0 is click, 1 long press, 2 release. The EquipVO comes from the WeaponItem
        /// component on go, not from this class's equipVO field. A click flips selected, then
        /// notifies the select listener and after it the click listener.
        /// </summary>
        public void OnItemEvent(GameObject go, int type)
        {
            EquipVO goods = go.GetComponent<WeaponItem>().equipVO;
            if (type == 0)
            {
                selected = !selected;
                if (ItemSelectDelegateEvent != null)
                {
                    ItemSelectDelegateEvent(goods, selected);
                }
                if (ClickItemDelegateEvent != null)
                {
                    ClickItemDelegateEvent(goods);
                }
            }
            else if (type == 1)
            {
                if (LongPressItemDelegateEvent != null)
                {
                    LongPressItemDelegateEvent(goods);
                }
            }
            else if (type == 2)
            {
                if (UnLongPressItemDelegateEvent != null)
                {
                    UnLongPressItemDelegateEvent(goods);
                }
            }

        }
    }

}
