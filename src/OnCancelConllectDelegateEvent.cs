/// <summary>
/// Void callback that receives one int argument named mid.
/// </summary>
public delegate void OnCancelConllectDelegateEvent(int mid);
