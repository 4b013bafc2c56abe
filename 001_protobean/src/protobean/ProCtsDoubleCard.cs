/*
 * Empty protobuf-net message whose meaning is its type alone. Fields the class does not declare
 * are kept in extensionObject through IExtensible.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsDoubleCard")]
    [Serializable]
    public class ProCtsDoubleCard : global::ProtoBuf.IExtensible
    {
        public ProCtsDoubleCard() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
