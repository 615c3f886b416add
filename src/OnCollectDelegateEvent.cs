/// <summary>
/// Void callback that receives one int argument named result.
/// </summary>
public delegate void OnCollectDelegateEvent(int result);
