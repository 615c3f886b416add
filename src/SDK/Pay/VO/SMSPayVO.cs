/*
 * Protobuf-serialized SMS payment entry; wire tags 1 to 5 differ from field order, so the tags,
 * not declaration position, define the format.
 */
namespace SDK.Pay.VO
{
    using ProtoBuf;

    [ProtoContract]
    public class SMSPayVO
    {
        [ProtoMember(4)]
        public string code;
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public string price;
        [ProtoMember(5)]
        public string telnum;
    }
}
