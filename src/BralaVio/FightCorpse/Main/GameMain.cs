/*
 * Drives start-up and scene switching. OnInitialize sets global settings, builds the weapon
 * manager and runs the base initialization, then creates and loads the start scene. InitData loads
 * every configuration manager once, spread over frames with progress updates, and raises
 * OnDataInited when finished, or at once on any later call. Scene changes pick a scene object from
 * a type code and ask LoadSence to load it through SendMessage. The bottom group stores
 * gift-related settings in PlayerPrefs from string input, while most of the matching getters ask
 * GiftManager instead.
 */
using System;
using System.Collections;
using UnityEngine;
using BrateLix.Scene;
using System.Collections.Generic;
using BrateLix.Scene.VO;
using BrateLix.Scene.Monster;
using BrateLix.HUD;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene.Skill;
using BrateLix.Scene.Skill.Buff;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Global;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Fight;
using BrateLix.Scene.Map;
using BralaVio.FightCorpse.Audio;
using BrateLix.Scene.Task;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Scene.Weapon;
using BralaVio.FightCorpse.HUD.Windows;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Configs;
using BrateLix.Scene.Shop;
using SDK.Reference;
using BralaVio.FightCorpse.Scene.OpenFunction;
using SDK.Pay;
using LitJson;


namespace BralaVio.FightCorpse.Main
{
    public class GameMain : MainManager
    {

        public GameMain() { }

        /// <summary>
        /// Window names that IsSamllLB reports as small gift windows; matching is exact and
        /// case-sensitive.
        /// </summary>
        List<string> samllWinList = new List<string>();
        public override void OnInitialize()
        {
            samllWinList.Add("DropHaoHua");
            samllWinList.Add("XinShowLiBao");
            samllWinList.Add("DOverJinXi");
            samllWinList.Add("DropJinXi");
            samllWinList.Add("PlayerUpLevelLiBao");
            samllWinList.Add("DropJinXuan");
            samllWinList.Add("ZuanShiLiBao");
            samllWinList.Add("JinBiLiBao");
            samllWinList.Add("BuyDaoJuWin");
            samllWinList.Add("BuyRoleWindow");
            samllWinList.Add("DOverZJ");
            samllWinList.Add("BuyTryWeapon");
            samllWinList.Add("VipWindow");
            samllWinList.Add("WeaponUpLevelLiBao");

            // Frame rate, loading text, server address and weapon manager are all set before
            // base.OnInitialize runs; the start scene is created only afterwards.
            Application.targetFrameRate = 30;
            HUDManager.Instance.LOADING_TEXT_DEFUALT = "正在加载...";
            NetworkEngine.HTTP_CMD_URL = "http://game-server.example/";
            SceneManager.Instance.WeaponManager = new NWeaponManager();
            base.OnInitialize();

            CurentSence = new StartSence();
            SceneManager.Instance.CurrentSence = CurentSence;
            SceneManager.Instance.CurrentSence.OnSceneLoaded();
        }

        public override void InitData()
        {
            // _isInitData becomes true only at the end of DoInitData, so calls made after that get
            // OnDataInited straight away without reloading.
            if (!_isInitData)
            {
                StartCoroutine(DoInitData());
            }
            else
            {
                if (OnDataInited != null)
                    OnDataInited();
            }
        }

