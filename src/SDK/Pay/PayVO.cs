/*
 * Protobuf-serialized pay record: integer id at tag 1, string identifier at tag 2.
 */
namespace SDK.Pay
{
    using ProtoBuf;

    [ProtoContract]
    public class PayVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string identifier;
    }
}
