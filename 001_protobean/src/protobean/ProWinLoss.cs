/*
 * Message describing one seat's winning result: the card and its type code, a chip amount, a
 * multiplier, a GiveWinCardUid, four bool flags and an Extend string. Every field is required, so
 * all eleven are written on each serialization. It is the element type of
 * ProStcBroadUserWinCard.WinLossList.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProWinLoss")]
  public class ProWinLoss : global::ProtoBuf.IExtensible
  {
		public ProWinLoss() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private int _WinCard;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinCard
    {
      get { return _WinCard; }
      set { _WinCard = value; }
    }
    private int _WinCardType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WinCardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinCardType
    {
      get { return _WinCardType; }
      set { _WinCardType = value; }
    }
    /// <summary>
    /// SeatWinLossChip is a long varint, so a positive 1000 takes two bytes (0xE8 0x07), but any
    /// negative amount takes ten.
    /// </summary>
    private long _SeatWinLossChip;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SeatWinLossChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long SeatWinLossChip
    {
      get { return _SeatWinLossChip; }
      set { _SeatWinLossChip = value; }
    }
    /// <summary>
    /// WinMulti is sent as its own int; no code here multiplies it into SeatWinLossChip, so this
    /// class does not keep the two consistent.
    /// </summary>
    private int _WinMulti;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"WinMulti", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinMulti
    {
      get { return _WinMulti; }
      set { _WinMulti = value; }
    }
    private int _GiveWinCardUid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"GiveWinCardUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GiveWinCardUid
    {
      get { return _GiveWinCardUid; }
      set { _GiveWinCardUid = value; }
    }
    /// <summary>
    /// The four flags are independent bools, each written as a one-byte varint 0 or 1 after its
    /// key; nothing here stops several of them from being true together.
    /// </summary>
    private bool _IsGrabThree;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"IsGrabThree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsGrabThree
    {
      get { return _IsGrabThree; }
      set { _IsGrabThree = value; }
    }
    private bool _IsAfterThree;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"IsAfterThree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsAfterThree
    {
      get { return _IsAfterThree; }
      set { _IsAfterThree = value; }
    }
    private bool _IsSkyWin;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"IsSkyWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsSkyWin
    {
      get { return _IsSkyWin; }
      set { _IsSkyWin = value; }
    }
    private bool _IsEarthWin;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"IsEarthWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsEarthWin
    {
      get { return _IsEarthWin; }
      set { _IsEarthWin = value; }
    }
    /// <summary>
    /// Extend is a required free-form string under tag 11, written with key byte 0x5A; this class
    /// does not interpret its content.
    /// </summary>
    private string _Extend;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Extend
    {
      get { return _Extend; }
      set { _Extend = value; }
    }
    /// <summary>
    /// Tags other than 1 to 11 met while reading are kept here, so a relayed ProWinLoss retains
    /// them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
