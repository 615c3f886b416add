/// <summary>
/// Numeric gender codes. The values 1 and 2 must match the data they are compared against.
/// </summary>
public class SexType
{
    /// <summary>
    /// 男
    /// </summary>
    public const int BOY = 1;
    /// <summary>
    /// 女
    /// </summary>
    public const int GIRL = 2;
}
