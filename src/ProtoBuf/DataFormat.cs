namespace ProtoBuf
{

    // 定义编码类型
    /// <summary>
    /// Indicates the encoding used to represent data when serializing.
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// (Default) Base 128 variant encoding, as per the "protocol buffers" standard
        /// </summary>
        Default,
        /// <summary>
        /// Base 128 variant encoding, but using zigzag for negative numbers (so -1 becomes 1, 1 becomes 2, -2 becomes 3, etc)
        /// </summary>
        ZigZag,
        /// <summary>
        /// Base 128 variant encoding, using twos-complement for negative numbers
        /// </summary>
        TwosComplement,
        /// <summary>
        /// Fixed-length little-endian encoding (for fixed-size data types such as floats)
        /// </summary>
        FixedSize,
        /// <summary>
        /// Signals that this type is encoded as a group
        /// </summary>
        Group
    }

}