        /// <summary>
        /// Each manager loads in its own step with a one-frame yield between steps, so the loading
        /// bar can redraw. Progress is reported at 0, 10, 50 and 100. Managers run in the listed
        /// order, and OnDataInited is raised only after every one has finished.
        /// </summary>
        public IEnumerator DoInitData()
        {
            
            SceneManager.Instance.LoadingSenceProgres(LanguageManager.Instance.GetValueByKey("InitData"), 0);
            
            yield return 0;

            

            SceneManager.Instance.LoadingSenceProgres(LanguageManager.Instance.GetValueByKey("InitData"), 10);
            // Progress jumps from 10 to 50 around the goods list alone; the remaining managers
            // report nothing until 100.
            GoodsListManage.Instance.InitData();
            SceneManager.Instance.LoadingSenceProgres(LanguageManager.Instance.GetValueByKey("InitData"), 50);

      
            yield return 0;



            WordFilter.Instance.InitData();
            yield return 0;

            ActHitManager.Instance.InitData();
            yield return 0;

            DropManager.Instance.InitData();
            yield return 0;

            EquipManager.Instance.InitData();
            yield return 0;

            SociatyManager.Instance.InitData();
            yield return 0;

            BuffEffectManager.Instance.InitData();
            yield return 0;

            BetGoodsConfig.Instance.InitData();
            yield return 0;
            RoleBasicConfig.Instance.InitData();
            yield return 0;


            Coefficient.Instance.InitData();
            yield return 0;


            OpenFunctionManager.Instance.InitData();
            yield return 0;

            MapManager.Instance.InitData();
            yield return 0;

            SkillManager.Instance.InitData();
            yield return 0;


            NewStepManager.Instance.InitData();
            yield return 0;


            TaskManager.Instance.InitData();
            yield return 0;

            MonsterManager.Instance.InitData();
            yield return 0;


            yield return 0;


            //NPC
            NPCManager.Instance.InitData();
            yield return 0;


            SoundsManager.Instance.InitData();
            yield return 0;

            Type2SkillIdManager.Instance.InitData();
            yield return 0;

            DialyCheckManager.Instance.InitData();
            yield return 0;

            ShopManager.Instance.InitData();

            SceneManager.Instance.LoadingSenceProgres(LanguageManager.Instance.GetValueByKey("InitData"), 100);
            yield return 0;

            // Set before the callback, so a handler that calls InitData again is answered directly
            // instead of starting a second load.
            _isInitData = true;
            if (OnDataInited != null)
            {
                OnDataInited();
            }

            yield return 1;
        }

        public override void ShowCreateRoleScene()
        {
            SceneInfoVo senceInfoVo = null;
            // The create-role scene info is added under id 100002 only if that id is absent; an
            // existing entry stays in the dictionary, but the new info object still becomes the
            // current scene info.
            int baseId = 100002;
                senceInfoVo = new SceneInfoVo();
                senceInfoVo.id = baseId;
                senceInfoVo.resId = "createrole";
                if (!SceneManager.Instance.senceDic.ContainsKey(senceInfoVo.id))
                {
                    SceneManager.Instance.senceDic.Add(senceInfoVo.id, senceInfoVo);
                }
            CurentSence = new CreateRoleScene();

            SceneManager.Instance.CurSceneInfoVo = senceInfoVo;
            CurentSenceId = baseId;
            // SendMessage calls a method named LoadSence on this GameObject's components; with the
            // default options Unity logs an error if no receiver has it.
            SendMessage("LoadSence");
        }

        public override void OnEntedSence(int senceId, int type)
        {
            // Type codes: -1 start, 5 new-step, 0 home, 2 arena, 3 challenge; any other code, such
            // as 1 or 4, gets the generic NGameSence.
            switch (type)
            {
                case -1:
                    CurentSence = new StartSence();
                    break;
                case 5:
                    CurentSence = new NewStepScene();
                    break;
                case 0:
                    CurentSence = new HomeScene();
                    break;
                case 2:
                    CurentSence = new ArenaScene();
                    break;
                case 3:
                    CurentSence = new ChallengeScene();
                    break;
                default:
                    CurentSence = new NGameSence();
                    break;
            }
            CurentSenceId = senceId;
            SendMessage("LoadSence");
        }

