/*
 * Defines a protobuf-net message with no declared fields; an instance with no extension data
 * serializes to zero bytes, and any tags it receives are kept only in the extension object.
 */
namespace protobean
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameChangeCardStart")]
	public class ProStcGameChangeCardStart : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
