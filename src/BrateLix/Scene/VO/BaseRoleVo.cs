/*
 * An empty class with no fields or methods.
 */
namespace BrateLix.Scene.VO
{
    public class BaseRoleVo
    {
    }
}
