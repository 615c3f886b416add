/*
 * Fills a message window, shows buttons by alert type and wires their clicks: OK runs the stored
 * callback and then closes, and Cancel goes to OnClose. TIP alerts show no buttons and remove
 * themselves after a timer.
 */
using UnityEngine;
using UGUI.Tween;

using UnityEngine.UI;

namespace BrateLix.HUD.Windows
{
    public delegate void OnDoConllectDelegateEvent(BrateLix.Scene.Characters.Character Owner);

    public class AlertWindow : BaseWindow
    {
        public UILabel labMessage;
        public GameObject btnOK;
        public GameObject btnCancel;

        public void Show(string message, AlertMessageType type, DelegateEvent onOK)
        {
            labMessage.text = message;
            OnOKEvent = onOK;
            // OK shows for OK and OKAndCancel; Cancel shows only for OKAndCancel.
            btnOK.SetActive(type != AlertMessageType.TIP);
            btnCancel.SetActive(type == AlertMessageType.OKAndCancel);
            UIEventListener.Get(btnOK).onClick = OnOK;
            UIEventListener.Get(btnCancel).onClick = OnClose;
            if (type == AlertMessageType.TIP)
            {
                // A TIP has no buttons, so destroying after two seconds is its only exit.
                Destroy(gameObject, 2f);
            }
        }

        private void OnOK(GameObject button)
        {
            // onOK may be passed as null, so it is checked before it is called.
            if (OnOKEvent != null)
            {
                OnOKEvent();
            }
            Close();
        }
    }
}
