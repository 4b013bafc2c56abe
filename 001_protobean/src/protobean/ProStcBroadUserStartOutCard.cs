/*
 * One-field message naming a seat; because IsRequired is set, a SeatId of 0 is still written, and
 * seat 3 encodes as the two bytes 0x08 0x03.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserStartOutCard")]
  public class ProStcBroadUserStartOutCard : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserStartOutCard() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// Unknown fields read by protobuf-net are kept here so they survive re-serialization; the
    /// store is created through the ref only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
