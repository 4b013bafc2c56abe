/*
 * Message holding a seat, its chip amount and two optional counters. SeatId and Chip are written
 * on every serialization, while the two later fields are written only when they are nonzero.
 */
#pragma warning disable CS1591, CS0612
namespace protobean
{

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcBroadUserPayEnd")]
  public class ProStcBroadUserPayEnd : global::ProtoBuf.IExtensible
  {
		public ProStcBroadUserPayEnd() {}
		
    private int _SeatId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SeatId
    {
      get { return _SeatId; }
      set { _SeatId = value; }
    }
    private long _Chip;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Chip
    {
      get { return _Chip; }
      set { _Chip = value; }
    }
    /// <summary>
    /// With a DefaultValue of 0 and IsRequired false, a LeftPayCount of 0 is left off the wire, and
    /// a reader that sees no tag 3 keeps 0, so zero and absent cannot be told apart.
    /// </summary>
    private int _LeftPayCount = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"LeftPayCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LeftPayCount
    {
      get { return _LeftPayCount; }
      set { _LeftPayCount = value; }
    }
    /// <summary>
    /// Same optional rule as LeftPayCount, under tag 4: a value of 15 is written as key byte 0x20
    /// followed by 0x0F, while 0 adds nothing.
    /// </summary>
    private int _LeftOutCardTime = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LeftOutCardTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LeftOutCardTime
    {
      get { return _LeftOutCardTime; }
      set { _LeftOutCardTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612
