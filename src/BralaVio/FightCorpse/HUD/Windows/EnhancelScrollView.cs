/*
 * Scroll view of the strengthen screen: on Awake it becomes the listener for DelegateBagWindow, so
 * selecting a bag item refreshes the weapon panel and the player model, and clicking an item opens
 * SelEquipStrenWindow.
 */
using UnityEngine;
using BrateLix.Scene;
using BralaVio.FightCorpse.HUD.DelegateClass;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class EnhancelScrollView : MonoBehaviour
    {
        public WeaponItemUI weaponItemUI;
        public RehandlingPlayer rehandlingPlayer;

        void Awake()
        {
            // This replaces any earlier listener, so the last view to wake receives the bag
            // events.
            DelegateBagWindow.Instance.OnSelInBag = OnSelInBag;
            DelegateBagWindow.Instance.OnClickItem = OnClickItem;
        }

        private void OnSelInBag(EquipVO vo)
        {
            weaponItemUI.reFlush(vo);
            rehandlingPlayer.ChangeEquip(vo);
        }

        private void OnClickItem(EquipVO vo)
        {
            // The clicked vo is not passed on; the window is opened by name only.
            SceneManager.Instance.CurrentSence.ShowWindow("SelEquipStrenWindow");
        }

        public void OnPlayTweenPosition(bool isPlay)
        {
            // Plays every child TweenPosition together, forward or in reverse.
            foreach (TweenPosition tween in GetComponentsInChildren<TweenPosition>())
            {
                if (isPlay)
                {
                    tween.PlayForward();
                }
                else
                {
                    tween.PlayReverse();
                }
            }
        }
    }
}
