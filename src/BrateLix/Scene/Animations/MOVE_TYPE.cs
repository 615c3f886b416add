/*
 * Two movement kinds with explicit values: WALK is 1, RUN is 2.
 */
using UnityEngine;
using BrateLix.Scene.Common;

namespace BrateLix.Scene.Animations
{
    public enum MOVE_TYPE
    {
        WALK = 1,//走路速度
        RUN = 2//跑步速度
    }
}
