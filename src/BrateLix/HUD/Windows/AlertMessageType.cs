/*
 * Three alert kinds, which AlertWindow uses to pick its visible buttons.
 */
namespace BrateLix.HUD.Windows
{
    public enum AlertMessageType
    {
        TIP,
        OK,
        OKAndCancel
    }
}
