/*
 * Message with a seat, a card and a type, as in ProStcBroadUserThreeCard, plus a list of per-seat
 * ProGangWinLoss amounts under tag 4.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserThreeCardSettle")]
  public class ProStcBroadUserThreeCardSettle : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserThreeCardSettle() {}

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
    private int _Type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    /// The list is readonly and created with the object, so WinLossList is never null. protobuf-net
    /// fills it by appending one element per tag-4 entry, and an empty list writes nothing, so a
    /// reader cannot tell it from an absent one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProGangWinLoss> _WinLossList = new global::System.Collections.Generic.List<global::protobean.ProGangWinLoss>();
    /// <summary>
    /// Each ProGangWinLoss is embedded length-prefixed: an entry for seat 2 with WinLoss 100
    /// becomes 0x22 0x04 0x08 0x02 0x10 0x64.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"WinLossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProGangWinLoss> WinLossList
    {
      get { return _WinLossList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
