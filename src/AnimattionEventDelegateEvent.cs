/// <summary>
/// Void callback signature that receives one int argument named type.
/// </summary>
public delegate void AnimattionEventDelegateEvent(int type);
