/*
 * Message pairing one seat with a list of card ints; the list may hold any number of cards,
 * including none.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcChangeCardSuccess")]
  public class ProStcChangeCardSuccess : global::ProtoBuf.IExtensible
  {
		public ProStcChangeCardSuccess() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// Like the other repeated ints here, Card is unpacked, so each card costs a key byte 0x10 plus
    /// its varint, and entries keep their order through a round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _Card = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> Card
    {
      get { return _Card; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
