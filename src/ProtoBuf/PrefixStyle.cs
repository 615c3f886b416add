namespace ProtoBuf
{
    /// <summary>
    /// Indicates the mechanism used to encode the length of an object during serialization
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// No length prefix is used
        /// </summary>
        None = 0,
        /// <summary>
        /// Length is encoded as a variant integer before the serialized data (efficient for short messages)
        /// </summary>
        Base128 = 1,
        /// <summary>
        /// Length is encoded as 32 bits (little-endian) before the serialized data (efficient for long messages or known lengths)
        /// </summary>
        Fixed32 = 2,
        /// <summary>
        /// Length is encoded as 32 bits (big-endian) before the serialized data (used by .NET BinaryReaders)
        /// </summary>
        Fixed32BigEndian = 3
    }
}
