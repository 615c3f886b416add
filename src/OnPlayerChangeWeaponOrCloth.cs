/// <summary>
/// Void callback that receives three ints: type, pid and itemId.
/// </summary>
public delegate void OnPlayerChangeWeaponOrCloth(int type, int pid, int itemId);
