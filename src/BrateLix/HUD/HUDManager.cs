/*
 * A singleton that opens HUD windows. The first ShowWindow builds a persistent UIRoot with an
 * orthographic camera and a Windows container. Each call then instantiates a HUD prefab under that
 * container and initializes its BaseWindow if it has one. Modal windows are flagged and brought
 * forward, the loading window is held so that only one exists at a time, and alerts use the
 * AlertWindow prefab either as a tip or as an OK/cancel dialog.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Resources;

namespace BrateLix.HUD
{
    public class HUDManager
    {
        private static readonly HUDManager _instance = new HUDManager();

        /// <summary>
        /// Static and marked DontDestroyOnLoad, so one root serves every scene.
        /// </summary>
        public static Transform mRoot;
        public static Transform windowsPanel;
        public static Camera mHUDCamera;
        public string LOADING_TEXT_DEFUALT;
        private GameObject _loading;

        public static HUDManager Instance
        {
            get
            {
                return HUDManager._instance;
            }
        }

        private void CheckRoot()
        {
            // The root is built once; a destroyed root compares equal to null in Unity and would
            // be rebuilt.
            if (mRoot != null)
            {
                return;
            }
            GameObject root = new GameObject("UIRoot");
            Object.DontDestroyOnLoad(root);
            mRoot = root.transform;
            GameObject camera = new GameObject("Camera", typeof(Camera));
            camera.transform.parent = mRoot;
            mHUDCamera = camera.GetComponent<Camera>();
            // As NGUI's UI camera: orthographic over the screen's pixels (the root is not scaled),
            // its near plane far behind it, so that windows moved forward in depth stay seen.
            mHUDCamera.orthographic = true;
            // Half the screen height makes one world unit equal one pixel; a 1080-pixel screen
            // gives size 540.
            mHUDCamera.orthographicSize = Screen.height / 2f;
            mHUDCamera.nearClipPlane = -3600f;
            windowsPanel = new GameObject("Windows").transform;
            windowsPanel.parent = mRoot;
        }

        public GameObject ShowWindow(string name)
        {
            CheckRoot();
            GameObject go = ResourcesManager.Instance.InstantiateHUDObject(name);
            go.transform.parent = windowsPanel;
            BaseWindow window = go.GetComponent<BaseWindow>();
            if (window != null)
            {
                window.Initialize();
            }
            return go;
        }

        public GameObject ShowModelWindow(string name)
        {
            GameObject go = ShowWindow(name);
            // The prefab must carry a BaseWindow, because the flag is set without a null check.
            go.GetComponent<BaseWindow>().isModle = true;
            NGUITools.BringForward(go);
            return go;
        }

        public void ShowLoading(bool isShow)
        {
            // Repeated show calls keep the one existing window; a hide call with no window open
            // does nothing.
            if (isShow && _loading == null)
            {
                _loading = ShowModelWindow("LoadingWindow");
                // The message text is reset to LOADING_TEXT_DEFUALT each time the window opens.
                _loading.transform.Find("labMessage").GetComponent<UILabel>().text = LOADING_TEXT_DEFUALT;
            }
            else if (!isShow && _loading != null)
            {
                Object.Destroy(_loading);
                _loading = null;
            }
        }

        public void AlertMessageTip(string message)
        {
            // Tips open as ordinary windows with no callback, while confirms open as modal
            // windows.
            ShowWindow("AlertWindow").GetComponent<AlertWindow>().Show(message, AlertMessageType.TIP, null);
        }

        public void AlertConfirm(string message, DelegateEvent onOK)
        {
            ShowModelWindow("AlertWindow").GetComponent<AlertWindow>().Show(message, AlertMessageType.OKAndCancel, onOK);
        }
    }
}
