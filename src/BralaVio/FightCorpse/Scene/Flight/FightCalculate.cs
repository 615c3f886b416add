using UnityEngine;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.Scene.Flight
{
    public class FightCalculate
    {
        // The skill's hurt is a percent of the attacker's attack; the target's defense takes off from it; at least 1.
        public static HitedVo GetFlightResult(LiveThingVo attacker, LiveThingVo target, SkillVo skillVo)
        {
            HitedVo hitedVo = new HitedVo();
            hitedVo.damage = Mathf.Max(1, attacker.attack * skillVo.hurt / 100 - target.defense);
            return hitedVo;
        }
    }
}
