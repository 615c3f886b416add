/*
 * Base behaviour for HUD windows. On awake it hooks the close button to OnClose, and on start it
 * fires OnShowEvent and schedules OnShowAnimationEnd. Closing removes the window from the current
 * scene's window dictionary, fires OnCloseEvent and destroys the GameObject. The other helpers
 * forward to the scene, resource, network and HUD singletons so that subclasses can call them
 * directly.
 */
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;

namespace BrateLix.HUD.Windows
{
    public class BaseWindow : GameBehaviour
    {
        public GameObject closeBtn;
        public GameObject bgmask;
        public UILabel labTtile;
        public bool isModle;
        public DelegateEvent OnCloseEvent;
        public DelegateEvent OnOKEvent;
        public DelegateEvent OnShowEvent;

        public override void OnAwake()
        {
            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn).onClick = OnClose;
            }
        }

        public virtual void Initialize()
        {
        }

        public override void OnStart()
        {
            if (OnShowEvent != null)
            {
                OnShowEvent();
            }
            // The call goes through Unity's Invoke by method name, so a subclass override is the
            // one that runs; the string must match the method name exactly.
            Invoke("OnShowAnimationEnd", 0f);
        }

        public virtual void OnShowAnimationEnd()
        {
        }

        public virtual void OnClose(GameObject button)
        {
            // A window that the close event opens again under this name must not be this closing one.
            GameObject cached;
            if (SceneManager.Instance.CurrentSence.WinDic.TryGetValue(gameObject.name, out cached) && cached == gameObject)
            {
                SceneManager.Instance.CurrentSence.WinDic.Remove(gameObject.name);
            }
            if (OnCloseEvent != null)
            {
                OnCloseEvent();
            }
            // The dictionary entry is removed and the close event fires before Destroy, and Unity
            // only destroys the object at the end of the frame, so handlers can still read this
            // window.
            Destroy(gameObject);
        }

        public void Close(bool isImmediate = false)
        {
            // Goes through the virtual OnClose, so subclass overrides also run when a window is
            // closed from code.
            OnClose(null);
        }

        public GameObject ShowWindow(string name)
        {
            return SceneManager.Instance.CurrentSence.ShowWindow(name);
        }

        public GameObject InstantiateHUDObject(string name)
        {
            return ResourcesManager.Instance.InstantiateHUDObject(name);
        }

        public void SendDataToServer(int cmd, BaseCommand data = null)
        {
            NetManager.Instance.SendData(cmd, data);
        }

        public void AlertMessageTip(string message)
        {
            HUDManager.Instance.AlertMessageTip(message);
        }

        public void SetEeffctRenderQueue(GameObject go)
        {
            // The true argument includes inactive children. Reading renderer.material gives each
            // renderer its own material instance, so shared materials keep their queue.
            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
            {
                renderer.material.renderQueue = 3100;
            }
        }

        public void ShowOnTop()
        {
            NGUITools.BringForward(gameObject);
        }
    }
}
