namespace BralaVio.FightCorpse.Scene.Characters.Player
{
    /// <summary>
    /// 攻击模式
    /// </summary>
    public enum AttackType
    {
        /// <summary>
        /// 手动
        /// </summary>
        Menual = 1,
        /// <summary>
        /// 半自动
        /// </summary>
        HalfAuto = 2,
        /// <summary>
        /// 全自动
        /// </summary>
        Auto=3
    }
}
