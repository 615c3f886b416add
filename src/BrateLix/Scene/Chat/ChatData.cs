namespace BrateLix.Scene.Chat
{
    // 发送和接受消息类
    public enum MessageType
    {
        SYSTEM, //系统 消息
        PUBLIC,  //公共频道 消息
        GROUP,  //组队 消息
        PRIVATE  //私聊 消息
    }


    /// <summary>
    /// Only the ChatVo is passed; no MessageType argument comes with it.
    /// </summary>
    public delegate void OnReciveChatMessage(Model.Vo.ChatVo chatVo);
}
