using System;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.Scene.Flight
{
    public class FightCalculate
    {
        public static HitedVo GetFlightResult(LiveThingVo attacker, LiveThingVo target, SkillVo skillVo)
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
