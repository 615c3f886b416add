using System;
using System.Collections.Generic;
using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class GetGoodsWin : BaseWindow
    {
        public void SetData(Dictionary<int, int> goods, bool isSubmit = false)
        {
            throw new NotImplementedException("gift and pay windows");
        }
    }
}
