/*
 * Declares a void callback that receives a SkillVo instance.
 */
using BrateLix.Scene.VO.Skill;

public delegate void RemoveBuffEvent(SkillVo skillvo);
