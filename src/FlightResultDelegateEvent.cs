/*
 * Declares a void callback that receives a FightVo instance.
 */
using BrateLix.Scene.VO.Fight;

public delegate void FlightResultDelegateEvent(FightVo fightVo);
