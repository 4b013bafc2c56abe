/*
 * Defines a protobuf-net message holding a list of VoteSeatData entries plus required FireUid and
 * CountDown ints. The wire layout rests on tag numbers 1 to 3, not on the property names, so
 * renumbering a member breaks interchange with existing data.
 */
namespace protobean
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DestroyVoteInfo")]
	public class DestroyVoteInfo : global::ProtoBuf.IExtensible
	{
  
		/// <summary>
		/// Getter-only, so entries are added in place; each entry is written as a length-prefixed
		/// sub-message under tag 1.
		/// </summary>
		private readonly global::System.Collections.Generic.List<VoteSeatData> _voteList = new global::System.Collections.Generic.List<VoteSeatData>();
		[global::ProtoBuf.ProtoMember(1, Name=@"voteList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<VoteSeatData> voteList
		{
			get { return _voteList; }
		}
  
		private int _FireUid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FireUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int FireUid
		{
			get { return _FireUid; }
			set { _FireUid = value; }
		}
		private int _CountDown;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CountDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountDown
		{
			get { return _CountDown; }
			set { _CountDown = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
