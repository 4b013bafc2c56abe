/*
 * Defines an empty protobuf-net message: it declares no fields, so its whole wire form is whatever
 * unknown tags the extension object holds, or nothing.
 */
namespace protobean
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProStcGameCheckCardStart")]
	public class ProStcGameCheckCardStart : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
