/*
 * Declares a BaseWindow subclass whose only added state is uid.
 */
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class UserInfoWindow : BaseWindow
    {
        public int uid;
    }
}
