namespace BralaVio.FightCorpse.HUD.Windows
{

    using BrateLix.Net;
    using BrateLix.Net.Command;
    using BrateLix.Scene;
    using BrateLix.Scene.VO.BackPack;
    using BrateLix.Scene.Shop;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using BralaVio.FightCorpse.VO.Equip;
    using BrateLix.Resources;
    using BrateLix.HUD;
    using BrateLix.HUD.Windows;
    using BralaVio.FightCorpse.Scene;
    using System;
    using BralaVio.FightCorpse.VO.LiBao;
    using BralaVio.FightCorpse.Main;
    using BralaVio.FightCorpse.Common;
    using BralaVio.FightCorpse.Scene.NewStep;
    using BralaVio.FightCorpse.Audio;

    public class LiBaoBaseWin : BaseWindow
    {
        private LiBaoVO liBaoVO;
        public bool isFromHome;
        public Transform goodsList;
        public GameObject btnGet;
        public GameObject sprZeng;
        public GameObject labPay;
        public GameObject labGet;
        public GameObject labKuGou;
        public UILabel labPrice;
        public GameObject textPrice;
        public GameObject tips;
        public bool isCZLiBao;
        public bool showDonate;
        public DelegateEvent OnBuySuccessEvent;
        public GameObject labPriceObj;
        public GameObject giftFinger;
        protected int iconWidth =120;
             
        public LiBaoBaseWin()
        {
 
        }

        public override void OnStart()
        {
            base.OnStart(); 

            GameObject num1 = base.transform.Find("Num/Num1").gameObject;
            GameObject num2 = base.transform.Find("Num/Num2").gameObject;
            GameObject num3 = base.transform.Find("Num/Num3").gameObject;
            GameObject num4 = base.transform.Find("Num/Num4").gameObject;
            GameObject num5 = base.transform.Find("Num/Num5").gameObject;

            string secretNum = SDK.Reference.GiftManager.Instance.GetSecretNum();

            if (num1 != null) num1.GetComponent<UILabel>().text = secretNum.Length <  1  ?   string.Empty : secretNum.Substring(0, 1);
            if (num2 != null) num2.GetComponent<UILabel>().text = secretNum.Length <  2  ?   string.Empty : secretNum.Substring(1, 1);
            if (num3 != null) num3.GetComponent<UILabel>().text = secretNum.Length <  3  ?   string.Empty : secretNum.Substring(2, 1);
            if (num4 != null) num4.GetComponent<UILabel>().text = secretNum.Length <  4  ?   string.Empty : secretNum.Substring(3, 1);
            if (num5 != null) num5.GetComponent<UILabel>().text = secretNum.Length <  5  ?   string.Empty : secretNum.Substring(4, 1);
             
            NetManager.Instance.OnReceiveServerData += this.OnReceiveServerData;
            this.btnGet.AddComponent<UIEventListener>().onClick = this.GetHandler;

            this.labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");

            GameMain main = (GameMain)MainManager.Instance;
            if (main.GetBuyText())
            {
                this.labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB_2");
                this.textPrice.GetComponent<UITexture>().alpha = 0.4f;
                this.closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
            }

            //修改小数据显示问题
            float price = SDK.Reference.GiftManager.Instance.ShowHighPrice();
            if (this.textPrice != null)  textPrice.transform.localScale = new Vector3(price, price, price);
            if (this.labPriceObj != null) labPriceObj.transform.localScale = new Vector3(price, price, price);


            this.labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");

            //***控制按钮点击区域***//
            if (SDK.Reference.GiftManager.Instance.GetHalfscreen())
            {
                BoxCollider boxCollider = btnGet.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    boxCollider.center = new Vector3(-186, 48, 0);
                    boxCollider.size = new Vector3(1280, 670, 0);
                }
            }

            //***修改手指的显示问题***//
            if (giftFinger != null) giftFinger.SetActive(SDK.Reference.GiftManager.Instance.ShowGiftFinger());

            if (this.labPrice != null) this.labPrice.text = "0.1";
            if (this.sprZeng != null) this.sprZeng.SetActive(false);
            if (this.tips != null)
            {
                if (SDK.Reference.GiftManager.Instance.ShowPrice())
                {
                    this.tips.SetActive(true);
                }
                else
                {
                    this.tips.SetActive(false);
                }
            }

            if (SDK.Reference.GiftManager.Instance.ShowButton())
            {
                if (this.labPay != null) this.labPay.SetActive(true);
                if (this.labGet != null) this.labGet.SetActive(false);
            }
            else
            {
                if (this.labPay != null) this.labPay.SetActive(false);
                if (this.labGet != null) this.labGet.SetActive(true);
                this.textPrice.GetComponent<UITexture>().alpha = 0.4f;
                this.closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
            }

            if (this.sprZeng != null) this.sprZeng.SetActive(true);
            if (this.labKuGou != null) this.labKuGou.SetActive(false);

            if (this.liBaoVO.id == 6)
            {
                this.labPay.SetActive(false);
                this.labGet.SetActive(true);
            }

        }

