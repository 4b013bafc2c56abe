/*
 * Carries one seat's win or loss amount as a protobuf-net message and is the element type of
 * ProStcBroadUserThreeCardSettle.WinLossList, where each entry is written as its own embedded
 * message under tag 4.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProGangWinLoss")]
  public class ProGangWinLoss : global::ProtoBuf.IExtensible
  {
		public ProGangWinLoss() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private long _WinLoss;
    /// <summary>
    /// WinLoss is a long with two's-complement varint encoding, so a negative amount such as -500
    /// always occupies ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WinLoss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long WinLoss
    {
      get { return _WinLoss; }
      set { _WinLoss = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
