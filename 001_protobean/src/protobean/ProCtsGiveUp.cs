/*
 * A protobuf-net message with no fields, so it means something only through its type and its
 * serialized body is empty.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsGiveUp")]
    public partial class ProCtsGiveUp : global::ProtoBuf.IExtensible
    {
        public ProCtsGiveUp() {}

        /// <summary>
        /// Holds unknown fields read off the wire so they survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
