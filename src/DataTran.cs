/// <summary>
/// BASE_PER is the divisor for percentage values stored as integers. For example, 2500 / BASE_PER
/// gives 0.25.
/// </summary>
public class DataTran
{
    /// <summary>
    /// 基础速度
    /// </summary>
    public const float MOVE_SPEED = 300.0f;
    /// <summary>
    /// 基础百分比
    /// </summary>
    public const float BASE_PER = 10000;

}
