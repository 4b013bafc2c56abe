/*
 * protobuf-net message carrying one int, ChatStrId, as field 1 in TwosComplement varint form.
 * IsRequired makes it written even when zero, and extensionObject keeps any undeclared fields that
 * arrive.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsChatCommonStr")]
    [Serializable]
    public class ProCtsChatCommonStr : global::ProtoBuf.IExtensible
    {
        private int _ChatStrId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ChatStrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ChatStrId
        {
            get { return _ChatStrId; }
            set { _ChatStrId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
