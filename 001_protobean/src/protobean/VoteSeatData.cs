/*
 * Defines a protobuf-net message with required SeatId and Agree ints at tags 1 and 2;
 * DestroyVoteInfo carries a list of these.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VoteSeatData")]
	public class VoteSeatData : global::ProtoBuf.IExtensible
	{
		private int _SeatId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SeatId
		{
			get { return _SeatId; }
			set { _SeatId = value; }
		}
		/// <summary>
		/// Agree is an int, so any integer value is carried; this class does not limit it to 0 or
		/// 1.
		/// </summary>
		private int _Agree;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Agree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Agree
		{
			get { return _Agree; }
			set { _Agree = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
