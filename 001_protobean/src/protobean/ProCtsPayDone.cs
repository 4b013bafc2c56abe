/*
 * An empty protobuf-net message that conveys its meaning only through its type. Unknown fields
 * received with it are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsPayDone")]
    public partial class ProCtsPayDone : global::ProtoBuf.IExtensible
    {
        public ProCtsPayDone() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
