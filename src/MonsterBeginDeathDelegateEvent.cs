/// <summary>
/// Void callback that receives one int argument named id.
/// </summary>
public delegate void MonsterBeginDeathDelegateEvent(int id);
