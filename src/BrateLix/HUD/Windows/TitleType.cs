namespace BrateLix.HUD.Windows
{
    /// <summary>
    /// None is 0, the default for an unset TitleType field.
    /// </summary>
    public enum TitleType
    {
        None,
        Gold,// 金币
        Cash,//点券
        Power,// 体力
        Love,//爱心
        ArenaScore,//竞技场点数
        Hounor,//荣誉
        FriendNum//好友
    }
}
