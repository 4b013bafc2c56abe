/*
 * An empty protobuf-net message with no fields. Only its type carries meaning, so its encoded body
 * has no bytes.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsLostCard")]
    public partial class ProCtsLostCard : global::ProtoBuf.IExtensible
    {
        public ProCtsLostCard() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
