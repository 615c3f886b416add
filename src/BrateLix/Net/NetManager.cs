using BrateLix.HUD;
using BrateLix.Local;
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
            BaseCommand reply = LocalManager.Instance.HandleCommand(cmd, data);
            _lastData = null;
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
