/*
 * protobuf-net message carrying one string, ChatStr, as field 1. The string is encoded as a
 * length-prefixed UTF-8 value, and extensionObject keeps any undeclared fields read from the wire.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsChatStr")]
    [Serializable]
    public class ProCtsChatStr : global::ProtoBuf.IExtensible
    {
        private string _ChatStr;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ChatStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ChatStr
        {
            get { return _ChatStr; }
            set { _ChatStr = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
