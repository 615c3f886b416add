/// <summary>
/// Each string must match a layer in the Unity project. LayerMask.NameToLayer returns -1 for an
/// unknown name. MAP_BLOCK is "mapsystem" here, not the "BLOCK" tag.
/// </summary>
public class Layers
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
    public const string MAP_BLOCK = "mapsystem";

    /// <summary>
    /// 机器人
    /// </summary>
    public const string ROBOT = "Robot";
    /// <summary>
    /// GUI
    /// </summary>
    public const string GUI = "GUI";

    /// <summary>
    /// UI
    /// </summary>
    public const string UI = "UI";

    /// <summary>
    /// DH
    /// </summary>
    public const string DH = "DH";

    /// <summary>
    /// 道具
    /// </summary>
    public const string PROPS = "Props";
}
