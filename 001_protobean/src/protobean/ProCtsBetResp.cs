/*
 * Empty protobuf-net message: sending it carries only its type. Fields read from the wire that the
 * class does not declare are kept in extensionObject through IExtensible.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsBetResp")]
    [Serializable]
    public class ProCtsBetResp : global::ProtoBuf.IExtensible
    {
        public ProCtsBetResp() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
