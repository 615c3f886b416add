/*
 * Death and revive window. Initialize flags the scene as dead, fills the labels, shows the items
 * of a fixed drop in DaoJuList, registers that drop locally for a server key, and shows either the
 * pay or the get label. OnStart subscribes to server data. OK runs a payment check whose callback
 * sends CCMD30005 with the key and price. The SCMD30005 reply triggers CCMD20004, and the
 * SCMD20004 reply re-adds the player, unsubscribes, disables the buttons and 0.1 s later uses
 * skill 15001 and closes. Cancel, or a countdown of about 60 ticks two seconds apart, returns to
 * the home scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix;
using BralaVio.FightCorpse.Audio;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Utils;
using SDK.Reference;
using SDK.UMeng;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ReLifePanel : BaseWindow
    {
        public DelegateEvent OnCancleEvent;
        public UILabel Messsage;

        public UILabel labReviveCost;
        public GameObject OKBtn;

        public GameObject CancleBtn;
        public GameObject labPay;
        public GameObject labGet;
        public GameObject labMessage;
        private UILabel labReLive;
        /// <summary>
        /// Item slots; drop items beyond its length are not shown but still count in gidList.
        /// </summary>
        public GameObject[] DaoJuList;

        private DropVO dropVO;

        public void AddHandler(DelegateEvent OKEvent,DelegateEvent CancelEvent)
        {
            OnOKEvent = OKEvent;
            OnCancleEvent = CancelEvent;
        }

        public override void Initialize()
        {
            BrateLix.Scene.SceneManager.Instance.isDeath = true;
            transform.FindChild("Anchor/btnCancel/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_142");
            transform.FindChild("Anchor/labMessage").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("playerDie");

            base.Initialize();
            string lblText = LanguageManager.Instance.GetValueByKey("CASHSHOP_PRICE");
            // The localized price text has a "#" placeholder, replaced with 6.
            lblText = lblText.Replace("#", "6");
            this.labReviveCost.text = lblText;

            OKBtn.AddComponent<UIEventListener>().onClick = OKHandler;
            CancleBtn.AddComponent<UIEventListener>().onClick = CancleHandler;

            // GiftManager supplies the scale applied to labMessage.
            float scale = SDK.Reference.GiftManager.Instance.ShowHighPrice();
            if (labMessage != null)
            {
                labMessage.transform.localScale = new Vector3(scale,scale,scale);
            }

            int selectedDropId = 10010;
            dropVO = DropUtils.GetDropVO(selectedDropId);
            List<int> gidList = new List<int>();
            for (int i = 0; i < dropVO.items.Count; i++)
            {
                ItemVO itemVo = dropVO.items[i];
                if (i < DaoJuList.Length)
                {
                    DaoJuList[i].transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadGoodsIcon(itemVo.icon);
                    DaoJuList[i].transform.FindChild("labCount").GetComponent<UILabel>().text = "x" + itemVo.num;
                    // The slot is named after the goods id so ShowGoodsInfo can parse it back.
                    DaoJuList[i].name = Convert.ToString(itemVo.goods_id);
                    DaoJuList[i].AddComponent<UIEventListener>().onClick = ShowGoodsInfo;
                }
                gidList.Add(itemVo.id);
            }
            // The key returned for this drop is sent as the code of CCMD30005 in SubmitHandler.
            dropVO.serverKey = LocalManager.Instance.MakeLocalDrop(selectedDropId, gidList).ToString();

            // Whichever label is shown becomes labReLive, and ShowDownTime picks its text by
            // checking which one it is.
            if (SDK.Reference.GiftManager.Instance.ShowButton())
            {
                if (labPay != null)
                {
                    labPay.SetActive(true);
                    labReLive = labPay.GetComponent<UILabel>();
                }

                if (labGet != null)
                {
                    labGet.SetActive(false);
                }
            }
            else
            {
                if (labPay != null)
                {
                    labPay.SetActive(false);
                }

                if (labGet != null)
                {
                    labGet.SetActive(true);
                    labReLive = labGet.GetComponent<UILabel>();
                }
            }
        }

        // for pay gift
        private int downTime = 60;
        private float lastTime;
        /// <summary>
        /// Called about every 2 seconds from FixedUpdate; 60 calls, about 120 s, bring downTime
        /// below 1 and go to the home scene.
        /// </summary>
        private void ShowDownTime()
        {
            downTime--;
            if (downTime<1)
            {
                BrateLix.Scene.SceneManager.Instance.EnterHomeScence();
            }
            if (labReLive.gameObject == labGet)
            {
                // [ff3300]...[-] is NGUI colour markup around the remaining count.
                labReLive.text = LanguageManager.Instance.GetValueByKey("LABLE_143") + " [ff3300](" + downTime + ")[-]";
            }
            else
            {
                labReLive.text = LanguageManager.Instance.GetValueByKey("BUY_RELIFE") + " [ff3300](" + downTime + ")[-]";
            }
            
            lastTime = Time.time;
        }

        void FixedUpdate()
        {
            // lastTime is set in ShowDownTime, so the next tick comes at least 2 s after the last
            // one.
            if (Time.time>lastTime+2.0f)
            {
                ShowDownTime();
            }
        }

        private void ShowGoodsInfo(GameObject button)
        {
            int goods_id = int.Parse(button.name);
            EquipUtils.ShowGoodsTipsByGoodsId(goods_id);
        }

        public override void OnStart()
        {
            // Each opening restarts the countdown at 60.
            downTime = 60;
            // The handler is removed again on the SCMD20004 reply and in OnClose.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1117), this.gameObject);
            SDK.Reference.GiftManager.Instance.OpenGiftView(dropVO.payid);
        }

        private void OKHandler(GameObject go)
        {
            //扣钱
            BrateLix.Scene.SceneManager.Instance.price = dropVO.price;
            // SubmitHandler runs as the payment check's callback, after the price has been stored
            // on the scene.
            BrateLix.Scene.SceneManager.Instance.CurrentSence.PayMentCheck(dropVO.payid, SubmitHandler);
        }
       
            
        private void SubmitHandler()
        {
            CCMD30005 ccmd = new CCMD30005();
            ccmd.code = dropVO.serverKey;
            ccmd.price = dropVO.price.ToString();

            SendDataToServer(ProtocolConst.CCMD30005, ccmd);
        }

        private void DoReLive()
        {
            SendDataToServer(ProtocolConst.CCMD20004);
        }

        private void CancleHandler(GameObject go)
        {
            AnalysisManager.Instance.FailLevel(BrateLix.Scene.SceneManager.Instance.CurMapId.ToString());
            GiftManager.Instance.FailLevel(BrateLix.Scene.SceneManager.Instance.CurMapId.ToString());
            SceneManager.Instance.EnterHomeScence();
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case ProtocolConst.SCMD20004:
                    // Shows any goods the reply granted before reviving.
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        GetGoodsWin getGoodsWin = this.ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                        getGoodsWin.SetData(data.gotGoodsDic);
                    }
                    NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
                    SCMD20004 sc = (SCMD20004)data;
                    BrateLix.Scene.SceneManager.Instance.reviveCost = sc.reviveCost;
                    BrateLix.Scene.SceneManager.Instance.CurrentSence.AddMainPlayer();
                    
                        // Clears both click handlers so the buttons do nothing during the 0.1 s
                        // before UserSkill closes the window.
                        OKBtn.GetComponent<UIEventListener>().onClick = null;
                        CancleBtn.GetComponent<UIEventListener>().onClick = null;
                 
                    // Invoked by name, so the string must match the method name.
                    Invoke("UserSkill", 0.1f);
                    break;
                case ProtocolConst.SCMD30005:
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("GET_AWARD_SUCCESS"));
                    }
                    // The revive request is sent only after the purchase reply arrives.
                    DoReLive();
                    break;
            }
        }

        private void UserSkill()
        {
            (BrateLix.Scene.SceneManager.Instance.CurrentSence.Player as PlayerCharacter).UserSkill(15001, 1);
            Close();
        }

        public override void OnClose(GameObject button)
        {
            if (SDK.Reference.GiftManager.Instance.IsPaymentForCancel())
            {
                // The cancel payment id is the pay id plus 100, e.g. "12" becomes "112".
                int id = int.Parse(dropVO.payid);
                id += 100;//取消支付定义的id
                BrateLix.Scene.SceneManager.Instance.CurrentSence.PayMentCheck(id.ToString(),SubmitHandler);
            }
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
            // A non-null button means the user closed the window and goes home; a null button only
            // closes it.
            if (button != null)
            {
                SceneManager.Instance.EnterHomeScence();
            }
        }
    }
}
