/*
 * Message listing ProWaitActionBean entries under tag 1 together with a required MustWin int under
 * tag 2.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadWaitCard")]
  public class ProStcBroadWaitCard : global::ProtoBuf.IExtensible
  {
		public ProStcBroadWaitCard() {}

    /// <summary>
    /// Fields are written in tag order, so the action entries come before MustWin, each as its own
    /// length-prefixed tag-1 record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::protobean.ProWaitActionBean> _ActionList = new global::System.Collections.Generic.List<global::protobean.ProWaitActionBean>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ActionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::protobean.ProWaitActionBean> ActionList
    {
      get { return _ActionList; }
    }

    /// <summary>
    /// MustWin is an int, not a bool, so any value passes through; because it is required, 0 is
    /// still written as 0x10 0x00.
    /// </summary>
    private int _MustWin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MustWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MustWin
    {
      get { return _MustWin; }
      set { _MustWin = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
