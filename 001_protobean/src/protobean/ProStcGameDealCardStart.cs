/*
 * Defines a protobuf-net message with an unpacked MyCards int list at tag 1, followed by five
 * required ints at tags 2 to 6: DealSeatId, CardStartSeatId, CardStartIndex, Point and Point2. The
 * required ints are written on every serialization, so a field that was never set goes out as an
 * explicit 0.
 */
namespace protobean
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameDealCardStart")]
	public class ProStcGameDealCardStart : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Getter-only, so fill it in place. Each card goes under its own tag 1, so five cards of
		/// value 3 cost ten bytes: one key byte and one value byte each.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _MyCards = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"MyCards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> MyCards
		{
			get { return _MyCards; }
		}
  
		private int _DealSeatId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DealSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DealSeatId
		{
			get { return _DealSeatId; }
			set { _DealSeatId = value; }
		}
		private int _CardStartSeatId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CardStartSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CardStartSeatId
		{
			get { return _CardStartSeatId; }
			set { _CardStartSeatId = value; }
		}
		private int _CardStartIndex;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"CardStartIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CardStartIndex
		{
			get { return _CardStartIndex; }
			set { _CardStartIndex = value; }
		}
		/// <summary>
		/// Point and Point2 are independent required ints; this class places no range on either.
		/// </summary>
		private int _Point;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Point
		{
			get { return _Point; }
			set { _Point = value; }
		}
		private int _Point2;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Point2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Point2
		{
			get { return _Point2; }
			set { _Point2 = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
