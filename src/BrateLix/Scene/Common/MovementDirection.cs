namespace BrateLix.Scene.Common
{
    //用神秘的位标志表示角色的当前移动方向
    public enum MovementDirection
    {
        /// <summary>
        /// Powers of two, so Forward|Left gives 5 and both bits can be tested.
        /// </summary>
        None = 0,
        Forward = 1,//向前
        Backward = 2,//向后
        Left = 4,//向左
        Right = 8,//向右
    };
}
