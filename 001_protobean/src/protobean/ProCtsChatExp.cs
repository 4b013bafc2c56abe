/*
 * protobuf-net message carrying one int, ChatExpId, as field 1 in TwosComplement varint form.
 * IsRequired makes it written even when zero, and extensionObject keeps any undeclared fields
 * read.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsChatExp")]
    [Serializable]
    public class ProCtsChatExp : global::ProtoBuf.IExtensible
    {
        private int _ChatExpId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ChatExpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ChatExpId
        {
            get { return _ChatExpId; }
            set { _ChatExpId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
