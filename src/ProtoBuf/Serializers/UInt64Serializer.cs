/*
 * Protobuf serializer for ulong values: Read returns a new value from the reader and never uses
 * the old one. Write requires a boxed ulong exactly, since unboxing any other type throws
 * InvalidCastException.
 */
using System;
namespace ProtoBuf.Serializers
{
	internal sealed class UInt64Serializer : IProtoSerializer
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
		private static readonly Type expectedType = typeof(ulong);
		public Type ExpectedType
		{
			get
			{
				return UInt64Serializer.expectedType;
			}
		}
		public UInt64Serializer(ProtoBuf.Meta.TypeModel model)
		{
		}
		public object Read(object value, ProtoReader source)
		{
			return source.ReadUInt64();
		}
		public void Write(object value, ProtoWriter dest)
		{
			ProtoWriter.WriteUInt64((ulong)value, dest);
		}
	}
}
