/*
 * Message carrying a player id and a free-text chat string, unlike ProStcChatCommonStr, which
 * sends only an int.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcChatStr")]
  public class ProStcChatStr : global::ProtoBuf.IExtensible
  {
		public ProStcChatStr() {}
		
    private int _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId; }
      set { _PlayerId = value; }
    }
    /// <summary>
    /// ChatStr is length-prefixed UTF-8 under key byte 0x12, so a five-character ASCII message
    /// costs seven bytes for this field; multi-byte characters raise the length.
    /// </summary>
    private string _ChatStr;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ChatStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ChatStr
    {
      get { return _ChatStr; }
      set { _ChatStr = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
