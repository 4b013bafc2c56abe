/*
 * Two-field message pairing a seat with a card; it shares the first two tags of
 * ProStcBroadUserThreeCard but has no Type or OtherSeatId.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserThreeCardBeGrab")]
  public class ProStcBroadUserThreeCardBeGrab : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserThreeCardBeGrab() {}
		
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
    /// Holds any tags other than 1 and 2 met while reading, so a payload carrying extra fields,
    /// such as one shaped like ProStcBroadUserThreeCard, keeps them on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
