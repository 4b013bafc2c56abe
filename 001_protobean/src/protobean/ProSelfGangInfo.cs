/*
 * Defines a protobuf-net message with three required ints, Card, Uid and Type, at tags 1 to 3.
 * Tags 1 and 2 match the ProGangInfo layout, so a reader using that two-field contract would read
 * Card and Uid and skip Type as an unknown field.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProSelfGangInfo")]
	public class ProSelfGangInfo : global::ProtoBuf.IExtensible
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
		/// Type is a plain int; this class does not limit which values it may hold.
		/// </summary>
		private int _Type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
