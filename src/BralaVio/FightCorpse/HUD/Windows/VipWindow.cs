/*
 * Shows the VIP upgrade offer for the level above the player's and sells it as gift package 14
 * from ShopManager. OnStart fills five digit labels from GiftManager's secret number string,
 * builds the offer text through ShowVipInfo, and subscribes to NetManager's server data event.
 * OnClose removes that subscription, so the two calls stay paired. A click on the OK button goes
 * through OnBuyItem to the scene's payment check, whose callback DoBuyItem sends command 30007.
 * The server's 30007 reply plays a sound and reruns ShowVipInfo, which rebuilds the offer from the
 * role's current VIP level.
 */
using System;
using System.Text;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.HUD;
using BrateLix.Scene.Characters;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Shop;
using SDK.Reference;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.LiBao;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.Net;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    [AddComponentMenu("Windows/VipWindow")]
    public class VipWindow : BaseWindow
    {
        /// <summary>
        /// Highest VIP level. ShowVipInfo clamps the offered level to it, and the buy button is
        /// disabled once the player's level reaches it.
        /// </summary>
        private const int maxVipLevel = 5;
        /// <summary>
        /// OnStart sets each of these price text objects to the same uniform scale, taken from
        /// GiftManager.ShowHighPrice().
        /// </summary>
        public GameObject[] priceTextObj;
        public GameObject tips;
        public GameObject btnOK;
        public UILabel labMessage;
        public UILabel labMyVip;
        public UILabel labNextVipLevel;
        public UISprite spNextLevel;
        public UILabel labButton;
        public GameObject[] vipOneGos;
        /// <summary>
        /// Reward slots, filled in the same order as the entries of the next level's daoju list, so
        /// there must be at least as many slots as entries.
        /// </summary>
        public GameObject[] goodsList;
        /// <summary>
        /// Package 14 is loaded in ShowVipInfo. OnBuyItem, DoBuyItem and OnClose read its price,
        /// payid and id, so they rely on ShowVipInfo having run first.
        /// </summary>
        private LiBaoVO liBaoVO;
        /// <summary>
        /// When true, OnClose casts the current scene to HomeScene, and the cast throws if that
        /// scene is not a HomeScene.
        /// </summary>
        public bool isOpenInHome = true;
        
        public VipWindow(){}
        
      public override void OnAwake()
    {
		base.OnAwake();
        // At max level, ShowVipInfo later clears this onClick through GetComponent and disables
        // the button.
        btnOK.AddComponent<UIEventListener>().onClick = OnBuyItem;
    }
        
        public override void OnStart()
        {
            base.OnStart();
            GameObject num1 = transform.Find ("Num/Num1").gameObject;
            GameObject num2 = transform.Find ("Num/Num2").gameObject;
            GameObject num3 = transform.Find ("Num/Num3").gameObject;
            GameObject num4 = transform.Find ("Num/Num4").gameObject;
            GameObject num5 = transform.Find ("Num/Num5").gameObject;
            // Each character of the secret number goes to one label, and missing characters leave
            // labels blank. For example, "482" fills Num1 to Num3 and empties Num4 and Num5.
            string secretNum = GiftManager.Instance.GetSecretNum();
            if(num1 != null)
            {
                num1.GetComponent<UILabel>().text = secretNum.Length < 1 ? 
                    string.Empty : secretNum.Substring(0, 1);
            }
            if(num2 != null)
            {
                num2.GetComponent<UILabel>().text = secretNum.Length < 2 ? 
                    string.Empty : secretNum.Substring(1, 1);
            }
            if(num3 != null)
            {
                num3.GetComponent<UILabel>().text = secretNum.Length < 3 ? 
                    string.Empty : secretNum.Substring(2, 1);
            }
            if(num4 != null)
            {
                num4.GetComponent<UILabel>().text = secretNum.Length < 4 ? 
                    string.Empty : secretNum.Substring(3, 1);
            }
            if(num5 != null)
            {
                num5.GetComponent<UILabel>().text = secretNum.Length < 5 ? 
                    string.Empty : secretNum.Substring(4, 1);
            }

            ShowVipInfo();

            Vector3 position = transform.localPosition;
            position.z = -600;
            transform.localPosition = position;
            // Paired with the removal in OnClose. Without that removal, a closed window would keep
            // handling 30007 replies.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;

            // The tips object is shown only when GiftManager allows prices to be shown.
            if(GiftManager.Instance.ShowPrice())
            {
                if(tips != null)
                {
                    tips.SetActive(true);
                }
            }
            else
            {
                if(tips != null)
                {
                    tips.SetActive(false);
                }
            }
            //隐藏具体操作按钮
            if(!GiftManager.Instance.ShowButton())
            {
                // This and the GetBuyText branch below apply the same dimming, so either flag
                // alone is enough: the close button goes to half-transparent white and the tips
                // texture to alpha 0.4.
                closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
                tips.GetComponent<UITexture>().alpha = 0.4f;
            }
            if(GiftManager.Instance.GetBuyText())
            {
                closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
                tips.GetComponent<UITexture>().alpha = 0.4f;
            }
            
            float scale = GiftManager.Instance.ShowHighPrice();
            for(int i = 0; i < priceTextObj.Length; i++)
            {
                priceTextObj[i].transform.localScale = new Vector3(scale, scale, scale);
            }
        }

        private void ShowVipInfo()
        {
            // The package's pay id is handed to OpenGiftView on every rebuild, including the
            // rebuild after each purchase reply.
            liBaoVO = ShopManager.Instance.GetLiBaoVO(14);
            GiftManager.Instance.OpenGiftView(liBaoVO.payid);
            // The offer is for the level above the current one, clamped to the cap. Level 2 shows
            // level 3, while levels 4 and 5 both show level 5.
            int nextLevel = RoleManager.Instance.roleBaseInfo.vipLevel + 1;
            if (nextLevel > maxVipLevel)
            {
                nextLevel = maxVipLevel;
            }
            VIPVO nextLevelVO = EquipManager.Instance.GetVIPVO(nextLevel);

            // Cleared first so that, when no VIPVO exists for the level, the message area is empty
            // instead of keeping old text.
            labMessage.text = string.Empty;
            if (nextLevelVO != null)
            {
                // Builds the sprite name from the level, for example vip_icon_03 for level 3,
                // which fits single-digit levels.
                spNextLevel.spriteName = "vip_icon_0" + nextLevel.ToString();
                string str;
                // VIP players get a title with # replaced by the next level. Others get the base
                // title with # removed.
                if (RoleManager.Instance.roleBaseInfo.isVip)
                {
                    str = LanguageManager.Instance.GetValueByKey("VIP_BUTTON_TITLE1");
                    str = str.Replace("#", nextLevel.ToString());
                    labButton.text = str;
                }
                else
                {
                    str = LanguageManager.Instance.GetValueByKey("VIP_BUTTON_TITLE0");
                    str = str.Replace("#", string.Empty);
                    labButton.text = str;
                }

                // In this template, #1 becomes the level's totalPrice, #2 a line break and #3 the
                // level number.
                str = LanguageManager.Instance.GetValueByKey("VIP_MY_VIP_TITLE");
                str = str.Replace("#1", nextLevelVO.totalPrice.ToString());
                str = str.Replace("#2", "\n");
                str = str.Replace("#3", nextLevel.ToString());
                labMyVip.text = str;

                // Two fixed titles come first, then one line per VIPVO stat with # replaced by its
                // value. Every line ends in a newline, the last one included.
                StringBuilder sb = new StringBuilder();
                string title1 = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN1");
                sb.Append(title1);
                sb.Append("\n");
                string title2 = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN2");
                sb.Append(title2);
                sb.Append("\n");

                string expText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_EXP");
                expText = expText.Replace("#", nextLevelVO.exp.ToString());
                sb.Append(expText);
                sb.Append("\n");
                string bulletNumText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_BULLET_NUM");
                bulletNumText = bulletNumText.Replace("#", nextLevelVO.bullet_num.ToString());
                sb.Append(bulletNumText);
                sb.Append("\n");
                string attackText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_BULLET_ATTACK");
                attackText = attackText.Replace("#", nextLevelVO.attack.ToString());
                sb.Append(attackText);
                sb.Append("\n");
                string hpText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_BULLET_HP");
                hpText = hpText.Replace("#", nextLevelVO.hp.ToString());
                sb.Append(hpText);
                sb.Append("\n");
                string defText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_BULLET_DEF");
                defText = defText.Replace("#", nextLevelVO.def.ToString());
                sb.Append(defText);
                sb.Append("\n");
                string critHurtText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_CRIT_HURT");
                critHurtText = critHurtText.Replace("#", nextLevelVO.crit_hurt.ToString());
                sb.Append(critHurtText);
                sb.Append("\n");
                string weaponSpeedText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_WEAPON_SPEED");
                weaponSpeedText = weaponSpeedText.Replace("#", nextLevelVO.weapon_speed.ToString());
                sb.Append(weaponSpeedText);
                sb.Append("\n");
                string distanceText = LanguageManager.Instance.GetValueByKey("VIP_TEQUAN_ATT_DISTAN");
                distanceText = distanceText.Replace("#", nextLevelVO.att_distan.ToString());
                sb.Append(distanceText);
                sb.Append("\n");

                labMessage.text = sb.ToString();

                // 额外赠送物品
                foreach (GameObject go in goodsList)
                {
                    // All slots are hidden first, so slots from a level with more items do not
                    // stay visible.
                    go.SetActive(false);
                }

                // Each entry reads as id|count. For example, "101|2,205|1" fills two slots showing
                // x2 and x1. A non-numeric id makes int.Parse throw.
                string[] itemGoods = nextLevelVO.daoju.Split(',');
                for (int n = 0; n < itemGoods.Length; n++)
                {
                    string[] itemInfo = itemGoods[n].Split('|');
                    int goodsid = int.Parse(itemInfo[0]);
                    GameObject box = goodsList[n];
                    // The slot is shown even when no GoodsBasic is found for the id, and it then
                    // keeps whatever icon and labels it had before.
                    box.SetActive(true);
                    GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsid);
                    if (basic != null)
                    {
                        Transform trans = box.transform.FindChild("Texture");
                        trans.GetComponent<UITexture>().mainTexture = basic.goodsIcon();
                        box.transform.FindChild("labNum").GetComponent<UILabel>().text = "x" + itemInfo[1];
                        box.transform.FindChild("labID").GetComponent<UILabel>().text = goodsid.ToString();
                        box.AddComponent<UIEventListener>().onClick = ShowGoodsInfo;
                        box.GetComponent<UIButton>().tweenTarget = trans.gameObject;
                    }
                }
            }
            // Uses the stored role level rather than the clamped one. At or above the cap, the
            // label is replaced and greyed, the click handler is removed and the UIButton is
            // disabled.
            if (RoleManager.Instance.roleBaseInfo.vipLevel >= maxVipLevel)
            {
                UILabel l = btnOK.transform.FindChild("labButton").GetComponent<UILabel>();
                l.text = "已升到满级";
                l.color = Color.gray;
                btnOK.GetComponent<UIEventListener>().onClick = null;
                UIButton button = btnOK.GetComponent<UIButton>();
                button.enabled = false;
                button.SetState(UIButtonColor.State.Disabled, true);
            }
        }

        public void ShowGoodsInfo(GameObject button)
        {
        }

        public void OnBuyItem(GameObject button)
        {
            // Does nothing at max level. The scene's price is set before the payment check, and
            // DoBuyItem runs only as that check's callback.
            if (RoleManager.Instance.roleBaseInfo.vipLevel < maxVipLevel)
            {
                SceneManager.Instance.price = liBaoVO.price;
                SceneManager.Instance.CurrentSence.PayMentCheck(liBaoVO.payid, DoBuyItem);
            }
        }

        public void DoBuyItem()
        {
            // Requests package liBaoVO.id. The window updates only when the 30007 reply reaches
            // OnReceiveServerData.
            CCMD30007 data = new CCMD30007();
            data.id = liBaoVO.id;
            SendDataToServer(30007, data);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30007:
                    // Plays sound 1139 on the HUD root, then rebuilds the offer, which rereads
                    // vipLevel from RoleManager.
                    AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139), HUDManager.mRoot.gameObject);
                    ShowVipInfo();
                    break;
                default:
                    break;
            }
        }

        public override void OnClose(GameObject button)
        {
            // When GiftManager reports IsPaymentForCancel, closing starts another payment check
            // with the pay id plus 100 and DoBuyItem as the callback. For example, "12" becomes
            // "112". The payid must parse as an integer.
            if(GiftManager.Instance.IsPaymentForCancel())
            {
                int give = int.Parse(liBaoVO.payid);
                give += 100;
                SceneManager.Instance.CurrentSence.PayMentCheck(give.ToString(), DoBuyItem);
            }
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            if(isOpenInHome)
            {
                HomeScene scene = (HomeScene)SceneManager.Instance.CurrentSence;
                scene.PlayPosition(false);
            }
            // The base close runs last, after the unsubscribe and the scene call.
            base.OnClose(button);
        }
    }
}
