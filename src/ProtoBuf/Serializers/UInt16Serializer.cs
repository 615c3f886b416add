/*
 * Protobuf serializer for ushort values: Read ignores the value passed in and returns one read
 * from the source, and Write unboxes the value and writes it. Unlike the uint and ulong versions,
 * this class is not sealed and its members are virtual.
 */
using System;
namespace ProtoBuf.Serializers
{
	internal class UInt16Serializer : IProtoSerializer
	{
		bool IProtoSerializer.RequiresOldValue
		{
			get
			{
				return false;
			}
		}
		bool IProtoSerializer.ReturnsValue
		{
			get
			{
				return true;
			}
		}
		private static readonly Type expectedType = typeof(ushort);
		public virtual Type ExpectedType
		{
			get
			{
				return UInt16Serializer.expectedType;
			}
		}
		public UInt16Serializer(ProtoBuf.Meta.TypeModel model)
		{
		}
		public virtual object Read(object value, ProtoReader source)
		{
			return source.ReadUInt16();
		}
		public virtual void Write(object value, ProtoWriter dest)
		{
			// Unboxing needs a boxed ushort exactly; any other boxed type throws
			// InvalidCastException.
			ProtoWriter.WriteUInt16((ushort)value, dest);
		}
	}
}
