/// <summary>
/// Pairs an error flag with untyped content for NetWorkDelegateEvent callbacks.
/// </summary>
public struct NetWorkData
{
    public bool isError;
    public object content;
}

public delegate void NetWorkDelegateEvent(NetWorkData data);
