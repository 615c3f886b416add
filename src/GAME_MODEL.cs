// 游戏模式定义
public enum GAME_MODEL
{
    // 本地模式
    LOCAL,
    // 网络模型
    NETWORK,
}
