/*
 * Builds the daily check-in window. It fills a tip label and a scrolling table of check-in items,
 * keeps the item whose status is 1 as the one to check in, and wires the check-in and VIP buttons.
 * Checking in sends command 61000 for that item. The reply, which arrives through NetManager's
 * OnReceiveServerData event, marks the item checked, shows any goods received and clears the
 * current item so ShowButton greys out the buttons. VIP players check in through the VIP button
 * instead of btncheckIn, and the event subscription made in OnStart is removed in OnClose.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;

using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.DialyCheck;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DialyCheckWindow : BaseWindow
    {
        public UIScrollView listScrollView;
        public UITable content;
        public UILabel labTip;
        public GameObject btnVIP;
        public GameObject btncheckIn; //签到按钮
        public UILabel btncheckInLabel; //签到按钮文本

        /// <summary>
        /// The item the next check-in applies to. It is null after the check-in reply has been
        /// handled, or when no listed item has status 1, and ShowButton reads null as nothing left
        /// to check in.
        /// </summary>
        private DialyCheckItem curDialyCheckItem;
        public override void OnStart()
        {
            
            btncheckIn.SetActive(false);
            // Both listeners must be added before ShowList, because ShowButton, reached through
            // it, fetches them with GetComponent and replaces their onClick.
            btnVIP.AddComponent<UIEventListener>().onClick = OnShowVIPWin;
            btncheckIn.AddComponent<UIEventListener>().onClick = OnCheckIn;

            ShowList();
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
            
            // VIP players get the check-in handler on the VIP button while the plain button stays
            // hidden; other players see btncheckIn, labelled by whether DialyCtrl still allows a
            // check-in.
            if (RoleManager.Instance.roleBaseInfo.isVip)
            {
                btncheckIn.SetActive(false);
                btnVIP.GetComponent<UIEventListener>().onClick = OnCheckIn;
            }
            else
            {
                btncheckIn.SetActive(true);
                Debug.Log("能否签到="+DialyCtrl.Instance.canDialy);
                if (DialyCtrl.Instance.canDialy)
                {
                    btncheckInLabel.text = "签到";
                }else
                {
                    btncheckInLabel.text = "已签";
                }
            }
        }
        /// <summary>
        /// 显示签到列表
        /// </summary>
        private void ShowList()
        {
            string tip = LanguageManager.Instance.GetValueByKey("DILAY_CHECKIN_TIP");
            // The language template carries %month% and %totalDay% placeholders, filled here from
            // DialyCheckManager; the 61000 reply rebuilds the tip the same way.
            tip = tip.Replace("%month%", DialyCheckManager.Instance.month.ToString());
            tip = tip.Replace("%totalDay%", DialyCheckManager.Instance.totalDay.ToString());
            labTip.text = tip;
            List<DialyCheckVO> list = DialyCheckManager.Instance.dialyCheckList;
            // Appends twenty generated entries whose id, goods and num all equal the index; only
            // the entry at index 2 gets status 1, the state that makes an item clickable below.
            for (int i = 0; i < 20; i++)
            {
                DialyCheckVO item = new DialyCheckVO();
                item.id = i;
                item.goods = i;
                item.num = i;
                if (i == 2)
                {
					Debug.Log("签到索引=" + i);
                    item.status = 1;
                }
                else
                {
                    item.status = 0;
                }
                list.Add(item);
            }
            DialyCheckItem dialyCheckItem = null;
            // Every entry becomes a DialyCheckItem under the table; items with status 1 get
            // OnDoCheck as their click handler, and the last such item is kept as
            // curDialyCheckItem.
            foreach (DialyCheckVO item in list)
            {
                dialyCheckItem = ResourcesManager.Instance.InstantiateHUDObject("DialyCheckItem").GetComponent<DialyCheckItem>();
                dialyCheckItem.gameObject.AddComponent<UIDragScrollView>().scrollView = listScrollView;
                dialyCheckItem.transform.parent = content.transform;
                // All items start at the same local position; repositionNow below lets the UITable
                // lay them out, and ResetPosition returns the scroll view to its start.
                dialyCheckItem.transform.localPosition = new Vector3(-57f, -57f, 0f);
                dialyCheckItem.transform.localScale = Vector3.one;
                dialyCheckItem.SetData(item);
                if (item.status == 1)
                {
                    dialyCheckItem.gameObject.AddComponent<UIEventListener>().onClick = OnDoCheck;
                    curDialyCheckItem = dialyCheckItem;
                }
            }
            content.repositionNow = true;
            listScrollView.ResetPosition();
            ShowButton();
        }
        /// <summary>
        /// 按钮切换
        /// </summary>
        private void ShowButton()
        {
            // Null means nothing is left to check in, so the button labels are greyed with a
            // gradient and set to VIP_DIALYCHECKED, and neither button checks in any more.
            if (curDialyCheckItem == null)
            {
                btncheckIn.GetComponent<UIEventListener>().onClick = null;
                var label = btncheckIn.transform.FindChild("Lable")
                          .GetComponent<UILabel>();
                 label.applyGradient = true;
                 label.gradientTop = new Color(0.8666667f, 0.8745098f, 0.8862745f);
                label.gradientBottom = new Color(0.4274510f, 0.4274510f, 0.4274510f);
                label.text = LanguageManager.Instance.GetValueByKey("VIP_DIALYCHECKED");
                if (RoleManager.Instance.roleBaseInfo.isVip)
                {

                   label = btnVIP.transform.FindChild("Lable")
                        .GetComponent<UILabel>();
                    label.applyGradient = true;
                    label.gradientTop = new Color(0.8666667f, 0.8745098f, 0.8862745f);
                    label.gradientBottom = new Color(0.4274510f, 0.4274510f, 0.4274510f);
                    label.text = LanguageManager.Instance.GetValueByKey("VIP_DIALYCHECKED");
                    btnVIP.GetComponent<UIEventListener>().onClick = null;
                }
                else
                {
                    // Non-VIP players get the VIP button shown, still opening the VIP window
                    // through the listener set in OnStart.
                    btnVIP.SetActive(true);
                }
            
            }
            else
            {
                // With an item still pending, VIP players keep the plain button hidden and check
                // in through the VIP button.
                if (RoleManager.Instance.roleBaseInfo.isVip)
                {
                    btncheckIn.SetActive(false);
                    btnVIP.GetComponent<UIEventListener>().onClick = OnCheckIn;
                }

            }
        }
        /// <summary>
        /// Checks in the current item through OnDoCheck, stores the check-in date in DialyCtrl and
        /// relabels the button. It then calls CostPlayerGold(10) on a new BaseModle, adds 1 to the
        /// gold in PLAYER_INFO and saves the player model. It reads curDialyCheckItem.gameObject,
        /// so an item must be pending.
        /// </summary>
        void OnCheckIn(GameObject btn)
        {
            OnDoCheck(curDialyCheckItem.gameObject);
            DialyCtrl.Instance.SaveDialyDate();
            btncheckInLabel.text = "已签";
            BaseModle localPlayerModel = new BaseModle();
            localPlayerModel.CostPlayerGold(10);
            localPlayerModel.PLAYER_INFO["gold"] = localPlayerModel.intval(localPlayerModel.PLAYER_INFO["gold"])+ 1;
            localPlayerModel.M("player").Save();
        }

        /// <summary>
        /// 签到
        /// </summary>
        /// <param name="go"></param>
        private void OnDoCheck(GameObject go)
        {
            // The clicked item replaces curDialyCheckItem, so the 61000 reply marks the item whose
            // id was actually sent.
            curDialyCheckItem = go.GetComponent<DialyCheckItem>();
            CCMD61000 cmd = new CCMD61000();
            cmd.id = this.curDialyCheckItem.dialyCheckVO.id;
            SendDataToServer(61000, cmd);
        }

        private void OnShowVIPWin(GameObject button)
        {
           
            HomeScene scene = ((HomeScene)SceneManager.Instance.CurrentSence);
            scene.OnShowVIPWin();
        }
        /// <summary>
        /// 接受网络数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {

            switch (cmd)
            {

                // Reply to the check-in: the tip is rebuilt from the manager's month and totalDay,
                // the item is marked checked, and a GetGoodsWin lists the goods when any were
                // received.
                case 61000:
                    string str = LanguageManager.Instance.GetValueByKey("DILAY_CHECKIN_TIP");
                    str = str.Replace("%month%", DialyCheckManager.Instance.month.ToString());
                    str = str.Replace("%totalDay%", DialyCheckManager.Instance.totalDay.ToString());
                    labTip.text = str;
                    curDialyCheckItem.SetCheked();
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        GetGoodsWin win = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                        win.SetData(data.gotGoodsDic);
                    }
                    // Clearing the item before ShowButton makes it disable both buttons and show
                    // VIP_DIALYCHECKED.
                    curDialyCheckItem = null;
                    ShowButton();
                    break;
                // Command 30000 only refreshes the buttons and leaves the current item as it is.
                case 30000:
                    ShowButton();
                    break;
            }
        }
        public override void OnClose(GameObject button)
        {
            // Unsubscribing here stops NetManager from calling this handler after the window has
            // closed.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            ((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
            base.OnClose(button);
        }

    }
}
