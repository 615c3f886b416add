/*
 * Tween play directions that extend the -1, 0 and 1 set with Stop as 2.
 */
using UnityEngine;

namespace UGUI.Tween
{
    public enum Direction
    {
        // 倒播放（值表示从后面到前面）
        Reverse = -1,

        // 基于第一帧和最后帧来确定是倒放还是正放（也可以说是反转播放当前动作）
        Toggle = 0,

        // 正播放
        Forward = 1,

        // 停止播放
        Stop = 2,
    }
}
