/*
 * Defines a protobuf-net message with a required Card at tag 1 and a required Uid at tag 2, the
 * same layout as ProGangInfo but a separate contract type.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProPengInfo")]
	public class ProPengInfo : global::ProtoBuf.IExtensible
	{
		private int _Card;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Card
		{
			get { return _Card; }
			set { _Card = value; }
		}
		private int _Uid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Uid
		{
			get { return _Uid; }
			set { _Uid = value; }
		}
		/// <summary>
		/// Tags that arrive on the wire but are not declared here are kept in this object, so they
		/// can be written back out unchanged.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
