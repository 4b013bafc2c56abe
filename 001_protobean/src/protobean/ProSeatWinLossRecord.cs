/*
 * Defines a protobuf-net message recording one seat's result. It has required ints and a long,
 * four required flags, three unpacked int lists, a required string and two optional trailing
 * fields. Every scalar and string field from tag 1 to 12 is written on each serialization, while
 * tags 14 and 15 are left out when they hold their default. The tag numbers, not the names, define
 * the wire format, so they must stay fixed.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProSeatWinLossRecord")]
	public class ProSeatWinLossRecord : global::ProtoBuf.IExtensible
	{
		private int _WinLossCard;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"WinLossCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int WinLossCard
		{
			get { return _WinLossCard; }
			set { _WinLossCard = value; }
		}
		/// <summary>
		/// A long, so the amount can go beyond the int range; as a signed varint, 100 takes one
		/// byte but -100 always takes ten.
		/// </summary>
		private long _WinLossChip;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinLossChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long WinLossChip
		{
			get { return _WinLossChip; }
			set { _WinLossChip = value; }
		}
		private int _WinType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int WinType
		{
			get { return _WinType; }
			set { _WinType = value; }
		}
		private int _CardType;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"CardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CardType
		{
			get { return _CardType; }
			set { _CardType = value; }
		}
		private int _WinLossMulti;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"WinLossMulti", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int WinLossMulti
		{
			get { return _WinLossMulti; }
			set { _WinLossMulti = value; }
		}
		/// <summary>
		/// The bool flags at tags 6 to 9 are required, so each is written as a one-byte varint 0 or
		/// 1 even when it is false.
		/// </summary>
		private bool _IsAfterThree;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"IsAfterThree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsAfterThree
		{
			get { return _IsAfterThree; }
			set { _IsAfterThree = value; }
		}
		private bool _IsGrabThree;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"IsGrabThree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsGrabThree
		{
			get { return _IsGrabThree; }
			set { _IsGrabThree = value; }
		}
		private bool _IsSkyWin;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"IsSkyWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsSkyWin
		{
			get { return _IsSkyWin; }
			set { _IsSkyWin = value; }
		}
		private bool _IsEarthWin;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"IsEarthWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool IsEarthWin
		{
			get { return _IsEarthWin; }
			set { _IsEarthWin = value; }
		}
		/// <summary>
		/// Getter-only lists: code fills them in place, deserialization appends to them, and each
		/// element is written under its own tag rather than packed.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _OtherSeatId = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(10, Name=@"OtherSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> OtherSeatId
		{
			get { return _OtherSeatId; }
		}
  
		private readonly global::System.Collections.Generic.List<int> _OtherUid = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(11, Name=@"OtherUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> OtherUid
		{
			get { return _OtherUid; }
		}
  
		/// <summary>
		/// Required string at tag 12; the field starts as null and stays so until a caller assigns
		/// it.
		/// </summary>
		private string _Extend;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Extend
		{
			get { return _Extend; }
			set { _Extend = value; }
		}
		private readonly global::System.Collections.Generic.List<int> _BuyHorseSeatId = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(13, Name=@"BuyHorseSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> BuyHorseSeatId
		{
			get { return _BuyHorseSeatId; }
		}
  
		/// <summary>
		/// Optional with DefaultValue 0, so protobuf-net skips the field when it equals 0, and a
		/// message without tag 14 reads back as 0.
		/// </summary>
		private int _GangCount = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"GangCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int GangCount
		{
			get { return _GangCount; }
			set { _GangCount = value; }
		}
		/// <summary>
		/// Same optional pattern as GangCount: false is not written, and a missing tag 15 leaves
		/// the value false.
		/// </summary>
		private bool _IsGangHu = default(bool);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"IsGangHu", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool IsGangHu
		{
			get { return _IsGangHu; }
			set { _IsGangHu = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
