/*
 * A protobuf-net message without fields, whose type alone carries the meaning. It encodes to an
 * empty body and keeps unrecognized fields.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsWinCard")]
    public partial class ProCtsWinCard : global::ProtoBuf.IExtensible
    {
        public ProCtsWinCard() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
