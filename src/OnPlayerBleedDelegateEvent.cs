/*
 * Void callback that receives an int id and a HitedVo.
 */
using BrateLix.Scene.VO.Fight;

public delegate void OnPlayerBleedDelegateEvent(int id, HitedVo hitedVo);
