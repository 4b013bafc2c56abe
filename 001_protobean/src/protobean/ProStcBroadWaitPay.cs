/*
 * Message carrying only a list of seat ids under tag 1.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadWaitPay")]
  public class ProStcBroadWaitPay : global::ProtoBuf.IExtensible
  {
		public ProStcBroadWaitPay() {}
		
    /// <summary>
    /// The ints are written unpacked, each with its own key, so seats [0, 2] encode as 0x08 0x00
    /// 0x08 0x02; duplicates are kept as they are, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _SeatIdList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"SeatIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> SeatIdList
    {
      get { return _SeatIdList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
