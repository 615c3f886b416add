namespace BralaVio.FightCorpse.Scene.Characters.Monster
{
    /// <summary>
    /// Monster event kinds; the FLLOW spelling is part of the member names and must be kept
    /// wherever they are referenced.
    /// </summary>
    public enum OtherEvent_Type
    {
        /// <summary>
        /// 开火
        /// </summary>
        START_FIRE,
        /// <summary>
        /// 停火
        /// </summary>
        STOP_FIRE,
        /// <summary>
        /// 停止追踪
        /// </summary>
        STOP_FLLOW,
        /// <summary>
        /// 开始追踪
        /// </summary>
        START_FLLOW
    }
}
