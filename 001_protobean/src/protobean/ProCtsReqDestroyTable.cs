/*
 * A protobuf-net message with no declared fields. An instance encodes to zero bytes, and the
 * receiver learns everything from the message type.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsReqDestroyTable")]
    public partial class ProCtsReqDestroyTable : global::ProtoBuf.IExtensible
    {
        public ProCtsReqDestroyTable() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
