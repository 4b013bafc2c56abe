/*
 * A protobuf-net message without fields. Serializing it gives an empty body, and any fields it
 * arrives with are kept for re-serialization.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsReady")]
    public partial class ProCtsReady : global::ProtoBuf.IExtensible
    {
        public ProCtsReady() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
