/*
 * Shows the result of a finished challenge, with wave, score and gold, and then returns the player
 * to the home scene. ShowData fills the wave and score labels from localized templates by
 * replacing "#" with the number, and writes the gold amount as plain text. It then hides the
 * window and uses Invoke to show it again after a delay. Closing the window cancels that pending
 * call before handing control back to the home scene.
 */
using UnityEngine;
using System;

using Hoty.GameBase.SDK;

using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Net.Command;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Challenge;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ChallengeResultWindow : BaseWindow
    {
        public UILabel labScore;
        public UILabel labLun;
        public UILabel labGold;

        public override void OnAwake()
        {
            transform.FindChild("Anchor/labScore").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_227");
            transform.FindChild("Anchor/btnOK/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_229");
            transform.FindChild("Anchor/labLun").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_231");
            transform.FindChild("Anchor/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_232");
            base.OnAwake();
        }

        /// <summary>
        /// delayShowTime is in seconds, as Invoke expects. The window is deactivated here, so the
        /// filled labels only become visible once ShowResultWind runs.
        /// </summary>
        public void ShowData(int wave, int score, int glod,int delayShowTime)
        {
            string text = LanguageManager.Instance.GetValueByKey("CHALLENG_RESULT_LUN");
            labLun.text = text.Replace("#", wave.ToString());

            text = LanguageManager.Instance.GetValueByKey("CHALLENG_RESULT_SCORE");
            labScore.text = text.Replace("#", score.ToString());

            labGold.text = glod.ToString();

            gameObject.SetActive(false);
            Invoke("ShowResultWind", delayShowTime);
        }

        void ShowResultWind()
        {
            gameObject.SetActive(true);
        }

        public override void OnClose(GameObject button)
        {
            // If the window is closed before the delay runs out, the queued ShowResultWind call
            // could still reactivate it afterwards; cancelling it first prevents that.
            CancelInvoke("ShowResultWind");
            base.OnClose(button);
            BrateLix.Scene.SceneManager.Instance.EnterHomeScence();
        }
    }
}
