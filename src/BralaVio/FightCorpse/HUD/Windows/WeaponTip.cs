/*
 * A BaseWindow subclass that adds only the constant TYPE_FOR_STREN, set to 1.
 */
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class WeaponTip : BaseWindow
    {
        public const int TYPE_FOR_STREN = 1;
    }
}
