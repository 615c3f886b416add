namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The flag tells whether the position animation plays from its start point.
    /// </summary>
    public delegate void PlayPosAnimEnvet(bool isFrom);
    public delegate void ShowHomeWinDelegateEvent();
    /// <summary>
    /// Combat action kinds numbered from JINZHAN at 0; RESET returns the character to its original
    /// state.
    /// </summary>
    public enum ACTION_TYPE
    {
        /// <summary>
        /// 近战攻击
        /// </summary>
        JINZHAN,
        /// <summary>
        /// 滚动
        /// </summary>
        GUNDONG,
        /// <summary>
        /// 一闪
        /// </summary>
        STUTTER,
        /// <summary>
        /// 手雷
        /// </summary>
        GRENADE,
        /// <summary>
        /// 恢复原始状态
        /// </summary>
        RESET,
        /// <summary>
        /// 换枪
        /// </summary>
        SWITCH_WEAPON,
        /// <summary>
        /// 抱住怪物
        /// </summary>
        HUG_PRO
    }
}
