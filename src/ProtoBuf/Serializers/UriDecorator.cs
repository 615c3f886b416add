/*
 * Decorator that carries Uri values as strings: Write passes the absolute URI text to the wrapped
 * tail serializer, and Read reads a string from the tail and builds a Uri from it.
 */
using System;
namespace ProtoBuf.Serializers
{
	internal sealed class UriDecorator : ProtoDecoratorBase
	{
		private static readonly Type expectedType = typeof(Uri);
		public override Type ExpectedType
		{
			get
			{
				return UriDecorator.expectedType;
			}
		}
		public override bool RequiresOldValue
		{
			get
			{
				return false;
			}
		}
		public override bool ReturnsValue
		{
			get
			{
				return true;
			}
		}
		public UriDecorator(ProtoBuf.Meta.TypeModel model, IProtoSerializer tail) : base(tail)
		{
		}
		public override void Write(object value, ProtoWriter dest)
		{
			// AbsoluteUri throws InvalidOperationException for a relative Uri.
			this.Tail.Write(((Uri)value).AbsoluteUri, dest);
		}
		public override object Read(object value, ProtoReader source)
		{
			string text = (string)this.Tail.Read(null, source);
			// An empty string reads back as null, not as a Uri; other text must be a valid URI or
			// the Uri constructor throws.
			return (text.Length == 0) ? null : new Uri(text);
		}
	}
}
