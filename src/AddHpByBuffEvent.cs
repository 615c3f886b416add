/// <summary>
/// Void callback signature that receives one int argument named hp.
/// </summary>
public delegate void AddHpByBuffEvent(int hp);
