/// <summary>
/// Interval in seconds, 0.05 s, which allows at most 20 movement packets per second.
/// </summary>
public class NET_LIMIT
{
    /// <summary>
    /// 最大移动包发送间隔
    /// </summary>
    public const float MAX_INPUT_INTERVAL = 0.05f;
}
