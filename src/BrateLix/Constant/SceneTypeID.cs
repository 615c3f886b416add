/*
 * An enum with a single value, CITY, equal to 0.
 */
namespace BrateLix.Constant
{
    public enum SceneTypeID
    {
        CITY = 0
    }
}
