/*
 * Keeps the current scene and its scene data in one shared instance and moves the game between
 * scenes. Entering a map sends command 12005 through NetManager and takes the drop lists and any
 * error from the reply. Only on success does it record the city and map and tell MainManager.
 * Entering home sets a "home" scene vo without any request. LoadSence is a coroutine: it shows the
 * loading window, loads the level named by the current vo, reports progress through
 * OnLoadingSenceDelegateEvent, then makes the given GameScene current and disposes the old one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Scene.Weapon;
using BralaVio.FightCorpse.VO.drop;

namespace BrateLix.Scene
{
    public class SceneManager
    {
        private static readonly SceneManager _instance = new SceneManager();

        public GameScene CurrentSence;
        public SceneInfoVo CurSceneInfoVo;
        public Dictionary<int, SceneInfoVo> senceDic = new Dictionary<int, SceneInfoVo>();
        public NWeaponManager WeaponManager;
        /// <summary>
        /// Gets loading text and a percent from 0 to 100 from LoadSence; LoadingSenceProgres does
        /// nothing while it is null.
        /// </summary>
        public LoadingSenceProgressDelegateEvent OnLoadingSenceDelegateEvent;
        /// <summary>
        /// This list and dropList are both replaced by the lists of the last 12005 reply.
        /// </summary>
        public List<TDropVO> overDropList = new List<TDropVO>();
        public int openId;
        public bool sceneLoadingRandBG;
        public bool isBack;
        public bool isDeath;
        public float price;
        public int reviveCost;
        public int CurMapId;
        public int CurCityId;
        public List<int> dropList = new List<int>();
        /// <summary>
        /// Sent as the model field of every 12005 request.
        /// </summary>
        public int CurFubenLevel;

        public static SceneManager Instance
        {
            get
            {
                return SceneManager._instance;
            }
        }

        public void LoadingSenceProgres(string txtMessage, int percent)
        {
            if (OnLoadingSenceDelegateEvent != null)
            {
                OnLoadingSenceDelegateEvent(txtMessage, percent);
            }
        }

        public void ShowLoading(bool isShow)
        {
            HUDManager.Instance.ShowLoading(isShow);
        }

        public void EnterHomeScence()
        {
            CurSceneInfoVo = new SceneInfoVo();
            // The id stays 0, so when LoadSence runs for scene id 0 and senceDic has no such
            // entry, it keeps this vo and loads the level "home".
            CurSceneInfoVo.resId = "home";
            MainManager.Instance.OnEntedSence(0, 0);
        }

        // 12005 takes the energy and makes the drops of the fight; then the map's scene loads.
        public void RequestEnterScence(int cityId, int mapId)
        {
            CCMD12005 cmd = new CCMD12005();
            cmd.cityId = cityId;
            cmd.mapId = mapId;
            cmd.model = CurFubenLevel;
            // Cleared first so that an error left by an earlier request does not stop this one.
            _enterError = null;
            // The handler is attached only around SendData, so only a reply handled before
            // SendData returns sets the fields read below; a reply that comes later finds no
            // handler.
            NetManager.Instance.OnReceiveServerData += OnEnterScence;
            NetManager.Instance.SendData(12005, cmd);
            NetManager.Instance.OnReceiveServerData -= OnEnterScence;
            if (_enterError != null)
            {
                return;
            }
            // City and map are recorded only when the reply carried no error.
            CurCityId = cityId;
            CurMapId = mapId;
            MainManager.Instance.OnEntedSence(mapId, MapManager.Instance.GeMapVOById(cityId, mapId).type);
        }

        private string _enterError;

        private void OnEnterScence(int cmd, BaseCommand data)
        {
            // Any other command that arrives while the handler is attached is ignored.
            if (cmd == 12005)
            {
                dropList = ((SCMD12005)data).drop;
                overDropList = ((SCMD12005)data).odrop;
                _enterError = ((SCMD12005)data).error;
            }
        }

        public IEnumerator LoadSence(GameScene scene)
        {
            string text = HUDManager.Instance.LOADING_TEXT_DEFUALT;
            BaseWindow loading = HUDManager.Instance.ShowWindow("SceneLoadingWindow").GetComponent<BaseWindow>();
            LoadingSenceProgres(text, 0);
            // Waits one frame after showing the window and reporting 0 percent, before the scene
            // id is read and the load starts.
            yield return null;
            int id = MainManager.Instance.CurentSenceId;
            // A known id takes its vo from senceDic. An unknown id keeps the current vo if it
            // already has that id; otherwise it gets a new vo whose resId is null.
            if (senceDic.ContainsKey(id))
            {
                CurSceneInfoVo = senceDic[id];
            }
            else if (CurSceneInfoVo == null || CurSceneInfoVo.id != id)
            {
                CurSceneInfoVo = new SceneInfoVo();
                CurSceneInfoVo.id = id;
            }
            // Loads the level named resId, or the id as text when resId is null: id 7 with no
            // resId loads level "7".
            AsyncOperation operation = Application.LoadLevelAsync(CurSceneInfoVo.resId ?? id.ToString());
            while (!operation.isDone)
            {
                // Progress maps onto 10 to 90 percent: an operation progress of 0.5 reports 10 +
                // 40 = 50.
                LoadingSenceProgres(text, 10 + (int)(operation.progress * 80));
                yield return null;
            }
            LoadingSenceProgres(text, 100);
            // CurrentSence points at the new scene before the old one has its listeners removed
            // and is disposed, and both happen only after the level has finished loading.
            GameScene oldScene = CurrentSence;
            CurrentSence = scene;
            if (oldScene != null)
            {
                oldScene.RemoveSceneEventListent();
                oldScene.Dispose();
            }
            scene.OnSceneLoaded();
            // The loading window opened at the start closes only after OnSceneLoaded returns.
            loading.Close();
        }
    }
}
