/*
 * Message pairing a player id with an int ChatStrId, both required varints; no text travels in
 * this message.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcChatCommonStr")]
  public class ProStcChatCommonStr : global::ProtoBuf.IExtensible
  {
		public ProStcChatCommonStr() {}
		
    private int _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    /// <summary>
    /// ChatStrId is only a number here; this class neither bounds nor checks it, whereas
    /// ProStcChatStr carries free text instead.
    /// </summary>
    private int _ChatStrId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ChatStrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ChatStrId
    {
      get { return _ChatStrId; }
      set { _ChatStrId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
