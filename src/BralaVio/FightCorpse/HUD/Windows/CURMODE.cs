namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// Inventory window mode; NORMAL is 0 and so the value an unset field holds.
    /// </summary>
    public enum CURMODE
    {
        /// <summary>
        /// 仓库
        /// </summary>
        NORMAL,
        /// <summary>
        /// 出售
        /// </summary>
        SALE,
        /// <summary>
        /// 分解
        /// </summary>
        DECOM,
        /// <summary>
        /// 合成
        /// </summary>
        COMPOSE
    }
}
