/*
 * A protobuf-net message with no fields. Its type alone is the signal, its encoded body is empty,
 * and unknown fields are kept through IExtensible.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadBuyHorseEnd")]
    public partial class ProStcBroadBuyHorseEnd : global::ProtoBuf.IExtensible
    {
        public ProStcBroadBuyHorseEnd() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
