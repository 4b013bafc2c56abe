/*
 * Defines a one-field protobuf-net message with a required Card int at tag 1, written even when
 * zero, plus an extension slot that keeps any unknown tags across a read and rewrite.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProSelfDuiInfo")]
	public class ProSelfDuiInfo : global::ProtoBuf.IExtensible
	{
		private int _Card;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Card
		{
			get { return _Card; }
			set { _Card = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
