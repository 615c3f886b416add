using System;
using BrateLix.HUD.Windows;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class SkillInfoTip : BaseWindow
    {
        public void SetData(SkillVo vo)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
