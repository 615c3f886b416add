/*
 * Skill tip that shows the icon, the cooldown in seconds and a count from a SkillVo.
 */
using BrateLix.HUD.Windows;
using BrateLix.Resources;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class SkillInfoTip : BaseWindow
    {
        public UITexture icon;
        public UILabel labCd;
        public UILabel labNum;

        public void SetData(SkillVo vo)
        {
            icon.mainTexture = ResourcesManager.Instance.LoadSkillIcon(vo.icon);
            // The cooldown is shown with an s suffix: a setCd of 5 shows 5s.
            labCd.text = vo.setCd + "s";
            labNum.text = vo.number.ToString();
        }
    }
}
