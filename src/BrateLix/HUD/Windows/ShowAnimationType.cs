/*
 * Seven ways a window can be animated in, starting with NORMAL.
 */
namespace BrateLix.HUD.Windows
{
    public enum ShowAnimationType
    {
        NORMAL,
        LEFT_RIGHT,
        RIGHT_LEFT,
        DOWN_SHOW,
        UP_SHOW,
        ALPHA_SHOW,
        SCALE_SHOW,
    }
}
