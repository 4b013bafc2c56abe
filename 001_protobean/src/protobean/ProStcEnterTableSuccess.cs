/*
 * Message describing a table snapshot: a seat id, the table id and state, the seated players, a
 * vote record, bet and card seat ids with their counters, two point values, a game count and
 * per-seat records. Sixteen of its fields are required and written on every serialization, while
 * Users and Records are repeated and may be empty. Nested ProTablePlayerInfo, DestroyVoteInfo and
 * ProSeatWinLossRecord values are embedded as length-prefixed messages of their own contracts.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcEnterTableSuccess")]
  public class ProStcEnterTableSuccess : global::ProtoBuf.IExtensible
  {
		public ProStcEnterTableSuccess() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private int _TableId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TableId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TableId
    {
      get { return _TableId; }
      set { _TableId = value; }
    }
    /// <summary>
    /// Users is readonly and never null; each player is one length-prefixed tag-3 entry, appended
    /// in wire order on read, and an empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProTablePlayerInfo> _Users = new global::System.Collections.Generic.List<global::protobean.ProTablePlayerInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProTablePlayerInfo> Users
    {
      get { return _Users; }
    }

    /// <summary>
    /// TableOther is an opaque string that this class does not parse; it is written under key byte
    /// 0x22 as length-prefixed UTF-8.
    /// </summary>
    private string _TableOther;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TableOther", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string TableOther
    {
      get { return _TableOther; }
      set { _TableOther = value; }
    }
    private int _TableState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TableState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TableState
    {
      get { return _TableState; }
      set { _TableState = value; }
    }
    /// <summary>
    /// VoteInfo is a reference to a nested DestroyVoteInfo, so it is null after construction until
    /// it is set or read; it is embedded under tag 6 as its own length-prefixed message.
    /// </summary>
    private global::protobean.DestroyVoteInfo _VoteInfo;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"VoteInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::protobean.DestroyVoteInfo VoteInfo
    {
      get { return _VoteInfo; }
      set { _VoteInfo = value; }
    }
    /// <summary>
    /// CurrentBetSeatId and PreBetSeatId hold seat ids as plain ints; nothing here ties them to the
    /// seats listed in Users.
    /// </summary>
    private int _CurrentBetSeatId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"CurrentBetSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CurrentBetSeatId
    {
      get { return _CurrentBetSeatId; }
      set { _CurrentBetSeatId = value; }
    }
    /// <summary>
    /// CurrentStateGoneTime is an int with no unit stated here; because it is required, it is
    /// written even when 0.
    /// </summary>
    private int _CurrentStateGoneTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"CurrentStateGoneTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CurrentStateGoneTime
    {
      get { return _CurrentStateGoneTime; }
      set { _CurrentStateGoneTime = value; }
    }
    private int _PreBetSeatId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"PreBetSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PreBetSeatId
    {
      get { return _PreBetSeatId; }
      set { _PreBetSeatId = value; }
    }
    /// <summary>
    /// PreCard is a single card value held as an int, whereas ProStcChangeCardSuccess sends cards
    /// as a list.
    /// </summary>
    private int _PreCard;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"PreCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PreCard
    {
      get { return _PreCard; }
      set { _PreCard = value; }
    }
    /// <summary>
    /// CardCount is sent as its own field and is not derived from any list in this message.
    /// </summary>
    private int _CardCount;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"CardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CardCount
    {
      get { return _CardCount; }
      set { _CardCount = value; }
    }
    private int _DealSeatId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"DealSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DealSeatId
    {
      get { return _DealSeatId; }
      set { _DealSeatId = value; }
    }
    /// <summary>
    /// CardStartSeatId and CardStartIndex are independent ints under tags 13 and 14; nothing here
    /// keeps them in range.
    /// </summary>
    private int _CardStartSeatId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"CardStartSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CardStartSeatId
    {
      get { return _CardStartSeatId; }
      set { _CardStartSeatId = value; }
    }
    private int _CardStartIndex;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"CardStartIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CardStartIndex
    {
      get { return _CardStartIndex; }
      set { _CardStartIndex = value; }
    }
    private int _PointOne;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"PointOne", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PointOne
    {
      get { return _PointOne; }
      set { _PointOne = value; }
    }
    /// <summary>
    /// From this field on, tags are 16 or above, so each key takes two bytes: PointTwo's key is
    /// 0x80 0x01, since (16 &lt;&lt; 3) | 0 is 128.
    /// </summary>
    private int _PointTwo;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"PointTwo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PointTwo
    {
      get { return _PointTwo; }
      set { _PointTwo = value; }
    }
    private int _CurrentGameCount;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"CurrentGameCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CurrentGameCount
    {
      get { return _CurrentGameCount; }
      set { _CurrentGameCount = value; }
    }
    /// <summary>
    /// Records uses the two-byte key 0x92 0x01 for each length-prefixed ProSeatWinLossRecord entry;
    /// the list is readonly and appended to on read, and an empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> _Records = new global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord>();
    [global::ProtoBuf.ProtoMember(18, Name=@"Records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> Records
    {
      get { return _Records; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
