/*
 * Defines a protobuf-net message with a required Tune int at tag 1 and two unpacked int lists,
 * OldCard at tag 2 and NewCard at tag 3.
 */
namespace protobean
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameChangeCardEnd")]
	public class ProStcGameChangeCardEnd : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so Tune is written even when it is 0.
		/// </summary>
		private int _Tune;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Tune", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Tune
		{
			get { return _Tune; }
			set { _Tune = value; }
		}
		/// <summary>
		/// OldCard and NewCard are separate repeated fields: this class keeps no link between their
		/// lengths or their order, and both can only be filled in place because they have no
		/// setter.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _OldCard = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"OldCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> OldCard
		{
			get { return _OldCard; }
		}
  
		private readonly global::System.Collections.Generic.List<int> _NewCard = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(3, Name=@"NewCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> NewCard
		{
			get { return _NewCard; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
