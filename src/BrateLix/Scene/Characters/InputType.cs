namespace BrateLix.Scene.Characters
{
    /// <summary>
    /// Single-bit values that can be OR-ed together; bit 0 (value 1) is never used.
    /// </summary>
    public enum InputType
    {
        // 空
        NONE = 0,
        //  普通所有事件
        ALL = 1 << 1,
        // 移动
        MOVE = 1 << 2,
        // 攻击所有
        ATTACK_ALL = 1 << 3,
        // 攻击
        ATTACK_MAIN = 1 << 4,
        // 金战
        ATTACK_JINZHANG = 1 << 5,
        // 滚动
        ATTACK_GUNDONG = 1 << 6,
    }
}
