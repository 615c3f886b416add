/// <summary>
/// Void callback that receives one bool argument named isPress.
/// </summary>
public delegate void ButtonPressDelegateEvent(bool isPress);
