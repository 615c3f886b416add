/*
 * A protobuf record with four numbered fields; isOpen has no ProtoMember and so is not serialized.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Funciton
{
    [ProtoContract]
    public class FuncitonLockVO
    {
        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public int level;

        [ProtoMember(3)]
        public int showeffect;

        [ProtoMember(4)]
        public int order;

        public bool isOpen;
    }
}
