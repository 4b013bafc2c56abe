/*
 * An empty protobuf-net request message. It has no members of its own, relies on its type alone,
 * and keeps any unknown fields through IExtensible.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsReqWinLossRecord")]
    public partial class ProCtsReqWinLossRecord : global::ProtoBuf.IExtensible
    {
        public ProCtsReqWinLossRecord() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
