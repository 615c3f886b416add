/*
 * Base for managers; forwards a 16-bit command code and its payload to NetManager.SendData.
 */
using BrateLix.Net;
using BrateLix.Net.Command;

namespace BrateLix.Scene
{
    public class BaseManager
    {
        public void SendDataToServer(ushort cmd, BaseCommand data)
        {
            NetManager.Instance.SendData(cmd, data);
        }
    }
}
