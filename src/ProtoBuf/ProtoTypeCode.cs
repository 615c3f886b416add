namespace ProtoBuf
{
    /// <summary>
    /// Type codes provided for easy compatibility with the  BCL Type.GetTypeCode()
    /// method, encoded for serialization.
    /// </summary>
    internal enum ProtoTypeCode
    {
        /// <summary>
        /// Null reference
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Unknown (or serialized as a sub-message)
        /// </summary>
        Unknown = 1,
        
        /// <summary>
        /// true or false
        /// </summary>
        Boolean = 3,
        /// <summary>
        /// character data
        /// </summary>
        Char = 4,
        
        /// <summary>
        /// signed 8-bit integer
        /// </summary>
        SByte = 5,
        /// <summary>
        /// unsigned 8-bit integer
        /// </summary>
        Byte = 6,
        /// <summary>
        /// signed 16-bit integer
        /// </summary>
        Int16 = 7,
        /// <summary>
        /// unsigned 16-bit integer
        /// </summary>
        UInt16 = 8,
        /// <summary>
        /// signed 32-bit integer
        /// </summary>
        Int32 = 9,
        /// <summary>
        /// unsigned 32-bit integer
        /// </summary>
        UInt32 = 10,
        /// <summary>
        /// signed 64-bit integer
        /// </summary>
        Int64 = 11,
        /// <summary>
        /// unsigned 64-bit integer
        /// </summary>
        UInt64 = 12,
        /// <summary>
        /// IEEE 32-bit float
        /// </summary>
        Single = 13,
        /// <summary>
        /// IEEE 64-bit float
        /// </summary>
        Double = 14,
        /// <summary>
        /// Base-10 value with 28 digits of precission
        /// </summary>
        Decimal = 15,

        /// <summary>
        /// Date/time value
        /// </summary>
        DateTime = 16,
        
        /// <summary>
        /// Character sequence
        /// </summary>
        String = 18, // 17 is reserved

        // additional primitives - serialized specially

        /// <summary>
        /// A timespan value (Int64) where Scale defines the tick-size, and Value is the multiple.
        /// </summary>
        TimeSpan = 100,
        /// <summary>
        /// Raw binary data
        /// </summary>
        ByteArray = 101,
        /// <summary>
        /// Guid data
        /// </summary>
        Guid = 102,
        /// <summary>
        /// Uri data
        /// </summary>
        Uri = 103,
        /// <summary>
        /// A Type (encoded as a string: unencoded Type.AssemblyQualifiedName)
        /// </summary>
        Type = 104
    }
}
