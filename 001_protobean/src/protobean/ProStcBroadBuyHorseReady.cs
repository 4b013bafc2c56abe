/*
 * An empty protobuf-net message that carries only its type. Encoding it yields zero bytes, and any
 * extra fields on input are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadBuyHorseReady")]
    public partial class ProStcBroadBuyHorseReady : global::ProtoBuf.IExtensible
    {
        public ProStcBroadBuyHorseReady() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
