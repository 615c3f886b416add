using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    /// <summary>
    /// Adds instance creation and serialization callbacks to plain value serialization.
    /// </summary>
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
    }
}
