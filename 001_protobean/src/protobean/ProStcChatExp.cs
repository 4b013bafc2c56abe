/*
 * Message with the same two-int shape as ProStcChatCommonStr: a required player id plus a
 * ChatExpId under tag 2.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcChatExp")]
  public class ProStcChatExp : global::ProtoBuf.IExtensible
  {
		public ProStcChatExp() {}
		
    private int _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    /// <summary>
    /// Both fields are required, so player 7 with ChatExpId 0 still serializes to four bytes: 0x08
    /// 0x07 0x10 0x00.
    /// </summary>
    private int _ChatExpId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ChatExpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ChatExpId
    {
      get { return _ChatExpId; }
      set { _ChatExpId = value; }
    }
    /// <summary>
    /// Tags other than 1 and 2 read in are kept here for re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
