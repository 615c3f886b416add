using System;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class StrengthenWindow : BaseWindow
    {
        public int fromType;

        public void ShowEquipInfo(EquipVO vo)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
