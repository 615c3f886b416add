/// <summary>
/// Holds a store link and an integer build version as mutable statics.
/// </summary>
public class Appstore
{

    public static string url = "https://itunes.apple.com/us/app/zombie-bane/id972543158?l=zh&ls=1&mt=8";
    public static int version = 1001;
}
