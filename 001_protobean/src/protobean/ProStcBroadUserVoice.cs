/*
 * Message tying a user id and a seat to a VoiceUrl string and a VoiceTime int; all four fields are
 * written on every serialization.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserVoice")]
  public class ProStcBroadUserVoice : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserVoice() {}
		
    private int _Uid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Uid
    {
      get { return _Uid; }
      set { _Uid = value; }
    }
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    /// <summary>
    /// VoiceUrl is sent as a length-prefixed UTF-8 string under key byte 0x1A; nothing here checks
    /// its format or length.
    /// </summary>
    private string _VoiceUrl;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"VoiceUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string VoiceUrl
    {
      get { return _VoiceUrl; }
      set { _VoiceUrl = value; }
    }
    /// <summary>
    /// VoiceTime carries no unit in this class; it is copied as a varint, so a value of 300 takes
    /// two bytes, 0xAC 0x02.
    /// </summary>
    private int _VoiceTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"VoiceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int VoiceTime
    {
      get { return _VoiceTime; }
      set { _VoiceTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
