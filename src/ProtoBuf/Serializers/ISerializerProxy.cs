/*
 * Exposes the IProtoSerializer that an implementing type hands out.
 */
namespace ProtoBuf.Serializers
{
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
