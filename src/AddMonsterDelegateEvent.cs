/*
 * Declares a void callback that receives a MonsterVo instance.
 */
using BrateLix.Scene.VO;

public delegate void AddMonsterDelegateEvent(MonsterVo monsterVo);
