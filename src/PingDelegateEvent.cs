/// <summary>
/// Void callback that receives one int argument named pingTime.
/// </summary>
public delegate void PingDelegateEvent(int pingTime);
