/*
 * Serializer contract: writes a value to a ProtoWriter, reads one from a ProtoReader given any
 * existing value, and reports whether that old value is needed and whether Read returns the
 * result.
 */
using System;

namespace ProtoBuf.Serializers
{
    internal interface IProtoSerializer
    {
        Type ExpectedType { get; }
        void Write(object value, ProtoWriter dest);
        object Read(object value, ProtoReader source);
        bool RequiresOldValue { get; }
        bool ReturnsValue { get; }
    }
}
