using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Provides support for storing arbitrary payloads as a property of the instance; the serializer has to know how to 
    /// store the payload, and the serializer also needs a way to create an instance of IExtension.
    /// </summary>
    public interface IExtensible
    {
        /// <summary>
        /// Retreives the payload for the current extension; if createIfMissing is false, this may
        /// return null, otherwise it is expected that an instance is returned.
        /// </summary>
        IExtension GetExtensionObject(bool createIfMissing);
    }

    /// <summary>
    /// Represents an additional properties that are not explicitly modelled in the inherited data; this allows for
    /// lossless round-trip processing.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Requests a stream into which to write new additional properties. If the length of this stream is
        /// non-zero, the bytes will be taken as representing additional properties after serialization.
        /// </summary>
        Stream BeginAppend();


        /// <summary>
        /// Indicates that all additional properties have been written.
        /// </summary>
        /// <param name="stream">The stream passed by BeginAppend.</param>
        /// <param name="commit">Specifies whether the caller believes that the serialization operation was successful.</param>
        void EndAppend(Stream stream, bool commit);

        /// <summary>
        /// Requests a stream containing any additional properties. If the stream is non-null, it will be positioned
        /// at the start, and the callee should make no attempt to re-position it (seek) before disposing.
        /// </summary>
        Stream BeginQuery();

        /// <summary>
        /// Indicates that all additional properties have been read.
        /// </summary>
        void EndQuery(Stream stream);

        /// <summary>
        /// The length, in bytes, of the underlying stream, or 0 if no stream is present.
        /// </summary>
        int GetLength();
    }
}
