using System;

namespace ProtoBuf.Meta
{
    /// <summary>
    /// Delegate type used to describe a type-formatting event, such as Type->string or string->Type
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
