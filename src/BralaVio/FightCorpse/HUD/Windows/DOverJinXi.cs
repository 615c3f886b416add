/*
 * Runs the end-of-fight gift box window: it takes drop records one at a time from
 * SceneManager.Instance.overDropList, shows each box's three items, labels and price, and claims
 * it by sending command 30005, after a payment check when the box costs something. OnStart
 * subscribes to server data and calls Show. Each 30005 reply raises getCount and then either loads
 * the next record or closes the window once getCount reaches count. After each reply the window
 * shrinks to zero scale, and setA, run through DOverDelegate, restores it.
 */
using System;
using System.Collections.Generic;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.State;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.Constant;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.VO;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DOverJinXi : BaseWindow
    {
        //免费领取的最小次数
        const int min = 2;
        // 最大领取次数
        const int max = 3;
        /// <summary>
        /// Server key of the box on screen, copied from dropItem.serverKey in Show and sent as the
        /// claim code by SubmitHandler.
        /// </summary>
        string code = string.Empty;
        public GameObject free;
        public GameObject pay;

        public GameObject title20;
        public GameObject title30;

        public GameObject price20;
        public GameObject price30;

        public UITexture item1;
        public UITexture item2;
        public UITexture item3;
        public GameObject btnPay;
        public GameObject btnClose;

        //购买准备中的提示(赠送逻辑)
        public GameObject sprZeng;
        public UILabel labTips;
        public UILabel labMsg;
        public UILabel labFTips;
        public UILabel labFMsg;
        public UILabel labItem1;
        public UILabel labItem2;
        public UILabel labItem3;
        public GameObject labPay;
        public GameObject labGet;
        public GameObject sprKuGo;
        private DropVO dropItem;
        /// <summary>
        /// Number of boxes claimed so far, raised once per 30005 reply; Show compares it with min
        /// and count - 1 to choose the layout.
        /// </summary>
        private int getCount = 0;
        private int count = max;

        /// <summary>
        /// True only while the box shown is the last one before count is reached; passed to
        /// GetGoodsWin with the rewards.
        /// </summary>
        private bool isSubmit = false;

        public GameObject qinahuacg_cg;

        /// <summary>
        /// Price object chosen in Show for a price of 20 or 30, null otherwise, so the ShowPrice
        /// branch can show or hide it.
        /// </summary>
        private GameObject priceGo;

        public GameObject textPrice;
        public override void OnStart()
        {
            btnPay.AddComponent<UIEventListener>().onClick = GetHandler;
            labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
            GameMain main = (GameMain)MainManager.Instance;
            // When GetBuyText is true the button uses the alternative buy text, and the price
            // texture and close button are dimmed.
            if (main.GetBuyText())
			{
                labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB_2");
                textPrice.GetComponent<UITexture>().alpha = 0.4f;
                btnClose.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
            }
            labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
			// In half-screen mode the pay button's collider grows to 1280 by 670 with an offset
			// centre, so most of the window acts as the claim button.
			if (SDK.Reference.GiftManager.Instance.GetHalfscreen()) {
				var collider = btnPay.GetComponent<BoxCollider> ();
				if (collider != null) {
					collider.center = new Vector3 (-186, 48, 0);
					collider.size = new Vector3(1280,670,0);
				}
			}

            if (btnClose != null)
            {
                // The close button starts hidden; Show reveals it only when the last box is
                // reached.
                btnClose.AddComponent<UIEventListener>().onClick = TOnClose;
                //赠送逻辑默认隐藏
                btnClose.SetActive(false);
            }
            // Subscribed here and removed in OnClose, so replies are handled only while the window
            // is open.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            this.Show();
            DOverDelegate.Instance.Add(setA);
            DropBoxDelegate.Instance.Add(tClose);
            base.OnStart();

            if (qinahuacg_cg != null)
            {
                SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);
            }
            if (sprZeng != null)
			{
                sprZeng.SetActive(false);
			}
            // This check runs after the one above, so sprZeng ends up active.
            if (sprZeng != null)
            {
                sprZeng.SetActive(true);
            }
            count = max;
            if (sprKuGo != null)
            {
                sprKuGo.SetActive(false);
            }
        }

        private void Show()
        {
            // Only a non-empty list loads a new box; otherwise dropItem keeps its previous value.
            if (SceneManager.Instance.overDropList != null && SceneManager.Instance.overDropList.Count > 0)
            {
                GameMain main = (GameMain)MainManager.Instance;
                //领取过或者超过gc次数，去掉前两条记录
                if (main.GetShowFreeLB() && getCount < min)
                {
                    // Example: with getCount 0 the first two records are dropped and getCount
                    // becomes 2, so the first box shown uses the pay layout and is also the last
                    // before count.
                    SceneManager.Instance.overDropList.RemoveAt(0);
                    SceneManager.Instance.overDropList.RemoveAt(0);
                    getCount = min;
                }
                TDropVO sTDropVO = SceneManager.Instance.overDropList[0];
                DropVO oldVO = DropManager.Instance.GetDropVOById(sTDropVO.drop_id);
                dropItem = oldVO.Clone();
                dropItem.serverKey = sTDropVO.code;
                dropItem.items = new List<ItemVO>();
                // An item of oldVO is kept once for each pipe-separated id in itemStr that equals
                // its id, in oldVO order; a non-numeric entry makes int.Parse throw.
                string[] strItem = sTDropVO.itemStr.Split('|');
                foreach (ItemVO item in oldVO.items)
                {
                    for (int i = 0; i < strItem.Length; i++)
                    {
                        if (item.id == int.Parse(strItem[i]))
                        {
                            dropItem.items.Add(item);
                        }
                    }
                }
                // The consumed record is removed, so the next Show reads the following one.
                SceneManager.Instance.overDropList.RemoveAt(0);
            }

            // getCount equal to min (2) selects the pay layout; 0 or 1 selects the free layout.
            if (getCount == min)
            {
                pay.SetActive(true);
                free.SetActive(false);
                labGet.SetActive(false);
                labPay.SetActive(true);
            }
            else
            {
                pay.SetActive(false);
                free.SetActive(true);
                labGet.SetActive(true);
                labPay.SetActive(false);
            }
            //达到最大购买次数  - 1 , 下次再点击领取时，关闭窗口。赠送窗口的出现
            if (getCount == count - 1)
            {
                // With count 3 this holds when getCount is 2, the third box: the close button
                // appears and the next reply closes the window.
                isSubmit = true;
                if (btnClose != null)
                {
                    btnClose.SetActive(true);
                }
            }
			else {
				isSubmit = false;
			}
            if (dropItem != null)
            {//价格逻辑
                priceGo = null;
                // The price is truncated to int; only 20 or 30 picks a title and price object, 0
                // forces the get label, and any other value leaves priceGo null.
                if ((int)dropItem.price == 20)
                {
                    title20.SetActive(true);
                    price20.SetActive(true);
                    priceGo = price20;
                    title30.SetActive(false);
                    price30.SetActive(false);
                }
                else if ((int)dropItem.price == 30)
                {
                    title20.SetActive(false);
                    price20.SetActive(false);
                    title30.SetActive(true);
                    price30.SetActive(true);
                    priceGo = price30;
                }
                else if ((int)dropItem.price == 0)
                {
                    labGet.SetActive(true);
                    labPay.SetActive(false);
                }

                if (SDK.Reference.GiftManager.Instance.ShowPrice())
                {
                    labMsg.text = dropItem.msg2;
                    if (priceGo != null)
                    {
                        priceGo.SetActive(true);
                    }
                }
                else
                {
                    labMsg.text = string.Empty;
                    if (textPrice != null)
                    {
                        textPrice.SetActive(false);
                    }
                    if (priceGo != null)
                    {
                        priceGo.SetActive(false);
                    }
                }
                
                // The pay label shows only when ShowButton is true and the box costs something;
                // otherwise the get label shows and the price texture and close button are dimmed.
                if (SDK.Reference.GiftManager.Instance.ShowButton() && dropItem.price > 0)
                {
                    labGet.SetActive(false);
                    labPay.SetActive(true);
                }
                else
                {
                    labGet.SetActive(true);
                    labPay.SetActive(false);
                    textPrice.GetComponent<UITexture>().alpha = 0.4f;
                    btnClose.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
                }

                labTips.text = dropItem.msg1;
                labFTips.text = dropItem.msg1;
                labFMsg.text = dropItem.msg2;
                code = dropItem.serverKey;
                // The first three filtered items are read, so each record's itemStr must match at
                // least three item ids or indexing throws.
                ItemVO item = dropItem.items[0];
                item1.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(item.icon);
                labItem1.text = item.name + "x" + item.num;
                item = dropItem.items[1];
                item2.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(item.icon);
                labItem2.text = item.name + "x" + item.num;
                item = dropItem.items[2];
                item3.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(item.icon);
                labItem3.text = item.name + "x" + item.num;
            }
            else
            {
                // Reached only when no box has been loaded.
                this.Close();
            }
        }


        /// <summary>
        /// Restores the full scale that OnReceiveServerData sets to zero.
        /// </summary>
        private void setA()
        {
            this.transform.localScale = Vector3.one;
        }

        void GetHandler(GameObject go)
        {
            // A paid box stores its price on SceneManager and goes through PayMentCheck with
            // SubmitHandler as the callback; a free box is claimed at once.
            if (dropItem.price > 0)
            {
                SceneManager.Instance.price = dropItem.price;
                SceneManager.Instance.CurrentSence.PayMentCheck(dropItem.payid, SubmitHandler);
            }
            else
            {
                this.SubmitHandler();
            }
        }

        /// <summary>
        /// 发送领取宝箱消息
        /// </summary>
        void SubmitHandler()
        {
            // The claim carries the server key and the price as text; the reply comes back to
            // OnReceiveServerData as command 30005.
            CCMD30005 cc = new CCMD30005();
            cc.code = code;
            cc.price = dropItem.price.ToString();
            SendDataToServer(30005, cc);

        }
        /// <summary>
        /// 获取成功
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30005:
                    {
                        // The reward window opens only when the reply holds goods, but the claim
                        // is counted either way.
                        if (data.gotGoodsDic.Values.Count > 0)
                        {
                            GetGoodsWin win = this.ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                            win.SetData(data.gotGoodsDic, isSubmit);
                        }
                        // Example: after replies for boxes one and two getCount is 2 and Show
                        // loads the third; the third reply makes it 3, equal to count, and the
                        // window closes.
                        getCount++;
                        if (getCount == count)
                        {
                            this.Close();
                        }
                        else
                        {
                            this.Show();
                        }
                        // Zero scale hides the window after each reply until setA runs.
                        this.transform.localScale = Vector3.zero;
                    }
                    break;
            }

        }

        public override void OnClose(GameObject button)
        {
            DropBoxDelegate.Instance.Remove(tClose);
            DOverDelegate.Instance.Remove(setA);
            BaseAIController.isStop = true;
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
        private void TOnClose(GameObject button)
        {
            tClose();
        }
        private void tClose()
        {
            if (SDK.Reference.GiftManager.Instance.IsPaymentForCancel())
            {
                // Example: payid "7" becomes "107", and that payment check also ends in
                // SubmitHandler.
                int payId = int.Parse(dropItem.payid);
                payId += 100;
                SceneManager.Instance.CurrentSence.PayMentCheck(payId.ToString(), SubmitHandler);
            }
            // In the city a new-step check runs with id "20"; elsewhere the fight-over panel opens
            // and AI is resumed.
            if (SceneManager.Instance.CurrentSence.SceneType == (int)SceneTypeID.CITY)
            {
                string[] strlist = { "20" };
                Scene.NewStep.NewStepManager.Instance.CheckNewStep(strlist);
            }
            else
            {
                FuBenEndTimerWin.Instance.ShowFightOverPanel();
                BaseAIController.isStop = false;
            }

            this.Close();
        }

       
    }
    /// <summary>
    /// Lazily created shared holder of a multicast callback; Add and Remove attach or detach
    /// handlers and Run calls every registered one.
    /// </summary>
    public class DOverDelegate
    {

        public delegate void DODelegate();

        private DODelegate _doDelegate;

        public DOverDelegate() { }

        private static DOverDelegate _instance;

        public static DOverDelegate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DOverDelegate();
                }
                return _instance;
            }
        }

        public void Add(DODelegate fun)
        {
            _doDelegate += fun;
        }

        public void Remove(DODelegate fun)
        {
            _doDelegate -= fun;
        }

        public void Run()
        {
            // Removing the last handler leaves the field null, so Run does nothing when none are
            // registered.
            if (_doDelegate != null)
            {
                _doDelegate();
            }
        }
    }
}
