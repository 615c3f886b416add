/*
 * Relays bag events through one shared instance: a listener assigns OnSelInBag or OnClickItem, and
 * any caller of the Run methods forwards an EquipVO to it.
 */
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.DelegateClass
{
    public class DelegateBagWindow
    {
        private static readonly DelegateBagWindow _instance = new DelegateBagWindow();

        public static DelegateBagWindow Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// These are plain fields, so assigning one replaces the previous listener;
        /// EnhancelScrollView assigns both in Awake.
        /// </summary>
        public ItemDelegateEvent OnSelInBag;
        public ItemDelegateEvent OnClickItem;

        public void RunSelInBag(EquipVO vo)
        {
            // With no listener set, the call does nothing.
            if (OnSelInBag != null)
            {
                OnSelInBag(vo);
            }
        }

        public void RunClickItem(EquipVO vo)
        {
            if (OnClickItem != null)
            {
                OnClickItem(vo);
            }
        }
    }
}
