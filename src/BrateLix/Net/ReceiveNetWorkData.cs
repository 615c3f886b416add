using BrateLix.Net.Command;

namespace BrateLix.Net
{
    // 网络数据接收事件
    public delegate void ReceiveNetWorkData(int cmd, BaseCommand data);

}
