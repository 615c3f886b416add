namespace ProtoBuf
{
    /// <summary>
    /// Defines the member-enumeration behaviour for the type.
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// No fields are implicitly serialized
        /// </summary>
        None = 0,
        /// <summary>
        /// All public fields are implicitly serialized
        /// </summary>
        AllPublic = 1,
        /// <summary>
        /// All fields (public and private) are implicitly serialized
        /// </summary>
        AllFields = 2
    }
}
