using System;

namespace ProtoBuf
{
    /// <summary>
    /// Indicates how members should be serialized.
    /// </summary>
    [Flags]
    public enum MemberSerializationOptions
    {
        /// <summary>
        /// Use the default behaviour for the member type
        /// </summary>
        None = 0,
        /// <summary>
        /// (collections only) Indicates that repeated elements should use packed encoding: http://code.google.com/apis/protocolbuffers/docs/encoding.html#packed
        /// </summary>
        Packed = 1,
        /// <summary>
        /// (members only) Indicates that the member is mandatory
        /// </summary>
        Required = 2,
        /// <summary>
        /// (members only) See Meta.ValueMember.AsReference
        /// </summary>
        AsReference = 4,
        /// <summary>
        /// (type/members/surrogate) Indicates that declared-type metadata should be ignored. Use with extreme care as no validation is performed when deserializing. In particular, this can work well for demicals, unique-identifiers, etc. but poses security issues for most other types.
        /// </summary>
        DynamicType = 8,
        /// <summary>
        /// Indicates that an existing list should be replaced rather than appended to when deserializing.
        /// </summary>
        OverwriteList = 16,
        /// <summary>
        /// See ValueMember.AsReferenceHasValue
        /// </summary>
        AsReferenceHasValue = 32
    }
}
