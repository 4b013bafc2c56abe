/*
 * Defines the largest protobuf-net message here, describing one player at a table. It holds
 * identity and balance fields, state ints, unpacked int lists of cards, and lists of the nested
 * ProPengInfo, ProPaoInfo, ProGangInfo, ProSelfDuiInfo, ProSelfGangInfo, ProSelfHuInfo and
 * ProWaitActionBean messages. Nested lists are written as length-prefixed sub-messages, so
 * changing one of those types changes what this message carries. Every scalar and string field
 * from tag 1 to 26 is required and written each time; only BuyHorseCardIndex at tag 27 is
 * optional.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProTablePlayerInfo")]
	public class ProTablePlayerInfo : global::ProtoBuf.IExtensible
	{
		private int _Uid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Uid
		{
			get { return _Uid; }
			set { _Uid = value; }
		}
		private int _SeatId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SeatId
		{
			get { return _SeatId; }
			set { _SeatId = value; }
		}
		/// <summary>
		/// Coin is a 64-bit long while Gem is a 32-bit int; both use signed varints, so a negative
		/// value in either costs ten bytes.
		/// </summary>
		private long _Coin;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long Coin
		{
			get { return _Coin; }
			set { _Coin = value; }
		}
		private int _Gem;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Gem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Gem
		{
			get { return _Gem; }
			set { _Gem = value; }
		}
		private int _Sex;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Sex
		{
			get { return _Sex; }
			set { _Sex = value; }
		}
		/// <summary>
		/// Required strings are left null unless assigned; only the tag number, here 6, reaches the
		/// wire, not the Name text in the attribute.
		/// </summary>
		private string _Name;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		/// <summary>
		/// This class treats the value as an opaque string and does no format check.
		/// </summary>
		private string _PicUrl;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"PicUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string PicUrl
		{
			get { return _PicUrl; }
			set { _PicUrl = value; }
		}
		private int _VLevel;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"VLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int VLevel
		{
			get { return _VLevel; }
			set { _VLevel = value; }
		}
		private int _VType;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"VType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int VType
		{
			get { return _VType; }
			set { _VType = value; }
		}
		private int _PlayerState;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"PlayerState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerState
		{
			get { return _PlayerState; }
			set { _PlayerState = value; }
		}
		/// <summary>
		/// An int rather than a bool, so any integer passes through; this class does not restrict
		/// it to 0 or 1.
		/// </summary>
		private int _IsOffline;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"IsOffline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsOffline
		{
			get { return _IsOffline; }
			set { _IsOffline = value; }
		}
		/// <summary>
		/// Getter-only list: callers add to it in place, and a deserialized message appends its
		/// values here; each entry is written under its own tag 12.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _CardChange = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(12, Name=@"CardChange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> CardChange
		{
			get { return _CardChange; }
		}
  
		private int _CheckType;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"CheckType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CheckType
		{
			get { return _CheckType; }
			set { _CheckType = value; }
		}
		/// <summary>
		/// Each ProPengInfo is written as a length-prefixed sub-message under tag 14, and an empty
		/// list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ProPengInfo> _PengInfoList = new global::System.Collections.Generic.List<ProPengInfo>();
		[global::ProtoBuf.ProtoMember(14, Name=@"PengInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProPengInfo> PengInfoList
		{
			get { return _PengInfoList; }
		}
  
		private readonly global::System.Collections.Generic.List<ProPaoInfo> _PaoInfoList = new global::System.Collections.Generic.List<ProPaoInfo>();
		[global::ProtoBuf.ProtoMember(15, Name=@"PaoInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProPaoInfo> PaoInfoList
		{
			get { return _PaoInfoList; }
		}
  
		private readonly global::System.Collections.Generic.List<ProGangInfo> _GangInfoList = new global::System.Collections.Generic.List<ProGangInfo>();
		[global::ProtoBuf.ProtoMember(16, Name=@"GangInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProGangInfo> GangInfoList
		{
			get { return _GangInfoList; }
		}
  
		/// <summary>
		/// CardsCount is a separate required int; this class does not compute it from CardHands or
		/// check that the two agree.
		/// </summary>
		private int _CardsCount;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"CardsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CardsCount
		{
			get { return _CardsCount; }
			set { _CardsCount = value; }
		}
		/// <summary>
		/// Tags 16 and above need a two-byte key, so each card value from 0 to 127 in CardHands or
		/// CardOut costs three bytes, against two per entry in CardChange at tag 12.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _CardHands = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(18, Name=@"CardHands", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> CardHands
		{
			get { return _CardHands; }
		}
  
		private readonly global::System.Collections.Generic.List<int> _CardOut = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(19, Name=@"CardOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> CardOut
		{
			get { return _CardOut; }
		}
  
		/// <summary>
		/// These three lists each hold a different nested type written as its own sub-message;
		/// their elements carry Card values too, and nothing here keeps those consistent with
		/// CardHands.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ProSelfDuiInfo> _SelfDuiInfoList = new global::System.Collections.Generic.List<ProSelfDuiInfo>();
		[global::ProtoBuf.ProtoMember(20, Name=@"SelfDuiInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProSelfDuiInfo> SelfDuiInfoList
		{
			get { return _SelfDuiInfoList; }
		}
  
		private readonly global::System.Collections.Generic.List<ProSelfGangInfo> _SelfGangInfoList = new global::System.Collections.Generic.List<ProSelfGangInfo>();
		[global::ProtoBuf.ProtoMember(21, Name=@"SelfGangInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProSelfGangInfo> SelfGangInfoList
		{
			get { return _SelfGangInfoList; }
		}
  
		private readonly global::System.Collections.Generic.List<ProSelfHuInfo> _SelfHuInfoList = new global::System.Collections.Generic.List<ProSelfHuInfo>();
		[global::ProtoBuf.ProtoMember(22, Name=@"SelfHuInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProSelfHuInfo> SelfHuInfoList
		{
			get { return _SelfHuInfoList; }
		}
  
		/// <summary>
		/// Items are written as length-prefixed sub-messages under tag 23; like the other lists,
		/// this one can only be changed in place.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ProWaitActionBean> _WaitActionList = new global::System.Collections.Generic.List<ProWaitActionBean>();
		[global::ProtoBuf.ProtoMember(23, Name=@"WaitActionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ProWaitActionBean> WaitActionList
		{
			get { return _WaitActionList; }
		}
  
		/// <summary>
		/// MustWin and IsLosting are ints, not bools, and any integer value is carried unchanged.
		/// </summary>
		private int _MustWin;
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name = @"MustWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MustWin
		{
			get { return _MustWin; }
			set { _MustWin = value; }
		}
		private int _IsLosting;
		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"IsLosting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsLosting
		{
			get { return _IsLosting; }
			set { _IsLosting = value; }
		}
		/// <summary>
		/// Required string at tag 26, null until assigned, like Name and PicUrl.
		/// </summary>
		private string _Extend;
		[global::ProtoBuf.ProtoMember(26, IsRequired = true, Name = @"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Extend
		{
			get { return _Extend; }
			set { _Extend = value; }
		}
		/// <summary>
		/// The only optional member: a value of 0 is left out of the output, and a message with no
		/// tag 27 reads back as 0, so senders that never set it add no bytes.
		/// </summary>
		private int _BuyHorseCardIndex = default(int);
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"BuyHorseCardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int BuyHorseCardIndex
		{
			get { return _BuyHorseCardIndex; }
			set { _BuyHorseCardIndex = value; }
		}
		/// <summary>
		/// Stores any tags that arrive on the wire but are not declared above, so they are written
		/// back when the object is serialized again; the helper creates it only when
		/// createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
