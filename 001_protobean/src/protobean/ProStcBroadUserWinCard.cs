/*
 * Message carrying only a list of ProWinLoss results under tag 1; with an empty list and no stored
 * extension it serializes to zero bytes.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserWinCard")]
  public class ProStcBroadUserWinCard : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserWinCard() {}

    /// <summary>
    /// Readonly and never null; deserialization appends, so merging into an existing instance adds
    /// to the entries already present rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProWinLoss> _WinLossList = new global::System.Collections.Generic.List<global::protobean.ProWinLoss>();
    [global::ProtoBuf.ProtoMember(1, Name=@"WinLossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProWinLoss> WinLossList
    {
      get { return _WinLossList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
