/*
 * Message of four required ints (a seat, a card value, a type code and a second seat), all encoded
 * as plain varints under tags 1 to 4.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserThreeCard")]
  public class ProStcBroadUserThreeCard : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserThreeCard() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// Card and Type are plain ints; nothing in this class checks their range, so any int
    /// round-trips unchanged, including negatives, which take ten bytes.
    /// </summary>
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
    /// OtherSeatId is also required, so a sender using this class always writes it under key byte
    /// 0x20, even when it is 0.
    /// </summary>
    private int _OtherSeatId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"OtherSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int OtherSeatId
    {
      get { return _OtherSeatId; }
      set { _OtherSeatId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
