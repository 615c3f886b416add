/// <summary>
/// Parameterless void callback, used as the OK handler type by AlertWindow.
/// </summary>
public delegate void DelegateEvent();
