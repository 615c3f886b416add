/*
 * Hands every command to LocalManager.HandleCommand in-process and keeps the last request so
 * RePostData can retry it. If the call throws, SendData logs the exception, opens NetErrorWindow
 * and returns with the request still held. If it succeeds, SendData clears the held payload,
 * rebuilds the goods list, shows any error text and passes the reply to each OnReceiveServerData
 * handler.
 */
using System;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.Local;
using BrateLix.Scene.BackPack;
using BrateLix.Net.Command;

namespace BrateLix.Net
{
    public class NetManager
    {
        private static readonly NetManager _instance = new NetManager();

        public string HTTP_CMD_URL;
        public ReceiveNetWorkData OnReceiveServerData;
        private int _lastCmd;
        private BaseCommand _lastData;

        public static NetManager Instance
        {
            get
            {
                return NetManager._instance;
            }
        }

        public void Initialize()
        {
        }

        public void UnInitialize()
        {
            OnReceiveServerData = null;
        }

        public void SendData(int cmd, BaseCommand data)
        {
            _lastCmd = cmd;
            _lastData = data;
            BaseCommand reply;
            try
            {
                reply = LocalManager.Instance.HandleCommand(cmd, data);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                HUDManager.Instance.ShowModelWindow("NetErrorWindow");
                return;
            }
            // The payload is cleared only on success, so after a failure RePostData resends the
            // same one.
            _lastData = null;
            // This runs before the handlers, so they read goods lists rebuilt from what the
            // command stored.
            GoodsListManage.Instance.ResetGoodsList();
            if (!string.IsNullOrEmpty(reply.error))
            {
                HUDManager.Instance.AlertMessageTip(reply.error);
            }
            if (OnReceiveServerData != null)
            {
                OnReceiveServerData(cmd, reply);
            }
        }

        public void RePostData()
        {
            SendData(_lastCmd, _lastData);
        }

        public void setBeginSending()
        {
            _lastCmd = 0;
            _lastData = null;
        }
    }
}
