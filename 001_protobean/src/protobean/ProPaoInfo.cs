/*
 * Defines a protobuf-net message that pairs one required Card with a repeated list of Uid values.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProPaoInfo")]
	public class ProPaoInfo : global::ProtoBuf.IExtensible
	{
		private int _Card;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Card
		{
			get { return _Card; }
			set { _Card = value; }
		}
		/// <summary>
		/// Uid here is a list, unlike the single Uid in ProPengInfo and ProGangInfo; it is
		/// unpacked, so each value goes out under its own tag 2, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _Uid = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> Uid
		{
			get { return _Uid; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
