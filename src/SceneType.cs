// 游戏场景类型
public enum SceneType
{
    // 单机
    SinglePlayer,
    // 多人游戏
    MutlPlayer,
}
