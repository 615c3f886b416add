using System;
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenEndTimerWin : BaseWindow
    {
        public static FuBenEndTimerWin Instance;

        public override void OnAwake()
        {
            base.OnAwake();
            Instance = this;
        }

        public void ShowFightOverPanel()
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
