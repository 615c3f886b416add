/// <summary>
/// Void callback that receives one int argument, named reslut here.
/// </summary>
public delegate void OnRoleDeathDelegateEvent(int reslut);
