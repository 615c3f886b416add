using System;
using BrateLix.HUD.Windows;
using BrateLix.Scene.VO.map;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenWindow : BaseWindow
    {
        public void SetData(int cityId)
        {
            throw new NotImplementedException("home scene");
        }

        public void ClickFuBenListItem(MapVO mapVO)
        {
            throw new NotImplementedException("home scene");
        }
    }
}
