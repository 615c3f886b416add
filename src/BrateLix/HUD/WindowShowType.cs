namespace BrateLix.HUD
{
    /// <summary>
    /// Values are implicit from 0; inserting entries shifts every later value.
    /// </summary>
    public enum WindowShowType
    {
        // 显示窗体
        SHOW,
        // 隐藏窗体
        HIDE,
        // 从左到右显示窗体
        LEFT_RIGHT,
        // 从右到左显示窗体
        RIGHT_LEFT,
        // 从上到下显示窗体
        TOP_BOTTOM,
        // 从下到上显示窗体
        BOTTOM_TOP
    }
}
