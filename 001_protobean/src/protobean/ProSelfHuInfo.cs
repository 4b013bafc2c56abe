/*
 * Defines a protobuf-net message with required Card, Uid and IsVirtual ints and a required Extend
 * string at tags 1 to 4.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProSelfHuInfo")]
	public class ProSelfHuInfo : global::ProtoBuf.IExtensible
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
		/// Despite its name this is an int, not a bool, so the wire carries any integer and this
		/// class does not restrict it to 0 or 1.
		/// </summary>
		private int _IsVirtual;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsVirtual", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsVirtual
		{
			get { return _IsVirtual; }
			set { _IsVirtual = value; }
		}
		/// <summary>
		/// Null until assigned; readers match tag 4, not the Extend name.
		/// </summary>
		private string _Extend;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Extend
		{
			get { return _Extend; }
			set { _Extend = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
