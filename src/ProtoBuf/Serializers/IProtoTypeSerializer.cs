/*
 * Extends the serializer contract with creating an instance from a reader and with four serialize
 * and deserialize callback kinds, which are checked with HasCallbacks and run with Callback under
 * a SerializationContext.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        enum CallbackType { BeforeSerialize, AfterSerialize, BeforeDeserialize, AfterDeserialize }
        bool HasCallbacks(CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, CallbackType callbackType, SerializationContext context);
    }
}