        Transform exitGameWindow;
        public override void OnUpdate()
        {
            base.OnUpdate();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape either shows the exit window, when GiftManager.ShowExit allows it, or
                // hands the exit over to PayManager.OnExit. The window opens only while the cached
                // Transform is null. Unity's null check also treats a destroyed object as null, so
                // the window can be shown again after it has been destroyed.
                if (GiftManager.Instance.ShowExit())
                {
                    if (exitGameWindow == null)
                    {
                        exitGameWindow = SceneManager.Instance.CurrentSence.ShowWindow("ExitGameWindow").transform;
                    }
                    return;
                }
                PayManager.Instance.OnExit();
            }
        }

        private void ExitApplication()
        {
            Application.Quit();
        }

        public override void Logout()
        {
            // Logging out switches to the login resource and enters scene 0 with type -1, which
            // creates a StartSence.
            SceneManager.Instance.CurSceneInfoVo = new SceneInfoVo();
            SceneManager.Instance.CurSceneInfoVo.resId = "login";
            OnEntedSence(0, -1);
        }
        //------------------------------------------------------
        private const string C_SMALL_DELAY = "C_SMALL_DELAY";
        private const string C_SQ_HUODONG = "C_SQ_HUODONG";
        private const string XS_HUODONG = "XS_HUODONG";
        private const string FREE_LIBAO = "FREE_LIBAO";
        private const string SHOW_NOTICE = "SHOW_NOTICE";
        private const string SHOW_KEFU = "SHOW_KEFU";
        private const string LIBAO_BUY_LAB = "LIBAO_BUY_LAB";

        public bool IsSamllLB(string name)
        {
            return samllWinList.Contains(name);
        }

        public bool ShowSamllLB()
        {
            return GiftManager.Instance.ShowSamllLB();
        }

        public void SetSamllLBDelay(string time)
        {
            // Parsed with the invariant culture, so 1.5 reads the same under any device locale; a
            // non-numeric string throws FormatException before anything is saved.
            PlayerPrefs.SetFloat(C_SMALL_DELAY, float.Parse(time, System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }
        
        public float GetSamllLBDelay()
        {
            // Returns 0 when the delay has never been set.
            return PlayerPrefs.GetFloat(C_SMALL_DELAY);
        }

        public void SetShowSQHuoDong(string value)
        {
            // int.Parse throws on anything that is not an integer, leaving the stored value
            // unchanged; the same holds for every setter below.
            PlayerPrefs.SetInt(C_SQ_HUODONG, int.Parse(value));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Reads from GiftManager, not from the key written above; every other getter in this group
        /// works the same way except GetSamllLBDelay.
        /// </summary>
        public bool GetShowSQHuoDong()
        {
            return GiftManager.Instance.GetShowSQHuoDong();
        }

        public void SetShowXSHuoDong(string value)
        {
            PlayerPrefs.SetInt(XS_HUODONG, int.Parse(value));
            PlayerPrefs.Save();
        }

        public bool GetShowXSHuoDong()
        {
            return GiftManager.Instance.GetShowXSHuoDong(); ;
        }

        public void SetShowFreeLB(string value)
        {
            PlayerPrefs.SetInt(FREE_LIBAO, int.Parse(value));
            PlayerPrefs.Save();
        }

        public bool GetShowFreeLB()
        {
            return GiftManager.Instance.GetShowFreeLB(); ;
        }

        public void SetShowNotice(string value)
        {
            PlayerPrefs.SetInt(SHOW_NOTICE, int.Parse(value));
            PlayerPrefs.Save();
        }

        public bool GetShowNotice()
        {
            return GiftManager.Instance.GetShowNotice(); ;
        }

        public void SetShowKeFu(string value)
        {
            PlayerPrefs.SetInt(SHOW_KEFU, int.Parse(value));
            PlayerPrefs.Save();
        }

        public bool GetShowKeFu()
        {
            return GiftManager.Instance.GetShowKeFu(); ;
        }


        public void SetBuyText(string value)
        {
            PlayerPrefs.SetInt(LIBAO_BUY_LAB, int.Parse(value));
            PlayerPrefs.Save();
        }

        public bool GetBuyText()
        {
            return GiftManager.Instance.GetBuyText();
        }
        //------------------------------------------------------
    }
}
