/*
 * Message reporting a seat with an int CardType; both are required, so each is written even when
 * 0.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcCheckCardSuccess")]
  public class ProStcCheckCardSuccess : global::ProtoBuf.IExtensible
  {
		public ProStcCheckCardSuccess() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// CardType is an unchecked int code with no set of values defined in this class; seat 1 with
    /// CardType 4 encodes as 0x08 0x01 0x10 0x04.
    /// </summary>
    private int _CardType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CardType
    {
      get { return _CardType; }
      set { _CardType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
