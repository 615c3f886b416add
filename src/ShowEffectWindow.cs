/*
 * Lists four UI effect kinds, numbered 0 to 3, and declares a callback taking one kind plus a
 * Character.
 */
using BrateLix.Scene.Characters;

// UI特效显示委托
public enum EffectWindowType
{
    AcceptTask = 0,     // 领取任务
    FinishTask = 1,     // 完成任务
    ADD_EXP     = 2,    // 增加经验
    ROLE_UP_LEVEL = 3,  // 角色升级
}
public delegate void ShowEffectWindow(EffectWindowType type , Character character );
