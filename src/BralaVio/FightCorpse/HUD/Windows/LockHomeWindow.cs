using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class LockHomeWindow : BaseWindow
    {
        public LockHomeWindow()
        { }
    }
}
