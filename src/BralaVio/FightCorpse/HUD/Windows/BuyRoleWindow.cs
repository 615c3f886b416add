using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class BuyRoleWindow : BaseWindow
    {
        public int curRole;
    }
}
