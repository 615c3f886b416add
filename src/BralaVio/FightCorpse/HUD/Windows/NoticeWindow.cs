/*
 * One window serves two layouts chosen by type. 0 shows a notice with btnClose1 only; any other
 * value shows the customer-service layout with btnClose2 and the phone and QQ buttons. Both
 * layouts fill the phone, QQ and email labels from GiftManager. type is read only in OnStart, so
 * it must be set before then. Closing while the city scene is current calls PlayPosition(false) on
 * the HomeScene.
 */
using BrateLix.Constant;
using BrateLix.HUD.Windows;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class NoticeWindow:BaseWindow
    {
        public int type = 0;//type=0是通知 =1是客服

        public GameObject btnClose1;//公告的时候用的关闭按纽
        public GameObject btnClose2;//客服的时候用的关闭按纽
        public GameObject btnCallPhone;//拨打电话
        public GameObject btnCallQQ;//拨打QQ

        public GameObject txtPhone;//客服电话
        public GameObject txtQQ;//客服QQ
        public GameObject txtEmail;//客服邮箱

        public override void OnStart()
        {
            base.OnStart();
            // Both close buttons lead to OnClose, so the city-scene handling runs whichever one is
            // shown.
            btnClose1.AddComponent<UIEventListener>().onClick = this.OnClose;
            btnClose2.AddComponent<UIEventListener>().onClick = this.OnClose;
            btnCallPhone.AddComponent<UIEventListener>().onClick = OnCallPhone;
            btnCallQQ.AddComponent<UIEventListener>().onClick = OnCallQQ;
            // Every nonzero type gets the customer-service layout.
            if (type == 0)
            {
                labTtile.text = LanguageManager.Instance.GetValueByKey("NOTICE_COMMAND");
                btnClose2.SetActive(false);
                btnCallPhone.SetActive(false);
                btnCallQQ.SetActive(false);
            }
            else
            {
                labTtile.text = LanguageManager.Instance.GetValueByKey("NOTICE_KEFU");
                btnClose1.SetActive(false);
                btnClose2.SetActive(true);
                btnCallPhone.SetActive(true);
                btnCallQQ.SetActive(true);
            }

            // The contact labels are filled for both layouts, including type 0.
            txtPhone.GetComponent<UILabel>().text = SDK.Reference.GiftManager.Instance.GetKeFuPhone();
            txtQQ.GetComponent<UILabel>().text = SDK.Reference.GiftManager.Instance.GetKeFuQQ();
            txtEmail.GetComponent<UILabel>().text = SDK.Reference.GiftManager.Instance.GetKeFuEmail();
        }

        private void OnCallPhone(GameObject btn)
        {
            // The number passed is not used: the device's controller dials its own service line.
            SDK.Reference.GiftManager.Instance.CallPhone("4000000000");
        }
        /// <summary>
        /// Passes the same fixed number as OnCallPhone.
        /// </summary>
        private void OnCallQQ(GameObject btn)
        {
            SDK.Reference.GiftManager.Instance.CallQQ("4000000000");
        }

        public override void OnClose(GameObject button)
        {
            // The cast below relies on the CITY scene type being a HomeScene.
            if (SceneManager.Instance.CurrentSence.SceneType == (int)SceneTypeID.CITY)
            {
                HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
                homeScene.PlayPosition(false);
            }
            base.OnClose(button);
        }
    }
}
