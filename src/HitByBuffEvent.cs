using BrateLix.Scene.VO.Fight;

/// <summary>
/// Passes the HitedVo alone; OnPlayerBleedDelegateEvent pairs it with an id.
/// </summary>
public delegate void HitByBuffEvent(HitedVo hitedvo);