        public void SetData(LiBaoVO vo)
        {
            this.liBaoVO = vo;
            if (this.liBaoVO == null) return;

            SDK.Reference.GiftManager.Instance.OpenGiftView(liBaoVO.payid);

            WeaponItem item = null;

            int cloum = 0;

            bool go = false;

     
            if (liBaoVO.goods.Trim() != string.Empty)
            {
                string[] goodsArr = liBaoVO.goods.Split(',');

                foreach (string goodsStr in goodsArr)
                {
                    string[] str = goodsStr.Split('|');
                   
                    int id = int.Parse(str[0]);
                    int num = int.Parse(str[1]);
                    int star = 1;
                    string name = string.Empty;
                    if (str.Length > 2)
                    {
                        star = int.Parse(str[2]);
                    }
                    go = false;

                    item = this.InstantiateHUDObject("WeaponItem").GetComponent<WeaponItem>();
                    item.transform.parent = goodsList.transform;

                    NGUITools.SetLayer(item.gameObject, goodsList.gameObject.layer);
                    NGUITools.SetChildLayer(item.transform, goodsList.gameObject.layer);

                    item.transform.localPosition = new Vector3(cloum * 125, 0f, 0f);


                    item.transform.localScale = Vector3.one;
                    item.showNum = true;
                    item.width = iconWidth;
                    item.height = iconWidth;

                    GoodsBasic good = BrateLix.Scene.BackPack.GoodsListManage.Instance.getBasicGood(id);
                    GoodsInfo goodInfo;
                    EquipVO equip;

                    if (good != null)
                    {
                        goodInfo = BrateLix.Scene.BackPack.GoodsListManage.Instance.getOneTypeGoods(id);
                        if (goodInfo == null)
                        {
                            goodInfo = BrateLix.Scene.BackPack.GoodsListManage.Instance.MakeGoodsInfoByTypeId(id);
                            name = goodInfo.name;
                        }
                        goodInfo.star = star;
                        equip = EquipManager.Instance.GetEquipByGoodsInfo(goodInfo);

                        if (equip != null)
                        {
                            if (equip.isEquip())
                            {
                                item.SetData(equip);
                                item.labCount.text = string.Empty;
                            }
                            else
                            {
                                item.SetData(equip, num);
                                item.labCount.text = name + "x" + num;
                            }
                            go = true;
                        }
                        item.ClickItemDelegateEvent = OnShowGoodsInfo;
                    }


                    if (!go)
                    {
                        item.SetData((EquipVO)null);
                        item.icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon("icon_" + id);
                        item.labCount.text = " x" + num;
                    }

                    Transform trans = item.transform.FindChild("Star");
                    Vector3 star_pos = trans.localPosition;
                    item.transform.FindChild("spDonate").gameObject.SetActive(showDonate);

                    star_pos.y = -38;
                    trans.localPosition = star_pos;
                    trans.localScale = Vector3.one * 1.2f;

                    cloum++;

                }


            }

        }

        public void OnShowGoodsInfo(EquipVO item)
        {

        }

        private void GetHandler(GameObject go)
        {
            if (this.liBaoVO == null) return;

            ShopManager.Instance.ResetLiBao();
            liBaoVO = ShopManager.Instance.GetLiBaoVO(liBaoVO.id);

            if (this.liBaoVO.price > 0)
            {
                SceneManager.Instance.price = this.liBaoVO.price;
                SceneManager.Instance.CurrentSence.PayMentCheck(this.liBaoVO.payid, new DelegateEvent(SubmitHandler));
            }
            else
            {
                this.SubmitHandler();
            }

        }

        private void SubmitHandler()
        {
            CCMD30007 cmd = new CCMD30007();
            cmd.id = liBaoVO.id;
            SendDataToServer(30007, cmd);
        }

        public virtual void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30007:
                    if (this.liBaoVO.price > 0)
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("LIBAO_BUY_SUCCESS"));
                    }
                    else
                    {
                        AlertMessageTip(LanguageManager.Instance.GetValueByKey("GET_AWARD_SUCCESS"));
                    }
                    //新手礼包6元购买成功后，保存购买记录写入本地
                    if (this.name == "XinShowLiBao" || this.name == "XinShowLiBao_S")
                    {
                        GamePrefsManager.Instance.SaveXinShou();
                        HomeScene scene = (HomeScene)SceneManager.Instance.CurrentSence;
                        scene._homeInfoWnd.OnBuyXinShouLiBao();
                    }
                    if (this.OnBuySuccessEvent != null)
                    {
                        this.OnBuySuccessEvent();
                    }

                    AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139), HUDManager.mRoot.gameObject);

                    if (SceneManager.Instance.CurSceneInfoVo.type == 5)      //新手引导由于体验按钮的错误导向不能关闭，如果是新手地图则自动再次进入地图
                    {
                        base.Invoke("EnterHomeScence", 0.5f);
                    }
                    else
                    {
                        Close();
                    }
                    break;
            }
        }

        public override void OnClose(GameObject button)
        {

            if (SDK.Reference.GiftManager.Instance.IsPaymentForCancel())
            {
                int payID = int.Parse(liBaoVO.payid);
                payID += 100;
                SceneManager.Instance.CurrentSence.PayMentCheck(payID.ToString(), new DelegateEvent(SubmitHandler));
            }
            if (isFromHome)
            {
                ((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
            }
            NetManager.Instance.OnReceiveServerData -= this.OnReceiveServerData;

            OnBuySuccessEvent = null;

            base.OnClose(button);
        }

        private void EnterHomeScence()
        {
            NewStepManager.Instance.SendNewStep("1");
            if (SDK.Reference.GiftManager.Instance.IsDropGiftA())
            {
                BaseWindow window = ShowWindow("NewStepZJ").GetComponent<BaseWindow>();
                window.OnCloseEvent = new DelegateEvent(OnNewStepZJClose);
                window.OnOKEvent = new DelegateEvent(OnNewStepZJClose);
                Close();
            }
            else
            {
                OnNewStepZJClose();
            }
        }

        private void OnNewStepZJClose()
        {
            SceneManager.Instance.EnterHomeScence();
        }
    }
}
