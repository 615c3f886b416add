/// <summary>
/// Void callback that receives a message string and an int percent.
/// </summary>
public delegate void LoadingSenceProgressDelegateEvent(string txtMessage,int percent);
