/*
 * A protobuf-net message with no fields, so only its type is significant. Unrecognized incoming
 * fields are kept in the extension object for round-tripping.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsReqBuyHorse")]
    public partial class ProCtsReqBuyHorse : global::ProtoBuf.IExtensible
    {
        public ProCtsReqBuyHorse() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
