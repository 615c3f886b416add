using System;

namespace ProtoBuf.Meta
{
    /// <summary>
    /// Delegate type used to specify methods that can be invoked in response to a lock-contention event
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
