/*
 * Protobuf serializer for uint values that needs no prior value and returns what it reads. Write
 * unboxes its argument, so it must be a boxed uint or an InvalidCastException is thrown.
 */
using System;
namespace ProtoBuf.Serializers
{
	internal sealed class UInt32Serializer : IProtoSerializer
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
		private static readonly Type expectedType = typeof(uint);
		public Type ExpectedType
		{
			get
			{
				return UInt32Serializer.expectedType;
			}
		}
		public UInt32Serializer(ProtoBuf.Meta.TypeModel model)
		{
		}
		public object Read(object value, ProtoReader source)
		{
			return source.ReadUInt32();
		}
		public void Write(object value, ProtoWriter dest)
		{
			ProtoWriter.WriteUInt32((uint)value, dest);
		}
	}
}
