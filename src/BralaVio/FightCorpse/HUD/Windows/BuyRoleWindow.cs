/*
 * Sells a fighter: the buy button starts a payment check on the current scene, and on success the
 * window records curRole as bought, tells the home scene and closes.
 */
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BrateLix.HUD.Windows;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class BuyRoleWindow : BaseWindow
    {
        // The pay entry that sells a fighter (identifier.txt "0_9").
        private const string PAY_ID = "9";

        /// <summary>
        /// Career number of the fighter on sale; it must be set before the buy button is pressed.
        /// </summary>
        public int curRole;
        public GameObject btnBuy;

        public override void OnAwake()
        {
            base.OnAwake();
            UIEventListener.Get(btnBuy).onClick = OnBuy;
        }

        private void OnBuy(GameObject btn)
        {
            SceneManager.Instance.CurrentSence.PayMentCheck(PAY_ID, OnBuySuccess);
        }

        private void OnBuySuccess()
        {
            // The flag is saved before the home scene refreshes, so GamePrefsManager.isBuyRole
            // already reports the fighter as owned.
            GamePrefsManager.Instance.SaveBuyRole(curRole);
            ((HomeScene)SceneManager.Instance.CurrentSence).BuyRoleSuccess();
            Close();
        }
    }
}
