/*
 * An empty protobuf-net message: it has no members and an empty encoded body, and it keeps unknown
 * fields for round-tripping through IExtensible.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsWaitPay")]
    public partial class ProCtsWaitPay : global::ProtoBuf.IExtensible
    {
        public ProCtsWaitPay() {}

        /// <summary>
        /// Null until protobuf-net needs to store an unknown field.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
