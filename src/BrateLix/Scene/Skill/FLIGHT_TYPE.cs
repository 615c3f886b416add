namespace BrateLix.Scene.Skill
{
    /// <summary>
    /// Which side a skill flight belongs to: the player attacking or the player being hit.
    /// </summary>
    public enum FLIGHT_TYPE
    {
        /// <summary>
        /// 玩家攻击
        /// </summary>
        PLAYER_ATTACK,
        /// <summary>
        /// 玩家被打
        /// </summary>
        PLAYER_BE_HIT
    }
}
