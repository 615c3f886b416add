/*
 * Subclasses get the inner serializer in Tail, set once in the constructor, and must implement
 * every IProtoSerializer member themselves.
 */
using System;

namespace ProtoBuf.Serializers
{
    /// <summary>
    /// Base of the serializers that wrap another one (the tail).
    /// </summary>
    internal abstract class ProtoDecoratorBase : IProtoSerializer
    {
        protected readonly IProtoSerializer Tail;

        protected ProtoDecoratorBase(IProtoSerializer tail)
        {
            this.Tail = tail;
        }

        public abstract Type ExpectedType { get; }
        public abstract bool ReturnsValue { get; }
        public abstract bool RequiresOldValue { get; }
        public abstract void Write(object value, ProtoWriter dest);
        public abstract object Read(object value, ProtoReader source);
    }
}
