/// <summary>
/// Void callback that receives two ints, named monsterId and tipType.
/// </summary>
public delegate void OnReFreshTaskDataDelegateEvent(int monsterId, int tipType);
