/*
 * Shows a network-failure dialog with localized texts. Initialize fills its labels from
 * LanguageManager keys and hooks up only the OK button, and OnStart raises the window above the
 * others. OK sets isOK, asks NetManager to resend its data, then closes. OnClose reads isOK, so
 * setBeginSending is called only when OK did not set the flag first.
 */
using UnityEngine;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class NetErrorWindow : BaseWindow
    {
        public UILabel labMesssage;
        public GameObject btnOK;
        public GameObject btnCancel;
        public bool isOK = false;

        public override void Initialize()
        {
            transform.FindChild("Anchor/CancleBtn/Background/label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_6");
            transform.FindChild("Anchor/labMessage").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_7");
            transform.FindChild("Anchor/btnOK/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_8");
            transform.FindChild("Anchor/btnCancel/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_145");
            transform.FindChild("Anchor/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_9");
            this.labMesssage.text = LanguageManager.Instance.GetValueByKey("NET_CONNECT_FUAILED");
            this.btnOK.gameObject.AddComponent<UIEventListener>().onClick = OnOK;
            base.Initialize();
        }

        public override void OnStart()
        {
            base.OnStart();
            ShowOnTop();
        }

        public void OnOK(GameObject button)
        {
            // Set before Close so that the check in OnClose sees it and skips setBeginSending.
            isOK = true;
            NetManager.Instance.RePostData();
            this.Close();
        }

        public override void OnClose(GameObject button)
        {
            // isOK stays false for every close except one made through OnOK, so only those closes
            // restart sending.
            if (!isOK)
            {
                NetManager.Instance.setBeginSending();
            }
            base.OnClose(button);
        }
    }
}
