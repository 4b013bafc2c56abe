/*
 * Defines a protobuf-net message made of two unpacked int lists, SeatId at tag 1 and CardType at
 * tag 2.
 */
namespace protobean
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameCheckCardEnd")]
	public class ProStcGameCheckCardEnd : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Both lists are independent repeated fields: nothing here keeps their counts equal, and
		/// an empty list writes nothing, so a message with both lists empty is zero bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _SeatId = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> SeatId
		{
			get { return _SeatId; }
		}
  
		private readonly global::System.Collections.Generic.List<int> _CardType = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"CardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> CardType
		{
			get { return _CardType; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
