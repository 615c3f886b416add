/*
 * Base for a scene: it caches the windows it opens by name, forwards tips and confirms to
 * HUDManager, holds one pending payment callback and tears down its windows on Dispose.
 * PayMentCheck stores the callback and starts PayManager, and OnPayCallBack runs that callback
 * once if the payment succeeds. The other virtual hooks are empty here, for subclasses to
 * override.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.Net;
using BrateLix.Scene.Characters;
using SDK.Pay;

namespace BrateLix.Scene
{
    public class GameScene
    {
        protected int _sceneType;
        protected Dictionary<string, GameObject> _winDic = new Dictionary<string, GameObject>();
        public Character Player;
        private DelegateEvent _payOKEvent;

        public int SceneType
        {
            get { return _sceneType; }
        }

        public Dictionary<string, GameObject> WinDic
        {
            get { return _winDic; }
        }

        public virtual void OnSceneLoaded()
        {
        }

        public GameObject ShowWindow(string name)
        {
            GameObject go;
            // Unity makes a destroyed window compare equal to null, so a stale entry falls through
            // and is replaced by a new window.
            if (_winDic.TryGetValue(name, out go) && go != null)
            {
                go.SetActive(true);
                NGUITools.BringForward(go);
                return go;
            }
            go = HUDManager.Instance.ShowWindow(name);
            _winDic[name] = go;
            return go;
        }

        public void DelWinWin(GameObject win)
        {
            // This removes the entry only if the window was stored under the object's own name.
            _winDic.Remove(win.name);
            Object.Destroy(win);
        }

        public void AlertMessageTip(string message)
        {
            HUDManager.Instance.AlertMessageTip(message);
        }

        public void AlertConfirm(string message, DelegateEvent onOK)
        {
            HUDManager.Instance.AlertConfirm(message, onOK);
        }

        public void PayMentCheck(string payid, DelegateEvent onOK)
        {
            // Only one callback is held, so a second payment started before the first returns
            // replaces it; payid must parse as an int, or int.Parse throws before Pay is called.
            _payOKEvent = onOK;
            PayManager.Instance.Pay(int.Parse(payid));
        }

        public void OnPayCallBack(int result)
        {
            HUDManager.Instance.ShowLoading(false);
            // The callback is cleared before it runs, so a repeated result cannot run it twice;
            // only a result of 1 runs it, and the loading display is hidden in every case.
            DelegateEvent onOK = _payOKEvent;
            _payOKEvent = null;
            if (result == 1 && onOK != null)
            {
                onOK();
            }
        }

        public virtual void StopAllAI(bool stop)
        {
        }

        public virtual void AddMainPlayer()
        {
        }

        public virtual void LockHomeObjectButton(bool isLock)
        {
        }

        public virtual void RemoveSceneEventListent()
        {
        }

        public virtual void Dispose()
        {
            foreach (GameObject go in _winDic.Values)
            {
                if (go != null)
                {
                    // Destroyed without OnClose, so the server handlers of its parts go here.
                    foreach (System.Delegate handler in NetManager.Instance.OnReceiveServerData?.GetInvocationList() ?? new System.Delegate[0])
                    {
                        // GetInvocationList returns a copy, so handlers can be removed inside the
                        // loop; handlers whose target is not a Component are kept.
                        Component owner = handler.Target as Component;
                        if (owner != null && owner.transform.IsChildOf(go.transform))
                        {
                            NetManager.Instance.OnReceiveServerData -= (ReceiveNetWorkData)handler;
                        }
                    }
                    Object.Destroy(go);
                }
            }
            // The dictionary is cleared after the loop, since it cannot change while it is being
            // enumerated.
            _winDic.Clear();
        }

        public virtual void OnPlayerLevelUp(int oldLevel, int newLevel)
        {
        }

        public virtual void CheckBuyCash()
        {
        }

        public virtual void CheckBuyGold()
        {
        }

        public virtual void OnMainRoleInfoUpdate()
        {
        }

        public virtual void OnShowLiBao(bool isShowVip, bool isShowDialyCheck)
        {
        }
    }
}
