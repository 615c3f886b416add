/// <summary>
/// Each string must exactly match a tag defined in the Unity project, or CompareTag raises an
/// error. MAP_BLOCK here is "BLOCK", unlike the layer name in Layers.
/// </summary>
public class Tags
{
    /// <summary>
    /// 玩家
    /// </summary>
    public const string PLAYER = "Player";
    /// <summary>
    /// 其他玩家
    /// </summary>
    public const string OTHER_PLAYER = "OtherPlayer";
    /// <summary>
    /// 怪物
    /// </summary>
    public const string MONSTER = "Monster";
    /// <summary>
    /// NPC
    /// </summary>
    public const string NPC = "NPC";
    /// <summary>
    /// 场景
    /// </summary>
    public const string TERRAIN = "Terrain";
    /// <summary>
    /// 其他场景元素
    /// </summary>
    public const string OTHER_ELEMENT = "OtherElement";

    /// <summary>
    /// 地图块
    /// </summary>
    public const string MAP_BLOCK = "BLOCK";

    /// <summary>
    /// 死亡Collider
    /// </summary>
    public const string DEATH = "Death";
    /// <summary>
    /// 子弹
    /// </summary>
    public const string BULLET = "Bullet";
    /// <summary>
    /// 道具
    /// </summary>
    public const string PROPS = "Props";
}
