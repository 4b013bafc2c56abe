// The lobby messages of MSG_ID (CsChat.cs). Every field is required, so it is always written;
// strings start as "" so a message is never sent with a null one.
namespace packet {

  /// <summary>
  /// Lobby heartbeat; it carries nothing.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SHeart")]
  public partial class C2SHeart : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net writes no bytes for a contract with no members. If the serializer's output for
    /// the heartbeat comes back empty, GameSocket.Send frames it as the five header bytes behind a
    /// length prefix of 5.
    /// </summary>
    public C2SHeart() {}
    /// <summary>
    /// Holds any fields read from the wire whose tags this contract does not declare, so
    /// protobuf-net can keep them. It stays null until the library asks for the store with
    /// createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Extensible.GetExtensionObject creates the store in that field when createIfMissing is true;
    /// otherwise it returns whatever is there, possibly null. The explicit interface implementation
    /// keeps the method off the class's public members.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Lobby login with the account the web login gave.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SUserLogin")]
  public partial class C2SUserLogin : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds the instance with this constructor, then assigns each field it reads
    /// through the properties below.
    /// </summary>
    public C2SUserLogin() {}

    private int _userID;
    /// <summary>
    /// Tag 1 is a varint. TwosComplement writes the int as it is rather than zigzagged, so userID
    /// 1000 goes out as 0x08 0xE8 0x07, while a negative id takes ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userID
    {
      get { return _userID; }
      set { _userID = value; }
    }

    private string _token = "";
    /// <summary>
    /// Tag 2 is length-delimited: the UTF-8 bytes follow their count, so a token of "abc" is
    /// written as 0x12 0x03 followed by the three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Every message class here repeats this same pair of members, so each instance keeps its own
    /// unknown fields.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Reply to C2SUserLogin (also sent for the tip and offline-message ids).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CUserLogin")]
  public partial class S2CUserLogin : global::ProtoBuf.IExtensible
  {
    public S2CUserLogin() {}

    private ErrNo _result;
    /// <summary>
    /// The result travels as the underlying number of ErrNo in a varint. It is read correctly only
    /// while client and server number ErrNo the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ErrNo result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A chat line sent to a channel.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SChat")]
  public partial class C2SChat : global::ProtoBuf.IExtensible
  {
    public C2SChat() {}

    private ChatChannel _channel;
    /// <summary>
    /// ChatChannel is sent by number in the same way as ErrNo, so a channel of value 2 is written
    /// as 0x08 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatChannel channel
    {
      get { return _channel; }
      set { _channel = value; }
    }

    private string _content = "";
    /// <summary>
    /// Tag 2 holds the chat text. On reading, channel and content are matched by tag, not by their
    /// position in the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A chat line from a player, or the error of one sent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CChat")]
  public partial class S2CChat : global::ProtoBuf.IExtensible
  {
    public S2CChat() {}

    private ErrNo _result;
    /// <summary>
    /// Tags 1 to 3 are all written, so a reply that carries only an error still costs at least six
    /// bytes: two for result and 0x12 0x00 and 0x1A 0x00 for the empty strings.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ErrNo result
    {
      get { return _result; }
      set { _result = value; }
    }

    private string _content = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private string _userName = "";
    /// <summary>
    /// The sender's name uses tag byte 0x1A, which is field 3 shifted left three bits with wire
    /// type 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A server notice for the message box.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBroadcast")]
  public partial class S2CBroadcast : global::ProtoBuf.IExtensible
  {
    public S2CBroadcast() {}

    private BroadType _type;
    /// <summary>
    /// The notice kind goes as its BroadType number at tag 1, ahead of the text at tag 2, because
    /// protobuf-net writes fields in tag order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BroadType type
    {
      get { return _type; }
      set { _type = value; }
    }

    private string _msg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Account values that changed, as a JSON object ("gem", "coin").
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CInfoSync")]
  public partial class S2CInfoSync : global::ProtoBuf.IExtensible
  {
    public S2CInfoSync() {}

    private string _msg = "";
    /// <summary>
    /// The JSON arrives as one protobuf string, and protobuf-net sees no structure in it. A key
    /// such as "gem" exists only once the text is parsed as JSON.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A message to customer service.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SKefuMessage")]
  public partial class C2SKefuMessage : global::ProtoBuf.IExtensible
  {
    public C2SKefuMessage() {}

    private string _msg = "";
    /// <summary>
    /// The text sits at tag 1 with nothing else in the message, so a 5-byte UTF-8 text serializes
    /// to 7 bytes: tag 0x0A, length 0x05, then the text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Customer service's reply; empty when the message was only accepted.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CKefuMessage")]
  public partial class S2CKefuMessage : global::ProtoBuf.IExtensible
  {
    public S2CKefuMessage() {}

    private string _msg = "";
    /// <summary>
    /// An empty reply serializes to the two bytes 0x0A 0x00 and reads back as "", the same value
    /// the field starts with.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The lobby closes this login.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CKickout")]
  public partial class S2CKickout : global::ProtoBuf.IExtensible
  {
    public S2CKickout() {}

    private KickoutEnum _reason;
    /// <summary>
    /// The reason goes by its KickoutEnum number at tag 1. Renumbering that enum on one side
    /// changes the reason the other side reads.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public KickoutEnum reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A new mail of a kind.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CMail")]
  public partial class S2CMail : global::ProtoBuf.IExtensible
  {
    public S2CMail() {}

    private MailType _mailType;
    /// <summary>
    /// Only the kind of mail travels, as a varint at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public MailType mailType
    {
      get { return _mailType; }
      set { _mailType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The new count of one prop.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CPropSync")]
  public partial class S2CPropSync : global::ProtoBuf.IExtensible
  {
    public S2CPropSync() {}

    private int _propID;
    /// <summary>
    /// propID and propNum are independent varints: propID 5 with propNum 300 serializes to 0x08
    /// 0x05 0x10 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"propID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propID
    {
      get { return _propID; }
      set { _propID = value; }
    }

    private int _propNum;
    /// <summary>
    /// A count of 0 still goes out, as the two bytes 0x10 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"propNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propNum
    {
      get { return _propNum; }
      set { _propNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Asks how many players are online.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2SOnlineNum")]
  public partial class C2SOnlineNum : global::ProtoBuf.IExtensible
  {
    public C2SOnlineNum() {}

    private int _userID;
    /// <summary>
    /// The request carries only the asker's userID at tag 1, encoded as in C2SUserLogin.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userID
    {
      get { return _userID; }
      set { _userID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
