namespace ProtoBuf
{

    // 定义数据类型
    /// <summary>
    /// Indicates the type of data being transmitted over the wire; this is of limited relevance to the user, but can be used to manually decode data without any model.
    /// </summary>
    public enum WireType
    {
        // Short comments generated from descriptions at:
        // http://code.google.com/apis/protocolbuffers/docs/encoding.html#structure

        /// <summary>
        /// Unknown wire-type
        /// </summary>
        None = -1,
        /// <summary>
        /// Base-128 variant-length encoding (e.g. int32)
        /// </summary>
        Variant = 0,
        /// <summary>
        /// Fixed-length 8-byte encoding (e.g. double)
        /// </summary>
        Fixed64 = 1,
        /// <summary>
        /// Length-prefixed string encoding (string/bytes/sub-messages/lists/etc)
        /// </summary>
        String = 2,
        /// <summary>
        /// Indicates the start of a group
        /// </summary>
        StartGroup = 3,
        /// <summary>
        /// Indicates the end of a group
        /// </summary>
        EndGroup = 4,
        /// <summary>
        /// Fixed-length 4-byte encoding (e.g. int32/float)
        /// </summary>
        Fixed32 = 5,

        /// <summary>
        /// Base-128 variant-length encoding using Zigzag mapping
        /// </summary>
        SignedVariant = 8
    }
}
