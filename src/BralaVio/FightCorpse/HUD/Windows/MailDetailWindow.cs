namespace BralaVio.FightCorpse.HUD.Windows
{
    using BrateLix.Net;
    using BrateLix.Net.Command;
    using BrateLix.Scene;
    using BrateLix.Scene.BackPack;
    using BrateLix.Scene.VO.BackPack;
    using BrateLix.Scene.Mail;
    using UnityEngine;
    using BralaVio.FightCorpse.VO.Equip;
    using BralaVio.FightCorpse.Common;
    using BralaVio.FightCorpse.Utils;
    using BrateLix.HUD.Windows;
    using System;

    public class MailDetailWindow : BaseWindow
    {
       
        public UILabel labawardNum;
        public UISprite awardIcon;
        public UITexture goodsIcon;
        public UISprite goodsbg;
        public UILabel labContent;
        public UIButton btnGetGoods;
        public GameObject goods_content;

        private MailVO mailVO;

        public MailDetailWindow() { }

        public override void OnStart()
        {
            base.transform.FindChild("Anchor/btnGetAll/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_10");
            this.btnGetGoods.gameObject.AddComponent<UIEventListener>().onClick = this.OnGetGoods;
            NetManager.Instance.OnReceiveServerData += new ReceiveNetWorkData(this.OnReceiveServerData);
            base.OnStart();
        }

        private void OnGetGoods(GameObject button)
        {
            CCMD61001 cmd = new CCMD61001();
            cmd.id = this.mailVO.id;
            this.SendDataToServer(61001, cmd);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 61001:
                    if (this.goods_content.activeInHierarchy)
                    {
                        base.Close();
                    }
                    break;
            }
        }

        public void OnShowMailDetail(MailVO vo)
        {
            this.mailVO = vo;
            if (this.mailVO.award != string.Empty)
            {
                string[] strArray = this.mailVO.award.Split(new char[] { '|' });
                int goodsID = int.Parse(strArray[0]);
                this.goodsbg.gameObject.SetActive(false);
                if (goodsID == 1)
                {
                    this.awardIcon.spriteName = "gold";
                    this.labawardNum.text = "X" + strArray[1];
                }
                else if (goodsID == 2)
                {
                    this.awardIcon.spriteName = "cash";
                    this.labawardNum.text = "X" + strArray[1];
                }
                else if (goodsID == 3)
                {
                    this.awardIcon.spriteName = "energy01";
                    this.labawardNum.text = "X" + strArray[1];
                }
                else
                {
                    if (goodsID == 4)
                    {
                        this.awardIcon.spriteName = "love";
                        this.labawardNum.text = "X" + strArray[1];
                    }
                    else
                    {
                        this.awardIcon.gameObject.SetActive(false);
                        this.goodsbg.gameObject.SetActive(true);
                        GoodsBasic basicGood = GoodsListManage.Instance.getBasicGood(goodsID);
                        if (basicGood != null)
                        {
                            if (!basicGood.isEquip())
                            {
                                this.goodsIcon.mainTexture = basicGood.goodsIcon();
                                this.goodsIcon.width = this.goodsIcon.height = 78;
                                EquipUtils.ShowStar(this.goodsbg.transform, 0);
                            }
                            else
                            {
                                int star = int.Parse(strArray[1]);
                                EquipUtils.ShowStar(this.goodsbg.transform, star);
                            }
                        }
                        this.labawardNum.text = "X" + strArray[2];
                    }
                }
            }
            else
            {
                this.goods_content.SetActive(false);
                base.transform.FindChild("Anchor/btnGetAll/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_10");
                this.btnGetGoods.gameObject.SetActive(false);
                CCMD61001 cmd = new CCMD61001();
                cmd.id = this.mailVO.id;
                this.SendDataToServer(61001, cmd);
            }
            this.labContent.text = this.mailVO.content;
        }

        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= new ReceiveNetWorkData(this.OnReceiveServerData);
            base.OnClose(button);
        }
    }
}
