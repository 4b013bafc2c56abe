/*
 * A protobuf-net message with no fields of its own. It signals by type alone and keeps unknown
 * fields in its extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsOpenChest")]
    public partial class ProCtsOpenChest : global::ProtoBuf.IExtensible
    {
        public ProCtsOpenChest() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
