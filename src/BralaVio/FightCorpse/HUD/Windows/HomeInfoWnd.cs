/*
 * Runs the home screen's main HUD window, which is Initialize-driven: it wires every named child
 * button and the role Buy/Equip/Upgrade/Prev/Next buttons, decides which activity, VIP and shop
 * entries appear, and subscribes to server data until OnClose unsubscribes. Each named button goes
 * through SetOnClickInfo twice in its life: once in setup mode to set its label, visibility or
 * position, and again on each click to open the matching window on the shared HomeScene. Role
 * browsing updates which of Buy, Equip or Upgrade shows, and the equip request's server reply
 * refreshes that same row. HomeInfoD is a separate lazily created singleton that holds a multicast
 * callback list.
 */
using System.Collections.Generic;
using System.Linq;
using SDK.Reference;
using SDK.UMeng;
using UnityEngine;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Utils;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Shop;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// Lazily created singleton holding one multicast callback; subscribers add and remove
    /// handlers, and RunDelegate fires them all.
    /// </summary>
    public class HomeInfoD
    {
        private static HomeInfoD _instance;
        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static HomeInfoD Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HomeInfoD();
                }
                return _instance;
            }
        }

        public delegate void CZLiBaoDelegate();
        private CZLiBaoDelegate _czDelegate;

        public void AddDelegate(CZLiBaoDelegate fun)
        {
            _czDelegate += fun;
        }

        public void RemoveDelegate(CZLiBaoDelegate fun)
        {
            _czDelegate -= fun;
        }

        /// <summary>
        /// Invokes every subscribed handler in the order added; with no subscribers the field is
        /// null and the call does nothing.
        /// </summary>
        public void RunDelegate()
        {
            if (_czDelegate != null)
            {
                _czDelegate();
            }
        }
    }

    /// <summary>
    /// Needs the current scene to be a HomeScene, since most handlers call into _homeScene without
    /// a null check.
    /// </summary>
    public class HomeInfoWnd : BaseWindow
    {
        /// <summary>
        /// Initialize assigns this and PlayPosAnimEnvet only when they are null, so a handler set
        /// from outside beforehand is kept.
        /// </summary>
        [HideInInspector]
        public CheckNoticeEvent CheckNoticeEvent;
        public PlayPosAnimEnvet PlayPosAnimEnvet;

        /// <summary>
        /// Child names that become clickable entries; SetOnClickInfo switches on these same names,
        /// so renaming one here or in the scene needs the matching case changed.
        /// </summary>
        private List<string> _findName;
        private List<Transform> _transforms;
        private HomeScene _homeScene;

        /// <summary>
        /// Names of the children whose position tweens PlayPosAnim plays as a group.
        /// </summary>
        private List<string> _posName;
        private List<TweenPosition> _tweens;

        /// <summary>
        /// Names of effect children whose render queue is set once during Initialize.
        /// </summary>
        private List<string> _effectName;
        private List<Transform> _effecTransforms;

        public GameObject btnBuy;
        public GameObject btnEquip;
        public GameObject btnUpgrade;
        public GameObject btnPrev;
        public GameObject btnNext;
        public GameObject btnHuoDong;
        public GameObject btnHuoDong2;
        public GameObject btnVIP;
        public GameObject btnDiamond;
        public GameObject btnShop;

        /// <summary>
        /// Each list is created only when null, so a repeated call reuses the same list objects and
        /// the same scene reference.
        /// </summary>
        public override void Initialize()
        {
            if (_findName == null)
            {
                _findName = new List<string>
                {
                    "Task",
                    "Friend",
                    "Skill",
                    "Weapon",
                    "Map",
                    "Vip",
                    "Shop",
                    "Dialy",
                    "Mail",
                    "Challenge",
                    "Rank",
                    "Avatar",
                    "XinShou",
                    "TongGuan",
                    "ZhanDui",
                    "ZhiZun",
                    "ZuanShi",
                    "HuoDong",
                    "HuoDong2",
                    "KeFu"
                };
            }
            if (_transforms == null)
            {
                _transforms = new List<Transform>();
            }
            if (_posName == null)
            {
                _posName = new List<string>
                {
                    "Bottom_Left",
                    "Left",
                    "Right",
                    "Botton_Right",
                    "Bottom"
                };
            }
            if (_tweens == null)
            {
                _tweens = new List<TweenPosition>();
            }

            if (_effectName == null)
            {
                _effectName = new List<string>()
                {
                    "vipuiEffect",
                    "shangchengEffect"
                };
            }
            if (_effecTransforms == null)
            {
                _effecTransforms = new List<Transform>();
            }
            
            // The `as` cast gives null when the current scene is not a HomeScene.
            if (_homeScene == null)
            {
                _homeScene = SceneManager.Instance.CurrentSence as HomeScene;
            }
            

            //搜索所有的按钮点击事件
            GetModular.GetTransformInChild(transform, _findName, _transforms);
            // The lists filled here are the ones read by the loops below and by CheckNotice,
            // PlayPosAnim and OnBuyXinShouLiBao.
            GetModular.GetTweenPosFormInchild(transform, _posName, _tweens);
            GetModular.GetTransformInChild(transform, _effectName, _effecTransforms);
            // Each entry first gets its setup pass (label, visibility, position), then a click
            // handler that reruns SetOnClickInfo in click mode.
            if (_transforms.Any())
            {
                for (int i = 0; i < _transforms.Count; i++)
                {
                    SetOnClickInfo(_transforms[i]);
                    UIEventListener.Get(_transforms[i].gameObject).onClick = OnAllClick;
                }
            }

            if (CheckNoticeEvent == null)
            {
                CheckNoticeEvent = CheckNotice;
            }

            if (PlayPosAnimEnvet == null)
            {
                PlayPosAnimEnvet = PlayPosAnim;
            }

            // Each effect object found is handed to SetEeffctRenderQueue once.
            if (_effecTransforms != null && _effecTransforms.Any())
            {
                for (int i = 0, max = _effecTransforms.Count; i < max; i++)
                {
                    SetEeffctRenderQueue(_effecTransforms[i].gameObject);
                }
            }

            // The role action buttons start hidden; ShowRoleBuy later picks the one that applies
            // to the shown career.
            btnEquip.SetActive(false);
            btnUpgrade.SetActive(false);
            btnBuy.SetActive(false);
            btnBuy.AddComponent<UIEventListener>().onClick = BuyRole;
            btnEquip.AddComponent<UIEventListener>().onClick = EquipRole;
            btnUpgrade.AddComponent<UIEventListener>().onClick = UpGradeRole;
            btnPrev.AddComponent<UIEventListener>().onClick = ShowPrevRole;
            btnNext.AddComponent<UIEventListener>().onClick = ShowNextRole;

            // Paired with the removal in OnClose; without it the handler would stay subscribed
            // after the window closes.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            
            //是否有活动
            btnHuoDong.SetActive(false);
            btnHuoDong2.SetActive(false);
            // Both activity buttons are hidden first and only turned back on when GiftManager
            // reports the activity as available.
            if (GiftManager.Instance.ShowAct())
            {
                btnHuoDong.SetActive(true);
            }

            if (GiftManager.Instance.ShowSQHuoDong())
            {
                btnHuoDong2.SetActive(true);
            }

            // When VIP is hidden, Shop takes VIP's spot and Diamond takes Shop's old spot.
            if (GiftManager.Instance.ShowVip() == false)
            {
                btnVIP.SetActive(false);
                // Shop's position is saved before it is overwritten, so Diamond receives the old
                // value rather than VIP's.
                Vector3 pos = btnShop.transform.position;
                btnShop.transform.position = btnVIP.transform.position;
                btnDiamond.transform.position = pos;
            }
        }

        /// <summary>
        /// Reruns the setup pass on every entry so that, once isBuyXinShou is set, XinShou is
        /// hidden and TongGuan, ZhanDui and HuoDong2 move to their new x positions.
        /// </summary>
        public void OnBuyXinShouLiBao()
        {
            if (_transforms.Any())
            {
                for (int i = 0; i < _transforms.Count; i++)
                {
                    SetOnClickInfo(_transforms[i]);
                }
            }
        }

        /// <summary>
        /// After the scene changes career, ShowRoleBuy(true) picks Buy, Equip or Upgrade for the
        /// newly shown one.
        /// </summary>
        private void ShowNextRole(GameObject btn)
        {
            _homeScene.ShowNextRole();
            ShowRoleBuy(true);
        }

        private void ShowPrevRole(GameObject btn)
        {
            _homeScene.ShowPrevRole();
            ShowRoleBuy(true);
        }

        /// <summary>
        /// Opens BuyRoleWindow for the career shown now; it is also reached from Map and Challenge
        /// when that career is not bought, called with a null button.
        /// </summary>
        private void BuyRole(GameObject btn)
        {
            AnalysisManager.Instance.Event("showshop");
            BuyRoleWindow window =ShowWindow("BuyRoleWindow").GetComponent<BuyRoleWindow>();
            window.curRole = _homeScene.CurCareer;
        }

        /// <summary>
        /// Sends request 30018 with the shown career; the reply is handled in OnReceiveServerData,
        /// which shows a tip and refreshes the role buttons.
        /// </summary>
        public void EquipRole(GameObject btn)
        {
            CCMD30018 cmd = new CCMD30018();
            cmd.career = _homeScene.CurCareer;
            this.SendDataToServer(30018, cmd);
        }

        /// <summary>
        /// At level 100 or above an alert tip is shown instead of opening UseDaoJuWin, the same 100
        /// threshold ShowRoleBuy uses to swap the Upgrade labels.
        /// </summary>
        private void UpGradeRole(GameObject btn)
        {
            if (RoleManager.Instance.roleBaseInfo.level >= 100)
            {
                AlertMessageTip("已达到最大等级");
            }else
            {
                ShowWindow("UseDaoJuWin");
            }
        }


        /// <summary>
        /// true plays every position tween forward and false plays all of them in reverse; with no
        /// tweens found it does nothing.
        /// </summary>
        private void PlayPosAnim(bool isFrom)
        {
            if (!_tweens.Any())
            {
                return;
            }

            for (int i = 0, max = _tweens.Count; i < max; i++)
            {
                if (isFrom)
                {
                    _tweens[i].PlayForward();
                }
                else
                {
                    _tweens[i].PlayReverse();
                }
            }
        }


        /// <summary>
        /// Sets the notice flag on the Task, Mail, Friend, Weapon and Skill entries from
        /// NoticeManager; an entry missing from _transforms is skipped, but a found one must carry
        /// a NoticeItem.
        /// </summary>
        private void CheckNotice()
        {
            Transform task = _transforms.FirstOrDefault((a) => a.name == "Task");
            if (task != null)
            {
                task.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckTaskNotice();
            }

            Transform mail = _transforms.FirstOrDefault((a) => a.name == "Mail");
            if (mail != null)
            {
                mail.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckMailNotice();
            }

            Transform friend = _transforms.FirstOrDefault((a) => a.name == "Friend");
            if (friend != null) 
            {
                friend.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.ChecFriendNotice();
            }

            Transform weapon = _transforms.FirstOrDefault((a) => a.name == "Weapon");
            if (weapon != null)
            {
                weapon.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckEquipUpGrade();
            }

            Transform skill = _transforms.FirstOrDefault((a) => a.name == "Skill");
            if (skill != null)
            {
                skill.GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.CheckSkillUpGrade();
            }
        }

        /// <summary>
        /// Click handler for every named entry: reruns SetOnClickInfo in click mode on the clicked
        /// object.
        /// </summary>
        private void OnAllClick(GameObject go)
        {
            SetOnClickInfo(go.transform, true);
        }

        public int _openid;

        /// <summary>
        /// The id argument is not used; the call only triggers the function-open effect.
        /// </summary>
        public void OpenNewFunction(int id)
        {
            Scene.OpenFunction.OpenFunctionManager.Instance.ShowFunctionOpenEffect();
        }

        /// <summary>
        /// Stores the id and calls delayOpenWin by name after 0.01 s, so renaming delayOpenWin
        /// would stop the delayed open without a compile error.
        /// </summary>
        public void setDelayOpenWin(int id)
        {
            this._openid = id;
            this.Invoke("delayOpenWin", 0.01f);
        }

        /// <summary>
        /// Ids 1 and 2 open the stren window, 3 opens the skill window, each followed by
        /// PlayPosition(true); any other id does nothing.
        /// </summary>
        public void delayOpenWin()
        {
            switch (this._openid)
            {
                case 1:
                case 2:
                    _homeScene.OnShowStrenWindow();
                    _homeScene.PlayPosition(true);
                    break;
                case 3:
                    _homeScene.OnShowSkillWindow();
                    _homeScene.PlayPosition(true);
                    break;
            }
        }

        /// <summary>
        /// In setup mode (isOnClick false) a case may pick a label key, hide the entry or move it;
        /// in click mode it opens the matching window and then PlayPosition(true) runs, unless the
        /// case returned early. For example, Task in setup reads key LABLE_63 and writes it to the
        /// child Label, while a click on Task calls OnShowTaskWin then PlayPosition(true).
        /// </summary>
        private void SetOnClickInfo(Transform trans, bool isOnClick = false)
        {
            if (trans == null)
            {
                return;
            }

            var labelText = string.Empty;
            //点击当前 影藏当前右侧的窗口，打开对引的窗口
            //没有点击时 下方和右侧添加文体数据
            switch (trans.name)
            {
                case "Task":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("LABLE_63");
                    }
                    else
                    {
                        _homeScene.OnShowTaskWin();
                    }
                    break;
                case "Friend":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("HOME_TILE_FRIEND");
                    }
                    else
                    {
                        _homeScene.OnShowFriendWin();
                    }
                    break;
                case "Skill":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        _homeScene.OnShowSkillWindow();
                    }
                    break;
                case "Weapon":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        _homeScene.OnShowStrenWindow();
                    }
                    break;
                case "Map":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        // Map and Challenge require the shown career to be bought; otherwise a tip
                        // appears, the buy window opens and the return skips PlayPosition.
                        if (GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer) == false)
                        {
                            AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_BUY_ROLE"));
                            BuyRole(null);
                            return;
                        }
                        _homeScene.OnShowWorldMap();
                    }
                    break;
                case "Vip":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("BTN_VIP");
                    }
                    else
                    {
                        _homeScene.OnShowVIPWin();
                    }
                    break;
                case "Shop":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("LABLE_68");
                    }
                    else
                    {
                        _homeScene.OnShowSkopWin();
                    }
                    break;
                // Dialy and Mail are hidden in both modes, so they never open a window.
                case "Dialy":
                    trans.gameObject.SetActive(false);
                    break;
                case "Mail":
                    trans.gameObject.SetActive(false);
                    break;
                case "Challenge":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("LABLE_67");
                    }
                    else
                    {
                        if (GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer) == false)
                        {
                            AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_BUY_ROLE"));
                            BuyRole(null);
                            return;
                        }
                        _homeScene.OnShowChallengeWin();
                    }
                    break;
                case "Rank":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("RANK_BTN");
                    }
                    else
                    {
                        _homeScene.ShowFightRank();
                    }
                    break;
                case "Avatar":
                    if (isOnClick == false)
                    {
                        labelText = LanguageManager.Instance.GetValueByKey("AVATAR_BTN");
                    }
                    else
                    {
                        _homeScene.OnShowAvatarWindow();
                    }
                    break;
                case "XinShou":
                    if (isOnClick == false)
                    {
                        // After the XinShou purchase this entry hides, and the cases below move
                        // TongGuan, ZhanDui and HuoDong2 to fixed local x values of -170, -285 and
                        // -400.
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            trans.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _homeScene.ShowXinShouWindow();
                    }
                    break;
                case "TongGuan":
                    if (isOnClick == false)
                    {
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            Vector3 pos = trans.localPosition;
                            pos.x = -170;
                            trans.localPosition = pos;
                        }
                    }
                    else
                    {
                        _homeScene.ShowLBWindow(1);
                    }
                    break;
                case "ZhanDui":
                    if (isOnClick == false)
                    {
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            Vector3 pos = trans.localPosition;
                            pos.x = -285;
                            trans.localPosition = pos;
                        }
                    }
                    else
                    {
                        _homeScene.ShowLBWindow(2);
                    }
                    break;
                case "ZhiZun":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        _homeScene.ShowZhiZunWindow();
                    }
                    break;
                case "ZuanShi":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        AnalysisManager.Instance.Event("showshop");
                        LiBaoBaseWin window = ShopManager.Instance.ShowLiBaoWin(4, "ZuanShiLiBao");
                        window.isFromHome = true;
                    }
                    break;
                // A HuoDong click claims the gift and returns early, so PlayPosition(true) is not
                // called for this entry.
                case "HuoDong":
                    if (isOnClick == false)
                    {
                    }
                    else
                    {
                        GiftManager.Instance.GetGift();
                        return;
                    }
                    break;
                case "HuoDong2":
                    if (isOnClick == false)
                    {
                        if (GamePrefsManager.Instance.isBuyXinShou)
                        {
                            Vector3 pos = trans.localPosition;
                            pos.x = -400;
                            trans.localPosition = pos;
                        }
                    }
                    else
                    {
                        _homeScene.ShowHuodongWindow();
                    }
                    break;
                case "KeFu":
                    // In setup, KeFu stays visible only when GameMain reports it should be shown.
                    if (isOnClick == false)
                    {
                        GameMain main = (GameMain) MainManager.Instance;
                        if (main.GetShowKeFu() == false)
                        {
                            trans.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _homeScene.ShowKeFu();
                    }
                    break;
            }

            // Setup only overwrites the child Label when a text was chosen, so Skill, Weapon, Map
            // and the other entries without a key keep their scene text.
            if (isOnClick)
            {
                _homeScene.PlayPosition(true);
            }
            else
            {
                var text = trans.FindChild("Label");
                if (text != null && !string.IsNullOrEmpty(labelText))
                {
                    text.GetComponent<UILabel>().text = labelText;
                }
            }
        }

        /// <summary>
        /// false hides only Prev and Next and leaves Buy, Equip and Upgrade as they are; true picks
        /// exactly one of the three.
        /// </summary>
        public void ShowRoleBuy(bool isShow)
        {
            btnPrev.SetActive(isShow);
            btnNext.SetActive(isShow);
            // Unbought career shows Buy; bought and equal to the player's current career shows
            // Upgrade; bought but different shows Equip.
            if (isShow)
            {
                if (GamePrefsManager.Instance.isBuyRole(_homeScene.CurCareer) == false)
                {
                    btnBuy.SetActive(true);
                    btnEquip.SetActive(false);
                    btnUpgrade.SetActive(false);
                }
                else
                {
                    btnBuy.SetActive(false);

                    if (_homeScene.CurCareer == RoleManager.Instance.roleBaseInfo.career)
                    {
                        btnEquip.SetActive(false);
                        btnUpgrade.SetActive(true);
                        btnUpgrade.GetComponent<NoticeItem>().isNotice =
                            NoticeManager.Instance.CheckPlayerLevelUpNotice();

                        int lv = RoleManager.Instance.roleBaseInfo.level;
                        // At level 100 or above the Label_ManJi child replaces the normal Label on
                        // the Upgrade button.
                        if (lv >= 100)
                        {
                            btnUpgrade.gameObject.transform.Find("Label").gameObject.SetActive(false);
                            btnUpgrade.gameObject.transform.Find("Label_ManJi").gameObject.SetActive(true);
                        }else
                        {
                            btnUpgrade.gameObject.transform.Find("Label").gameObject.SetActive(true);
                            btnUpgrade.gameObject.transform.Find("Label_ManJi").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        btnEquip.SetActive(true);
                        btnUpgrade.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// The raw command id is cast to ECMD; ids not listed below are ignored.
        /// </summary>
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            ECMD eCmd = (ECMD) cmd;
            switch (eCmd)
            {
                case ECMD.ECMD_30018:
                    //装备成功
                    AlertMessageTip(LanguageManager.Instance.GetValueByKey("CHANGE_ROLE_SUCCESS"));
                    // Passing Prev's current visibility refreshes the role buttons only while the
                    // role row is shown, and leaves it hidden otherwise.
                    ShowRoleBuy(btnPrev.activeInHierarchy);
                    AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139),
                        this.gameObject);
                    break;
                case ECMD.ECMD_EXP:
                case ECMD.ECMD_LEVEL_UP:
                    // Experience and level-up updates refresh the Upgrade notice only while that
                    // button is visible.
                    if (btnUpgrade.activeInHierarchy)
                    {
                        btnUpgrade.GetComponent<NoticeItem>().isNotice =
                            NoticeManager.Instance.CheckPlayerLevelUpNotice();
                    }
                    break;
            }
        }

        /// <summary>
        /// Unsubscribes before the base close, matching the subscription made in Initialize.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
    }
}
