/*
 * Declares protobuf-net message classes: each maps numbered ProtoMember tags to properties, and
 * those tag numbers are all that identify a field on the wire. Some messages nest others. The
 * game-end message carries per-player results, seat records and an optional BuyHorseWinLossInfo,
 * which carries its own records. The history message holds GameCountInfo entries, and each of
 * those holds per-player entries. The touch-card message carries a list of ProWaitActionBean.
 * protobuf-net sets scalar fields through setters and fills the getter-only lists by adding to
 * them. Each instance keeps its own lazily created extension buffer for tags it does not declare,
 * and no state is shared between instances.
 */
namespace protobean
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameEnd")]
  public partial class ProStcGameEnd : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// PlayerInfoList is readonly and has no setter, so protobuf-net fills it by adding to the
    /// existing list. Deserializing into an instance that already holds entries appends to them
    /// rather than replacing them, and an empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProGameEndPlayerInfo> _PlayerInfoList = new global::System.Collections.Generic.List<global::protobean.ProGameEndPlayerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"PlayerInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProGameEndPlayerInfo> PlayerInfoList
    {
      get { return _PlayerInfoList; }
    }
  
    /// <summary>
    /// Records sits at tag 2 in the default nested-message format. Each ProSeatWinLossRecord goes
    /// out as its own length-delimited tag-2 entry in list order and is read back in that same
    /// order. Duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> _Records = new global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> Records
    {
      get { return _Records; }
    }
  
    /// <summary>
    /// BuyHorseInfo starts null and is optional, so nothing is written while it is null. A reader
    /// gets null whenever the sender left it unset, and must check for null before reading
    /// BuyHorseCard or Records from it.
    /// </summary>
    private global::protobean.BuyHorseWinLossInfo _BuyHorseInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"BuyHorseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::protobean.BuyHorseWinLossInfo BuyHorseInfo
    {
      get { return _BuyHorseInfo; }
      set { _BuyHorseInfo = value; }
    }
    /// <summary>
    /// This SeatId is optional with a default of 0, and protobuf-net skips a field that holds its
    /// declared default. A receiver therefore reads 0 both when seat 0 was sent and when the field
    /// was absent.
    /// </summary>
    private int _SeatId = default(int);
    /// <summary>
    /// TwosComplement is plain varint encoding: a seat number from 0 to 127 takes one byte after
    /// the tag, but any negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// Stays null until the library asks for it with createIfMissing true. It then holds any fields
    /// whose tags this class does not declare, so those fields survive a read followed by a rewrite
    /// instead of being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface member, reached through IExtensible rather than through the
    /// class. The field is passed by ref so that Extensible.GetExtensionObject can create the
    /// buffer on first need and store it back into this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProGameEndPlayerInfo")]
  public partial class ProGameEndPlayerInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unlike the optional SeatId on ProStcGameEnd, this one is required, so it is written even
    /// when it is 0. Tags 1 to 7 must match the other end: renaming a property leaves the wire
    /// unchanged, but changing a tag number or DataFormat breaks decoding.
    /// </summary>
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// WinLossChip and TotalChip are 64-bit longs. Under TwosComplement a negative value such as
    /// -500 costs ten bytes after the tag, while 500 costs two.
    /// </summary>
    private long _WinLossChip;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinLossChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long WinLossChip
    {
      get { return _WinLossChip; }
      set { _WinLossChip = value; }
    }
    private long _TotalChip;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TotalChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long TotalChip
    {
      get { return _TotalChip; }
      set { _TotalChip = value; }
    }
  
    /// <summary>
    /// Card is a repeated int that is not packed, so each element is written as its own tag-4
    /// varint. For example, three cards of value 5 produce three tag bytes and three one-byte
    /// values. Order and duplicates are kept, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _Card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> Card
    {
      get { return _Card; }
    }
  
    /// <summary>
    /// Extend has no initializer, so it is null on a fresh instance and stays null after decoding
    /// if the sender never included it. Readers should check for null before using the string.
    /// </summary>
    private string _Extend;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Extend
    {
      get { return _Extend; }
      set { _Extend = value; }
    }
    /// <summary>
    /// BuyHorseCard and BuyHorseIndex are optional with a default of 0, so a value of 0 is never
    /// sent. After decoding, 0 means either sent as 0 or not sent, and the two cases cannot be told
    /// apart.
    /// </summary>
    private int _BuyHorseCard = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"BuyHorseCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BuyHorseCard
    {
      get { return _BuyHorseCard; }
      set { _BuyHorseCard = value; }
    }
    private int _BuyHorseIndex = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"BuyHorseIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int BuyHorseIndex
    {
      get { return _BuyHorseIndex; }
      set { _BuyHorseIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyHorseWinLossInfo")]
  public partial class BuyHorseWinLossInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both scalars in this type are required and always written. Its Records list reuses
    /// ProSeatWinLossRecord but sits at tag 3, not tag 2 as in ProStcGameEnd, because tag numbers
    /// belong to each message separately.
    /// </summary>
    private int _BuyHorseCard;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BuyHorseCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BuyHorseCard
    {
      get { return _BuyHorseCard; }
      set { _BuyHorseCard = value; }
    }
    private int _BuyHorseSeatId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BuyHorseSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BuyHorseSeatId
    {
      get { return _BuyHorseSeatId; }
      set { _BuyHorseSeatId = value; }
    }
  
    /// <summary>
    /// These records nest two levels down when this object is carried in
    /// ProStcGameEnd.BuyHorseInfo. An empty list adds no bytes to that nested message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> _Records = new global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> Records
    {
      get { return _Records; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameReadyStart")]
  public partial class ProStcGameReadyStart : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ReadySeatID is a getter-only repeated int. If it is empty, this message encodes to zero
    /// bytes, so an empty list and a message that was never filled look the same to a reader.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ReadySeatID = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ReadySeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ReadySeatID
    {
      get { return _ReadySeatID; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGift")]
  public partial class ProStcGift : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// PlayerId, BePlayerId and GiftId are required, so each one goes on the wire even when it
    /// holds 0.
    /// </summary>
    private int _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    private int _BePlayerId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BePlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BePlayerId
    {
      get { return _BePlayerId; }
      set { _BePlayerId = value; }
    }
    private int _GiftId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GiftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GiftId
    {
      get { return _GiftId; }
      set { _GiftId = value; }
    }
    /// <summary>
    /// EndChip and GiftCount are optional with a default of 0 and are skipped whenever they equal
    /// 0. A reader sees 0 for both "sent as zero" and "not sent".
    /// </summary>
    private long _EndChip = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"EndChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long EndChip
    {
      get { return _EndChip; }
      set { _EndChip = value; }
    }
    private int _GiftCount = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"GiftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int GiftCount
    {
      get { return _GiftCount; }
      set { _GiftCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcHeart")]
  public partial class ProStcHeart : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TimeStamp is a required long and is always written. This class fixes neither its unit nor
    /// its epoch, so both ends must agree on them elsewhere.
    /// </summary>
    private long _TimeStamp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long TimeStamp
    {
      get { return _TimeStamp; }
      set { _TimeStamp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProcStcHistoryInfo")]
  public partial class ProcStcHistoryInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ui is optional with a default of 0 and is left off the wire when it is 0. Its lowercase name
    /// does not affect encoding, since only tag 1 identifies it.
    /// </summary>
    private int _ui = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ui", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ui
    {
      get { return _ui; }
      set { _ui = value; }
    }
  
    /// <summary>
    /// Each GameCountInfo in historyInfo holds its own infoList of PlayerHistoryGameInfo, forming a
    /// two-level tree. Decoding therefore allocates one list per entry, and every list starts
    /// empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.GameCountInfo> _historyInfo = new global::System.Collections.Generic.List<global::protobean.GameCountInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"historyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.GameCountInfo> historyInfo
    {
      get { return _historyInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerHistoryGameInfo")]
  public partial class PlayerHistoryGameInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// uid and WinLossChip are both required ints and are written even when they are 0.
    /// </summary>
    private int _uid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// WinLossChip is a 32-bit int in this type, while the game-end and match-end player types
    /// declare it as long. Values placed here must fit the int range.
    /// </summary>
    private int _WinLossChip;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinLossChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinLossChip
    {
      get { return _WinLossChip; }
      set { _WinLossChip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCountInfo")]
  public partial class GameCountInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Count is required and always written, even when it is 0. The list and timeStamp that follow
    /// are optional, so an entry can arrive holding only Count.
    /// </summary>
    private int _Count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Count
    {
      get { return _Count; }
      set { _Count = value; }
    }
  
    /// <summary>
    /// infoList is getter-only, so it is filled by adding to it. Decoding into an instance that
    /// already holds entries appends the new ones after the old.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.PlayerHistoryGameInfo> _infoList = new global::System.Collections.Generic.List<global::protobean.PlayerHistoryGameInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.PlayerHistoryGameInfo> infoList
    {
      get { return _infoList; }
    }
  
    /// <summary>
    /// timeStamp is optional with a default of 0 and is omitted whenever it equals 0.
    /// </summary>
    private long _timeStamp = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"timeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long timeStamp
    {
      get { return _timeStamp; }
      set { _timeStamp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcHostingOperator")]
  public partial class ProStcHostingOperator : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Operator and SeatId are both required ints, always written, and carried as whatever integers
    /// the sender set. This class does not limit their ranges.
    /// </summary>
    private int _Operator;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Operator", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Operator
    {
      get { return _Operator; }
      set { _Operator = value; }
    }
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcLoginConflict")]
  public partial class ProStcLoginConflict : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ProStcLoginConflict declares no fields, so a fresh instance serializes to zero bytes. Any
    /// fields it receives go into the extension buffer below instead of being lost.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcLoginSuccess")]
  public partial class ProStcLoginSuccess : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All ten fields of ProStcLoginSuccess are required and always written. The five timeout
    /// values and the three chip values are 32-bit ints encoded as varints, so values up to 127
    /// cost one byte each.
    /// </summary>
    private int _tableType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tableType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tableType
    {
      get { return _tableType; }
      set { _tableType = value; }
    }
    private int _changeCardTimeOut;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"changeCardTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int changeCardTimeOut
    {
      get { return _changeCardTimeOut; }
      set { _changeCardTimeOut = value; }
    }
    private int _checkCardTimeOut;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"checkCardTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int checkCardTimeOut
    {
      get { return _checkCardTimeOut; }
      set { _checkCardTimeOut = value; }
    }
    private int _outCardTimeOut;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"outCardTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int outCardTimeOut
    {
      get { return _outCardTimeOut; }
      set { _outCardTimeOut = value; }
    }
    private int _waitCardTimeOut;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"waitCardTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int waitCardTimeOut
    {
      get { return _waitCardTimeOut; }
      set { _waitCardTimeOut = value; }
    }
    private int _readyTimeOut;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"readyTimeOut", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int readyTimeOut
    {
      get { return _readyTimeOut; }
      set { _readyTimeOut = value; }
    }
    private int _baseChip;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"baseChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int baseChip
    {
      get { return _baseChip; }
      set { _baseChip = value; }
    }
    private int _takeChip;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"takeChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int takeChip
    {
      get { return _takeChip; }
      set { _takeChip = value; }
    }
    private int _readyChip;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"readyChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int readyChip
    {
      get { return _readyChip; }
      set { _readyChip = value; }
    }
    /// <summary>
    /// tableOther is a required string but has no initializer, so it stays null on a fresh instance
    /// until it is assigned. It also stays null after decoding a payload that lacks tag 10.
    /// </summary>
    private string _tableOther;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"tableOther", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tableOther
    {
      get { return _tableOther; }
      set { _tableOther = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcLogoutSuccess")]
  public partial class ProStcLogoutSuccess : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Like ProStcLoginConflict, this type declares no fields and carries only extension data, if
    /// any arrives.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcMatchEnd")]
  public partial class ProStcMatchEnd : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// PlayerInfoList holds ProMatchEndPlayerInfo entries at tag 1. Unlike ProStcGameEnd, this
    /// message has no records, no buy-horse data and no seat id.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProMatchEndPlayerInfo> _PlayerInfoList = new global::System.Collections.Generic.List<global::protobean.ProMatchEndPlayerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"PlayerInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProMatchEndPlayerInfo> PlayerInfoList
    {
      get { return _PlayerInfoList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProMatchEndPlayerInfo")]
  public partial class ProMatchEndPlayerInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SeatId, WinLossChip and TotalChip have the same tags and types as in ProGameEndPlayerInfo.
    /// The two types still differ on the wire, because Extend comes after them at a different tag.
    /// </summary>
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private long _WinLossChip;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinLossChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long WinLossChip
    {
      get { return _WinLossChip; }
      set { _WinLossChip = value; }
    }
    private long _TotalChip;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TotalChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long TotalChip
    {
      get { return _TotalChip; }
      set { _TotalChip = value; }
    }
    /// <summary>
    /// Here Extend is tag 4, while in ProGameEndPlayerInfo tag 4 is the Card list and Extend is tag
    /// 5. Decoding one player type's bytes as the other would put data in the wrong fields.
    /// </summary>
    private string _Extend;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Extend
    {
      get { return _Extend; }
      set { _Extend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcMatchNewRound")]
  public partial class ProStcMatchNewRound : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Round and Extend are both required. Extend is null on a fresh instance, so set it before
    /// sending if the receiver expects a string.
    /// </summary>
    private int _Round;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Round
    {
      get { return _Round; }
      set { _Round = value; }
    }
    private string _Extend;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Extend
    {
      get { return _Extend; }
      set { _Extend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcNetBlocking")]
  public partial class ProStcNetBlocking : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// seatId is lowercase here while other messages spell it SeatId. Property names have no effect
    /// on encoding, so only tag 1 matters to the other end.
    /// </summary>
    private int _seatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seatId
    {
      get { return _seatId; }
      set { _seatId = value; }
    }
    /// <summary>
    /// NetState is a required int and is always written, even when it is 0.
    /// </summary>
    private int _NetState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NetState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int NetState
    {
      get { return _NetState; }
      set { _NetState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcNotifyUserTouchCard")]
  public partial class ProStcNotifyUserTouchCard : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SeatId at tag 1 and Card at tag 2 are required single ints. They differ from the Card list
    /// in ProGameEndPlayerInfo, which is repeated.
    /// </summary>
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private int _Card;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Card
    {
      get { return _Card; }
      set { _Card = value; }
    }
  
    /// <summary>
    /// ActionList is getter-only and may be empty. Each ProWaitActionBean is written as its own
    /// length-delimited tag-3 entry, and the list keeps its order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProWaitActionBean> _ActionList = new global::System.Collections.Generic.List<global::protobean.ProWaitActionBean>();
    [global::ProtoBuf.ProtoMember(3, Name=@"ActionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProWaitActionBean> ActionList
    {
      get { return _ActionList; }
    }
  
    /// <summary>
    /// MustWin and IsAfterGang are ints, not bools, so any integer the sender sets reaches the
    /// reader unchanged. Both are required and written even at 0.
    /// </summary>
    private int _MustWin;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"MustWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MustWin
    {
      get { return _MustWin; }
      set { _MustWin = value; }
    }
    private int _IsAfterGang;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"IsAfterGang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int IsAfterGang
    {
      get { return _IsAfterGang; }
      set { _IsAfterGang = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcOpenChest")]
  public partial class ProStcOpenChest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// RewardType is a 32-bit int and RewardValue a 64-bit long. Both are required, so a zero
    /// reward is still sent explicitly.
    /// </summary>
    private int _RewardType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RewardType
    {
      get { return _RewardType; }
      set { _RewardType = value; }
    }
    private long _RewardValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RewardValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long RewardValue
    {
      get { return _RewardValue; }
      set { _RewardValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcReqDestroyTable")]
  public partial class ProStcReqDestroyTable : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The single required PlayerId is written even at 0, so a decoded message always contains tag
    /// 1 if the sender used this contract.
    /// </summary>
    private int _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcReqWinLossRecord")]
  public partial class ProStcReqWinLossRecord : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Records is the only field here and uses the same ProSeatWinLossRecord type as ProStcGameEnd
    /// and BuyHorseWinLossInfo, this time at tag 1. An empty list encodes to zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> _Records = new global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"Records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProSeatWinLossRecord> Records
    {
      get { return _Records; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcRespDestroyTable")]
  public partial class ProStcRespDestroyTable : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// FirePlayerId, AgreePlayerId and Agree are all required ints. Agree is carried as an integer,
    /// not a bool, so the reader receives exactly the number that was sent.
    /// </summary>
    private int _FirePlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FirePlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int FirePlayerId
    {
      get { return _FirePlayerId; }
      set { _FirePlayerId = value; }
    }
    private int _AgreePlayerId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AgreePlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AgreePlayerId
    {
      get { return _AgreePlayerId; }
      set { _AgreePlayerId = value; }
    }
    private int _Agree;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Agree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Agree
    {
      get { return _Agree; }
      set { _Agree = value; }
    }
    /// <summary>
    /// As in every class here, this buffer belongs to this instance alone and is not shared between
    /// messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
