/// <summary>
/// Void callback that receives two ints, named exp and spirit.
/// </summary>
public delegate void OnAddPlayerExpDelegateEvent(int exp, int spirit);
