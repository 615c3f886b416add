/// <summary>
/// Void callback that receives one int argument named num.
/// </summary>
public delegate void SelNumDelegateEvent(int num);
