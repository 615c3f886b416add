/*
 * Runs the home hub scene. On load it creates the home camera, main HUD windows and one 3D
 * character per career, then starts a chain of pop-up windows that depends on what the player is
 * returning from. Taps on scene props are turned into window openings. Every tracked full-screen
 * window is stored in winTran and bound through HideBack, and a non-null winTran blocks further
 * prop taps until its close handler clears it. Finger listeners added in OnSceneLoaded are removed
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using BrateLix.Scene;
using BrateLix.Scene.Map;
using UnityEngine;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Configs;
using BrateLix.HUD;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.HUD.Windows;
using BrateLix.Scene.VO.map;
using UnityEngine.UI;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Scene.State;
using BralaVio.FightCorpse.Audio;
using SDK.Reference;
using SDK.UMeng;

namespace BralaVio.FightCorpse.Scene
{
    public class HomeScene : BrateLix.Scene.GameScene
    {
        /// <summary>
        /// Base tween time; press feedback uses half of it, so 0.2 gives a 0.1 second colour and
        /// scale tween.
        /// </summary>
        private float showTimeIntval = 0.2f;
        /// <summary>
        /// The window opened from this scene that is currently tracked; while it is non-null,
        /// finger down and up on props are ignored.
        /// </summary>
        private Transform winTran;
        private MainInfoWindow mainInfoWindow;

        /// <summary>
        /// Default home camera pose, used when the camera is created and by ResetCamera and
        /// GetChangeCamera.
        /// </summary>
        private Vector3 cameraPos = new Vector3(0, 0.3f, 3.028f);
        private Vector3 cameraRot = new Vector3(-4.846802f, 180f, 0);
        /// <summary>
        /// The prop under the finger between finger down and finger up, kept with its pre-press
        /// scale so the press tween can be undone.
        /// </summary>
        private GameObject clickObject;
        private int fingerId;
        private Vector3 clickObjectScale;
        private BaseWindow baseWindow;
        public Dictionary<string, HomeObjectTitle> titleList = new Dictionary<string, HomeObjectTitle>();
        /// <summary>
        /// One character object per career, keyed by career number; only the entry matching
        /// _curCareer is active.
        /// </summary>
        private Dictionary<int, GameObject> roleList = new Dictionary<int, GameObject>();
        /// <summary>
        /// Window id handed over by SceneManager for this load; OpenWindow acts only on 1, 2 and 3.
        /// </summary>
        private int _openId;
        private bool isLockObjectButton;
        private GameObject palyerGo;
        /// <summary>
        /// Career whose character is shown; ShowNextRole and ShowPrevRole step it within 1 to
        /// roleList.Count.
        /// </summary>
        private int _curCareer;
        public HomeInfoWnd _homeInfoWnd;
        private Transform cameraTrans;

        /// <summary>
        /// Null unless OnSceneLoaded created the camera itself, because it is assigned only in that
        /// branch.
        /// </summary>
        public Transform GetCamera
        {
            get { return cameraTrans; }
        }

        public int CurCareer
        {
            get { return _curCareer; }
        }
        public override void OnSceneLoaded()
        {
            // The id is copied and then reset to 0 on SceneManager, so a later load does not
            // reopen the same window.
            _openId = SceneManager.Instance.openId;
            SceneManager.Instance.openId = 0;
            _sceneType = 0;
            Global.Coefficient.Instance.MapResId = "h";
            // The home camera prefab is created only when the scene has no main camera; otherwise
            // cameraTrans stays null and the camera helpers below do nothing.
            if (Camera.main == null)
			{
                cameraTrans = BrateLix.Resources.ResourcesManager.Instance.InstantiateGameObject("Prefab/HomeCamera", cameraPos, cameraRot, Vector3.one).transform;
        	}
            // Both HUD windows are created before the rest of setup because SetNotice, ShowRole,
            // OpenWindow and PlayPosition all read mainInfoWindow or _homeInfoWnd.
            mainInfoWindow = ShowWindow("MainInfoWindow").GetComponent<MainInfoWindow>();
            
            _homeInfoWnd = ShowWindow("HomeInfoWnd").GetComponent<HomeInfoWnd>();
            base.OnSceneLoaded();

            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1007), mainInfoWindow.gameObject);
            Input.multiTouchEnabled = true;
            // These handlers are removed in Dispose; without that, a later scene would still
            // receive them.
            FingerGestures.OnFingerDown += OnFingerDown;
            FingerGestures.OnFingerUp += OnFingerUp;
            FingerGestures.OnFingerMoveBegin += OnFingerMoveBegin;
            RoleManager.Instance.ResetPlayerData();
            BrateLix.Scene.Map.MapManager.Instance.ResetMapData();
            
            SceneManager.Instance.sceneLoadingRandBG = true;
            SetFunctionOpen();
            LoadPref();
            // ShowPlayer must run before ShowOtherRole, which puts palyerGo into roleList under
            // the player's own career.
            ShowPlayer();
            ShowOtherRole();
            SetNotice();
            iTween.CameraFadeAdd();
            iTween.CameraFadeTo(0, 1);
            OpenWindow();
            GameMain gameMain = (GameMain)MainManager.Instance;
            // Three outcomes: with a notice, the rest of the pop-up chain waits for it to close;
            // without one, the chain starts now unless the drop window has already been shown.
            if (gameMain.GetShowNotice())
            {
                ShowWindow("NoticeWindow").GetComponent<NoticeWindow>().OnCloseEvent = ShowDOverJinXi;
            }
            else if (IsShowDOverJinXi)
            {
                return;
            }
            else
            {
                ShowOther();
            }
        }

        private void ShowOther()
        {
            // The new-player gift path runs only when this tutorial step passes the check;
            // otherwise the return flags below choose what opens first.
            var list = new[] { NEW_STEP.NEW_STEP_SCENE_END, };
            if (NewStepManager.Instance.CheckNewStep(list))
            {
                if (GiftManager.Instance.IsDropGiftA())
                {
                    DropBoxWindow win = ShowLBWindow(1);
                    // When the second gift also applies, the second box window opens after the
                    // first one closes.
                    if (GiftManager.Instance.IsDropGiftD())
                    {
                        win.OnCloseEvent += ShowLBWindowTwice;
                    }
                }
            } else if (BrateLix.Scene.Arena.ArenaManager.Instance.isBack)
            {
                // The flag is cleared before the window opens, so the arena window is shown once
                // per return.
                BrateLix.Scene.Arena.ArenaManager.Instance.isBack = false;
                OnShowArenaWin();
                // This handler is added after OnShowArenaWin has run HideBack, which sets the
                // close event by plain assignment on the window's WindowType target, so the gift
                // chain runs when the arena window closes.
                winTran.GetComponent<BaseWindow>().OnCloseEvent += OnShowLiBao;
            }
            else if (BrateLix.Scene.Challenge.ChallengeManager.Instance.isBack)
            {
                BrateLix.Scene.Challenge.ChallengeManager.Instance.isBack = false;
                OnShowChallengeWin();
                winTran.GetComponent<BaseWindow>().OnCloseEvent += OnShowLiBao;
                PlayPosition(true);
            }
            else if (BrateLix.Scene.SceneManager.Instance.isBack && !BrateLix.Scene.SceneManager.Instance.isDeath)
            {
                OnShowWorldMap();
                winTran.GetComponent<BaseWindow>().OnCloseEvent += OnShowLiBao;
                PlayPosition(true);
            }
            else
            {
                // With no special return, the gift, VIP and daily-check chain starts right away.
                OnShowLiBao();
            }
        }

        private void ShowLBWindowTwice()
        {
            ShowLBWindow(2);
        }

        /// <summary>
        /// Set when the drop window is shown from ShowDOverJinXi; OnSceneLoaded then skips
        /// ShowOther.
        /// </summary>
        private bool IsShowDOverJinXi;
        /// <summary>
        /// Runs when the notice window closes: it shows the drop window if there are queued drops
        /// and gift A applies, otherwise it goes on to ShowOther.
        /// </summary>
        private void ShowDOverJinXi()
        {
            if (GiftManager.Instance.IsDropGiftA() && NewStepManager.Instance.overDropList.Count > 0)
            {
                // The queued drop list is handed to SceneManager before the window is shown.
                BrateLix.Scene.SceneManager.Instance.overDropList = NewStepManager.Instance.overDropList;
                ShowWindow("DOverJinXi");
                IsShowDOverJinXi = true;
            }
            else
            {
                ShowOther();
            }
        }

        public void ShowKeFu()
        {
            var win = ShowWindow("NoticeWindow").GetComponent<NoticeWindow>();
            // Reuses the notice window with type 1 instead of a separate window.
            win.type = 1;
        }

        private void ShowOtherRole()
        {
            // The player's own character goes in first; every configured role with a different job
            // gets its own character, and Dictionary.Add throws if two roles share a job.
            roleList.Add(RoleManager.Instance.roleBaseInfo.career, palyerGo);
            foreach (RoleVO roleVo in RoleBasicConfig.Instance.AllRoles)
            {
                if (roleVo.job != RoleManager.Instance.roleBaseInfo.career)
                {
                    roleList.Add(roleVo.job, CreeateOtherRole(roleVo.job));
                }
            }
            _curCareer = RoleManager.Instance.roleBaseInfo.career;

            // On first login the player's own career is shown and the flag is saved; on later
            // logins an unbought role may be shown instead.
            if (GamePrefsManager.Instance.isFirstLogin)
            {
                GamePrefsManager.Instance.SaveFirstLogin();
            }
            else
            {
                if (!GamePrefsManager.Instance.isBuyRole(2))
                {
                    // Random.Range with ints excludes 100, so 51 to 99 pass: a 49 in 100 chance of
                    // showing career 2. Career 3 is tried only once career 2 has been bought.
                    if (UnityEngine.Random.Range(0,100)>50)
                    {
                        _curCareer = 2;
                    }
                }
                else if (!GamePrefsManager.Instance.isBuyRole(3))
                {
                    if (UnityEngine.Random.Range(0, 100) > 50)
                    {
                        _curCareer = 3;
                    }
                }
            }
            ShowRole();
        }

        public void ShowNextRole()
        {
            // Treats careers as keys 1 through Count: with 3 roles, stepping from 3 stays at 3 and
            // the role is just shown again.
            if (_curCareer < roleList.Keys.Count)
            {
                _curCareer ++;
            }
            ShowRole();
            // The voice clip id is 1190 plus the career, so career 2 plays 1191.
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1190 + _curCareer), roleList[_curCareer]);
        }
        public void ShowPrevRole()
        {
            if (_curCareer > 1)
            {
                _curCareer--;
            }
            ShowRole();
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1190 + _curCareer), roleList[_curCareer]);
        }
        /// <summary>
        /// Activates only the character for _curCareer, sets its animator's moveType to 10, hides
        /// the others, then refreshes the buy or equip UI.
        /// </summary>
        public void ShowRole()
        {
            foreach (var career in roleList.Keys)
            {
                if (career == _curCareer)
                {
                    roleList[career].SetActive(true);
                    Animator animator = roleList[career].GetComponent<Animator>();
                    if (animator != null)
                    {
                        animator.SetInteger("moveType", 10);
                    }
                }
                else
                {
                    roleList[career].SetActive(false);
                }
            }
            _homeInfoWnd.ShowRoleBuy(true);
        }

        public void BuyRoleSuccess()
        {
            _homeInfoWnd.EquipRole(null);
            _homeInfoWnd.ShowRoleBuy(true);
        }

        /// <summary>
        /// Builds a non-player career in the player's current cloth and gun, sized and set up the
        /// same way as the player in ShowPlayer.
        /// </summary>
        private GameObject CreeateOtherRole(int career)
        {
            RoleVO roleVO = RoleBasicConfig.Instance.GetBasicRoleById(career);
            // The config object's body and weapon ids are overwritten and reloaded before
            // CreateRole reads them.
            roleVO.bodyUp.basicId = RoleManager.Instance.roleBaseInfo.Cloth;
            roleVO.bodyUp.loadBasic();
            roleVO.weapon.basicId = RoleManager.Instance.roleBaseInfo.gunBodyId;
            roleVO.weapon.gunBodyId = RoleManager.Instance.roleBaseInfo.gunBodyId;
            roleVO.weapon.loadBasic();
            GameObject role = RoleUtils.CreateRole(roleVO, null);
            role.transform.localPosition = Vector3.zero;
            role.transform.localRotation = Quaternion.Euler(Vector3.zero);
            role.transform.localScale = Vector3.one * 1.3f;
            CapsuleCollider capsuleCollider = role.GetComponent<CapsuleCollider>();
            // A collider is added only when the prefab has none, since the home scene needs one on
            // each character; 1.5 radius and height with a 0.5 centre offset.
            if (capsuleCollider == null)
            {
                capsuleCollider = role.AddComponent<CapsuleCollider>();
                capsuleCollider.radius = 1.5f;
                capsuleCollider.center = new Vector3(0, 0.5f, 0);
                capsuleCollider.height = 1.5f;
            }
            role.AddComponent<PlayerDrag>();
            Animator animator = role.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetInteger("moveType", 10);
            }
            // The component gets its career number here, so each character knows which career it
            // stands for.
            role.AddComponent<PlayerFaceState>().career = career;
            return role;
        }

        private void LoadPref()
        {

        }

        /// <summary>
        /// Builds the player's own character from the player's career, cloth and gun; the result is
        /// stored in palyerGo for ShowOtherRole.
        /// </summary>
        private void ShowPlayer()
        {
            RoleVO roleVO = RoleBasicConfig.Instance.GetBasicRoleById(RoleManager.Instance.roleBaseInfo.career);
            roleVO.bodyUp.basicId = RoleManager.Instance.roleBaseInfo.Cloth;
            roleVO.bodyUp.loadBasic();
            roleVO.weapon.basicId = RoleManager.Instance.roleBaseInfo.gunBodyId;
            roleVO.weapon.gunBodyId = RoleManager.Instance.roleBaseInfo.gunBodyId;
            roleVO.weapon.loadBasic();
            palyerGo = RoleUtils.CreateRole(roleVO, null);
            
            palyerGo.transform.localPosition = Vector3.zero;
            palyerGo.transform.localRotation = Quaternion.Euler(Vector3.zero);
            palyerGo.transform.localScale = Vector3.one * 1.3f;
            CapsuleCollider capsuleCollider = palyerGo.GetComponent<CapsuleCollider>();
            if (capsuleCollider == null)
            {
                capsuleCollider = palyerGo.AddComponent<CapsuleCollider>();
                capsuleCollider.radius = 1.5f;
                capsuleCollider.center = new Vector3(0, 0.5f, 0);
                capsuleCollider.height = 1.5f;
            }
            palyerGo.AddComponent<PlayerDrag>();
            Animator animator = palyerGo.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetInteger("moveType", 10);
            }
            palyerGo.AddComponent<PlayerFaceState>().career = RoleManager.Instance.roleBaseInfo.career;
        }

        /// <summary>
        /// Rebuilds every career's character with the given gun, passing the existing object to
        /// CreateRole and resetting its transform and animator.
        /// </summary>
        public void ChangePlayerWeapon(int gunBodyId)
        {
            foreach (var career in roleList.Keys)
            {
                RoleVO roleVO = RoleBasicConfig.Instance.GetBasicRoleById(career);
                roleVO.weapon.basicId = gunBodyId;
                roleVO.weapon.gunBodyId = gunBodyId;
                roleVO.weapon.loadBasic();
                var role =  roleList[career];
                // The character is enabled while it is rebuilt and then returned to its earlier
                // active state, so hidden careers stay hidden.
                bool isActive = role.activeInHierarchy;
                role.SetActive(true);
                role = RoleUtils.CreateRole(roleVO, role);
                role.transform.localPosition = Vector3.zero;
                role.transform.localRotation = Quaternion.Euler(Vector3.zero);
                role.transform.localScale = Vector3.one * 1.3f;
                Animator animator = role.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetInteger("moveType", 10);
                }
                role.SetActive(isActive);
            }
            
        }

        public void SetFunctionOpen()
        {
            Scene.OpenFunction.OpenFunctionManager.Instance.CheckNewFunctionOpen();
        }

        private void ShowTitle()
        {

        }

        private void SetScenceObjectTitle(GameObject parent, string objName, string title)
        {
            
        }

        /// <summary>
        /// The event is null-checked before the call, so with no listener on the home window
        /// nothing happens.
        /// </summary>
        public void SetNotice()
        {
            if (_homeInfoWnd.CheckNoticeEvent != null)
            {
                _homeInfoWnd.CheckNoticeEvent();
            }

        }

        public void MainInfoSetValue(int index, string value)
        {
            mainInfoWindow.SetValue(index, value);
        }

        public override void LockHomeObjectButton(bool isLock)
        {
            isLockObjectButton = isLock;
        }

        /// <summary>
        /// Records a press on a scene prop; the action runs only on finger up.
        /// </summary>
        private void OnFingerDown(int fingerIndex, Vector2 fingerPos)
        {
            // Taps are ignored while a tracked window is open or the buttons are locked.
            if (winTran != null || isLockObjectButton)
            {
                return;
            }
            Vector3 screenPos = fingerPos;
            if (screenPos != Vector3.zero)
            {
                // If the touch hits the GUI layer through any camera other than the main one, it
                // belongs to the UI and no prop is pressed.
                foreach (Camera camera in Camera.allCameras)
                {
                    if (camera.transform != Camera.main.transform)
                    {
                        Ray uiRay = camera.ScreenPointToRay(screenPos);
                        RaycastHit hitInfo;
                        LayerMask uiLayer = 1 << LayerMask.NameToLayer(Layers.GUI);
                        if (Physics.Raycast(uiRay, out hitInfo, float.PositiveInfinity, uiLayer.value))
                        {
                            return;
                        }
                    }
                }

                Ray ray = Camera.main.ScreenPointToRay(screenPos);
                RaycastHit hit;
                // Only colliders on the map block layer count as clickable props.
                LayerMask layerMask = 1 << LayerMask.NameToLayer(Layers.MAP_BLOCK);
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask.value))
                {
                    clickObject = hit.transform.gameObject;
                    fingerId = fingerIndex;
                    // Press feedback: the prop turns red and grows to 1.1 times its stored scale
                    // over half of showTimeIntval.
                    TweenColor.Begin(clickObject, showTimeIntval*0.5f, Color.red);
                    clickObjectScale = clickObject.transform.localScale;
                    AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1113), clickObject);
                    TweenScale.Begin(clickObject, showTimeIntval*0.5f, clickObjectScale*1.1f);
                }
            }
        }

        private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
        {
            if (winTran != null || isLockObjectButton)
            {
                return;
            }
            // Only the finger that started the press can finish it; the tweens reset at once, the
            // click is handled, and the press is cleared.
            if (fingerId == fingerIndex && clickObject != null)
            {
                if (winTran != null)
                {
                    return;
                }
                TweenColor.Begin(clickObject, 0, Color.white);
                TweenScale.Begin(clickObject, 0, clickObjectScale);
                OnClickObject(clickObject);
                clickObject = null;
            }
            
        }
        
        /// <summary>
        /// Any finger starting to move cancels the current press without checking which finger it
        /// was, so a drag never opens a window.
        /// </summary>
        private void OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
        {
            if (clickObject != null)
            {
                TweenColor.Begin(clickObject, showTimeIntval * 0.5f, Color.white);
                TweenScale.Begin(clickObject, showTimeIntval * 0.5f, clickObjectScale);
                clickObject = null;
            }
        }

        public override void RemoveSceneEventListent()
        {
            base.RemoveSceneEventListent();
        }

        /// <summary>
        /// Routes a prop by object name to its window; names not listed do nothing, and two names
        /// lead to the polish window.
        /// </summary>
        public void OnClickObject(GameObject obj)
        {
            baseWindow = null;
            switch (obj.name)
            {
                case "ditu01":
                    OnShowWorldMap();
                    break;
                case "shadai01":
                    AlertMessageTip(LanguageManager.Instance.GetValueByKey("WAITTING_FUNCTION"));
                    break;
                case "shubao01":
                    OnShowBagBgWindow();
                    break;
                case "zuozi02":
                    OnShowBetWindow();
                    break;
                case "zuozi01":
                case "gongzuotai01":
                    OnShowEquipPolishWindow();
                    break;
                case "jiazi01":
                    OnShowMaterialWindow();
                    break;
                case "wangge01":
                    OnShowWeaponWindow();
                    break;
                case "qiangba":
                    OnShowSkillWindow();
                    break;
                case "beizi01":
                    OnShowFriendWindow();
                    break;
                case "daojuxiangzi":
                    OnShowStrenWindow();
                    break;
                case "yifugui01":
                    OnShowTuJianWin();
                    break;
            }
        }
        /// <summary>
        /// Passes the handed-over id on for delayed opening only when it is 1, 2 or 3; other
        /// values, including the cleared 0, do nothing.
        /// </summary>
        private void OpenWindow()
        {
            switch (_openId)
            {
                case 1:
                case 2:
                case 3:
                    _homeInfoWnd.setDelayOpenWin(_openId);
                    break;
            }
        }
        /// <summary>
        /// Lets other code register a window as the tracked full-screen window, with the same
        /// binding as the scene's own openers.
        /// </summary>
        public void SetFullScreenWindow(Transform win)
        {
            winTran = win;
            HideBack();
        }

        private void HideBack()
        {
            HideBack(true);
        }

        /// <summary>
        /// Binds the tracked window: its close event goes to OnWinCloseEvent by plain assignment,
        /// and with isFullScreen set mainInfoWindow also gets the window; the overload without a
        /// flag passes true.
        /// </summary>
        private void HideBack(bool isFullScreen)
        {
            if (winTran != null)
            {
                baseWindow = winTran.GetComponent<WindowType>().windowType;
                baseWindow.OnCloseEvent = OnWinCloseEvent;
                baseWindow.OnShowEvent = OnWinShowEvent;
                if (isFullScreen)
                {
                    mainInfoWindow.SetWindowInfo(baseWindow);
                }
            }
        }

        void OnWinShowEvent()
        {

        }

        /// <summary>
        /// Refreshes notices, removes the window through DelWinWin and clears winTran, so prop taps
        /// work again.
        /// </summary>
        void OnWinCloseEvent()
        {
            SetNotice();
            if (winTran != null)
            {
                DelWinWin(winTran.gameObject);
            }
            winTran = null;
        }

        public void OnFunctionOpenEffectEnd()
        {
            SetFunctionOpen();
        }

        /// <summary>
        /// When showing, the window is brought forward before it is enabled so it draws above
        /// others.
        /// </summary>
        public void ShowMainInfoWindow(bool isShow)
        {
            if (isShow)
            {
                NGUITools.BringForward(mainInfoWindow.gameObject);
            }
            mainInfoWindow.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Returns false and shows a tip when the function is locked; the "#" in the text becomes
        /// the unlock level, so level 5 gives "5".
        /// </summary>
        private bool CheckCanOpen(int id)
        {
            var f = Scene.OpenFunction.OpenFunctionManager.Instance.GetFuncitonLockVO(id);
            if (!f.isOpen)
            {
                var value = LanguageManager.Instance.GetValueByKey("OPEN_LEVEL");
                value = value.Replace("#", f.level.ToString());
                AlertMessageTip(value);
                return false;
            }
            return true;
        }

        public void OnShowWorldMap()
        {
            if (CheckCanOpen(FUNCTIONID.WORLD_MAP))
            {
                // While the open-game flag is set, an intro window opens through HUDManager
                // instead; it is not put in winTran, so prop taps stay active.
                if (GamePrefsManager.Instance.isOpenGame)
                {
                    HUDManager.Instance.ShowWindow("OpenGameWindow");
                }
                else
                {
                    // Opening the map while it is already the tracked window does nothing, so no
                    // second copy is made.
                    if (winTran != null && winTran.name == "WorldMap")
                    {
                        return;
                    }
                    winTran = ShowWindow("WorldMap").transform;
                    HideBack(false);
                }
            }
        }

        public void OnShowStrenWindow()
        {
            if (CheckCanOpen(FUNCTIONID.BAG))
            { 
            // The shown character switches back to the player's own career before the bag opens.
            _curCareer = RoleManager.Instance.roleBaseInfo.career;
            ShowRole();
            winTran = ShowWindow("BagBgWindow").transform;
            winTran.GetComponent<EnhancelScrollView>().OnPlayTweenPosition(true);
            HideBack(false);
            }
        }

        public void OnShowBagBgWindow()
        {
            OnShowBagBgWindow(0);
        }
        /// <summary>
        /// The type argument is not used; every call ends in OnShowStrenWindow.
        /// </summary>
        public void OnShowBagBgWindow(int type)
        {
            OnShowStrenWindow();
        }

        public void OnShowAvatarWindow()
        {
            winTran = ShowWindow("ChangeAvatarWindow").transform;
            HideBack(false);
        }

        public void OnShowBetWindow()
        {
            if (CheckCanOpen(FUNCTIONID.BET_MARKET))
            {
                winTran = ShowWindow("BetWindow").transform;
                HideBack();
            }
        }

        public void OnShowEquipPolishWindow()
        {
            if (CheckCanOpen(FUNCTIONID.EQUIP_POLISH))
            {
                winTran = ShowWindow("EquipPolishWindow").transform;
                HideBack();
            }
        }

        public void OnShowMaterialWindow()
        {
            if (CheckCanOpen(FUNCTIONID.MATERIAL))
            {
                winTran = ShowWindow("MaterialWindow").transform;
                HideBack();
            }
        }

        public void OnShowWeaponWindow()
        {
            if (CheckCanOpen(FUNCTIONID.WEAPON_PART))
            {
                winTran = ShowWindow("WeaponWindow").transform;
                HideBack();
            }
        }

        public void OnShowSkillWindow()
        {
            if (CheckCanOpen(FUNCTIONID.SKILL))
            {
                winTran = ShowWindow("SkillWindow").transform;
                HideBack(false);
            }
        }

        public void OnShowFriendWindow()
        {
            if (CheckCanOpen(FUNCTIONID.FRIEND))
            {
                winTran = ShowWindow("FriendWindow").transform;
                HideBack(false);
            }
        }

        /// <summary>
        /// Logs the shop event, opens gift window 1 through ShopManager, marks it as opened from
        /// home and tracks it.
        /// </summary>
        public void ShowXinShouWindow()
        {
            AnalysisManager.Instance.Event("showshop");
            var win = BrateLix.Scene.Shop.ShopManager.Instance.ShowLiBaoWin(1, "XinShowLiBao");
            win.isFromHome = true;
            winTran = win.transform;
            HideBack(false);
        }

        public void ShowZhiZunWindow()
        {
            AnalysisManager.Instance.Event("showshop");
            // Uses the same gift id that OnShowLiBao checks with GetLiBao; the window is opened
            // through the current scene from SceneManager.
            var id = 10014;
            var item = DropUtils.GetDropVO(id, 30);
            winTran = BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("DOverZJ").transform;
            DOverZJ win = winTran.GetComponent<DOverZJ>();
            win.DropItem = item;
            HideBack(false);
        }

        public void ShowHuodongWindow()
        {
            winTran = ShowWindow("SQHuoDongWindow").transform;
            HideBack(false);
        }

        /// <summary>
        /// Type 1 opens DropJinXi with drop 10002 and any other type opens DropHaoHua with drop
        /// 10003; returns null if no window was made.
        /// </summary>
        public DropBoxWindow ShowLBWindow(int type)
        {
            AnalysisManager.Instance.Event("showshop");
            var id = 0;
            if (type == 1)
            {
                winTran = ShowWindow("DropJinXi").transform;
                id = 10002;
            }
            else
            {
                winTran = ShowWindow("DropHaoHua").transform;
                id = 10003;
            }
           
            if (winTran != null)
            {
                var item = DropUtils.GetDropVO(id);
                DropBoxWindow win = winTran.GetComponent<DropBoxWindow>();
                // The child item ids go to LocalManager, and the key it returns is stored as the
                // drop's serverKey before the window shows the drop.
                var chid = new List<int>();
                foreach (var vo in item.items)
                {
                    chid.Add(vo.id);
                }
                item.serverKey = BrateLix.Local.LocalManager.Instance.MakeLocalDrop(id, chid).ToString();
                win.isFromHome = true;
                win.Show(item);
                HideBack(false);
                return win;
            }
            return null;
        }

        public void ShowFightRank()
        {
            winTran = ShowWindow("FightRankWindow").transform;
            HideBack(false);
        }

        public void OnShowChatWin()
        {
            winTran = ShowWindow("ChatWindow").transform;
            HideBack();
        }

        public void OnShowSkopWin()
        {
            OnShowSkopWin(1);
        }

        /// <summary>
        /// Returns early if a shop window in _winDic is active, so only one shop is open;
        /// startIndex defaults to 1.
        /// </summary>
        public void OnShowSkopWin(int startIndex)
        {
            foreach (var key in _winDic.Keys)
            {
                var go = _winDic[key];
                if (go != null && go.transform != null && go.activeInHierarchy && key == "ShopWindow")
                {
                    return;
                }
            }
            winTran = ShowWindow("ShopWindow").transform;
			winTran.GetComponent<ShopWindow>().startIndex = startIndex;
            HideBack(false);
        }

        public void OnShowChongZhiWin()
        {
            winTran = ShowWindow("CashShopWindow").transform;
            HideBack(false);
        }

        public void OnShowArenaWin()
        {
            winTran = ShowWindow("ArenaWindow").transform;
            HideBack(false);
        }

        public void OnShowChallengeWin()
        {
            winTran = ShowWindow("ChallengeWindow").transform;
            HideBack(false);
        }

        public void OnShowMailWin()
        {
            winTran = ShowWindow("MailWindow").transform;
            HideBack(false);
        }
        public void OnShowDialyCheckWin()
        {
            winTran = ShowWindow("DialyCheckWindow").transform;
            HideBack(false);
        }

        public void OnShowFriendWin()
        {
            winTran = ShowWindow("FriendWindow").transform;
            HideBack(false);
        }

        public void OnShowTaskWin()
        {
            winTran = ShowWindow("TaskWindow").transform;
            HideBack(false);
        }
        public void OnShowTuJianWin()
        {
            winTran = ShowWindow("TuJianWindow").transform;
            HideBack();
        }


        /// <summary>
        /// The VIP window is shown without going into winTran, so it does not block prop taps.
        /// </summary>
        public void OnShowVIPWin()
        {
            ShowWindow("VipWindow");
            AnalysisManager.Instance.Event("showshop");
        }

        /// <summary>
        /// Opens the daily check window only when DialyCheckManager says it is due.
        /// </summary>
        public void OnShowVIPDailyCheckWin()
        {
            if (DialyCheckManager.Instance.CheckShowDialyCheckWin())
            {
                OnShowDialyCheckWin();
                PlayPosition(true);
            }
        }

        /// <summary>
        /// Runs after the gift window closes: first the VIP offer for non-VIP players, with the
        /// daily check after it closes; for VIP players, the daily check if due.
        /// </summary>
        public void OnCheckShowVIPWin()
        {
            bool isShou = false;
            // With two or fewer opened maps gift A decides; after that the general gift check
            // does.
            if (GetMaxOpenLevel() <= 2)
            {
                if (GiftManager.Instance.IsDropGiftA())
                {
                    isShou = true;
                }
            }
            else
            {
                if (GiftManager.Instance.IsDropGift())
                {
                    isShou = true;
                }
            }

            if (isShou)
            {
                if (!RoleManager.Instance.roleBaseInfo.isVip)
                {
                    PlayPosition(true);
                    ShowWindow("VipWindow").GetComponent<BaseWindow>().OnCloseEvent += OnShowVIPDailyCheckWin;
                }
                else if (DialyCheckManager.Instance.CheckShowDialyCheckWin())
                {
                    PlayPosition(true);
                    OnShowDialyCheckWin();
                }
            }
        }

        public void OnShowLiBao()
        {
            OnShowLiBao(true, true);
        }

        /// <summary>
        /// Pop-up chain: the gift window if gift 10014 is not yet taken, otherwise the VIP offer
        /// for non-VIP players when allowed, otherwise the daily check when allowed and due.
        /// </summary>
        public override void OnShowLiBao(bool isShowVip, bool isShowDialyCheck)
        {
            bool isShou = false;
            if (GetMaxOpenLevel() <= 2)
            {
                if (GiftManager.Instance.IsDropGiftA())
                {
                    isShou = true;
                }
            }
            else
            {
                if (GiftManager.Instance.IsDropGift())
                {
                    isShou = true;
                }
            }

            if (isShou)
            {
                if (!BrateLix.Local.LocalManager.Instance.GetLiBao(10014))
                {
                    // When the gift window closes, OnCheckShowVIPWin continues the chain.
                    ShowWindow("DOverZJ").GetComponent<BaseWindow>().OnCloseEvent += OnCheckShowVIPWin;
                    PlayPosition(true);
                }
                else if (isShowVip && !RoleManager.Instance.roleBaseInfo.isVip)
                {
                    if (isShowDialyCheck)
                    {
                        ShowWindow("VipWindow").GetComponent<BaseWindow>().OnCloseEvent += OnShowVIPDailyCheckWin;
                        PlayPosition(true);
                    }
                    else
                    {
                        ShowWindow("VipWindow");
                        PlayPosition(true);
                    }
                }
                else if (isShowDialyCheck && DialyCheckManager.Instance.CheckShowDialyCheckWin())
                {
                    OnShowDialyCheckWin();
                    PlayPosition(true);
                }
            }
        }

        /// <summary>
        /// Counts opened maps in all cities with id above 0, so it is a count, not a level: two
        /// cities with 2 and 1 open maps give 3.
        /// </summary>
        public int GetMaxOpenLevel()
        {
            int max = 0;
            foreach (CityVO cityVO in BrateLix.Scene.Map.MapManager.Instance.CityDic.Values)
            {
                if (cityVO.id > 0)
                {
                    foreach (MapVO map in cityVO.maps)
                    {
                        if (map.isOpened)
                        {
                            max++;
                        }
                    }
                }
            }
            return max;

        }
        public GameObject MoveTo(string name)
        {
            // Looks up a scene object by name; GameObject.Find returns null when no active object
            // has that name.
            return GameObject.Find(name);
        }

        /// <summary>
        /// Finger listeners are removed before the base dispose, and any title objects still alive
        /// are destroyed.
        /// </summary>
        public override void Dispose()
        {
            FingerGestures.OnFingerDown -= OnFingerDown;
            FingerGestures.OnFingerUp -= OnFingerUp;
            FingerGestures.OnFingerMoveBegin -= OnFingerMoveBegin;
            foreach (var title in titleList.Values)
            {
                if (title != null && title.transform != null)
                {
                    UnityEngine.Object.Destroy(title.gameObject);
                }
            }
            base.Dispose();
        }

        public override void OnPlayerLevelUp(int oldLevel, int newLevel)
        {
            PlayerLevelUpWin win = ShowWindow("PlayerLevelUpWin").GetComponent<PlayerLevelUpWin>();
            win.ShowData(oldLevel, newLevel, string.Empty);
        }


        public override void CheckBuyCash()
        {
            BrateLix.Scene.Shop.ShopManager.Instance.ShowLiBaoWin(4, "ZuanShiLiBao");
        }

        public override void CheckBuyGold()
        {
            BrateLix.Scene.Shop.ShopManager.Instance.ShowLiBaoWin(3, "JinBiLiBao");
        }


        public override void OnMainRoleInfoUpdate()
        {
            CheckEquipUpGrade();
        }
        /// <summary>
        /// Sets the notice flag of the strength and skill titles from NoticeManager; a title not in
        /// titleList is skipped.
        /// </summary>
        private void CheckEquipUpGrade()
        {
            if (titleList.ContainsKey("HOME_TILE_STREN"))
            {
                HomeObjectTitle title = titleList["HOME_TILE_STREN"];
                title.isNotice = NoticeManager.Instance.CheckEquipUpGrade();
            }
            if (titleList.ContainsKey("HOME_TILE_SKILL"))
            {
                HomeObjectTitle title = titleList["HOME_TILE_SKILL"];
                title.isNotice = NoticeManager.Instance.CheckSkillUpGrade();
            }
        }
        /// <summary>
        /// Forwards the same flag to both HUD windows' position animations, which the pop-up chain
        /// turns on before its windows.
        /// </summary>
        public void PlayPosition(bool isPlay)
        {
            mainInfoWindow.HaltPosition(isPlay);
            _homeInfoWnd.PlayPosAnimEnvet(isPlay);
        }

        public void ResetCamera()
        {
            if (cameraTrans != null)
            {
                cameraTrans.localPosition = cameraPos;
                cameraTrans.localRotation = Quaternion.Euler(cameraRot);
            }
        }

        /// <summary>
        /// Gives the tween ends between the default pose and the close-up position: isClose true
        /// runs from close-up back to default, false runs the other way.
        /// </summary>
        public void GetChangeCamera(out Vector3 from, out Vector3 to, bool isClose)
        {
            Vector3 changePos = new Vector3(-0.21f, 0.4f, 2.6f);
            from = isClose ? changePos : cameraPos;
            to = isClose ? cameraPos : changePos;
        }

        public void ChangeCamera()
        {
            if (cameraTrans != null)
            {
                // Moves only the position to the close-up point used by GetChangeCamera; rotation
                // keeps its current value.
                cameraTrans.localPosition = new Vector3(-0.21f, 0.4f, 2.6f);
            }
        }
    }
}
