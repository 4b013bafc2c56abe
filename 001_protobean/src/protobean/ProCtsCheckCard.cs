/*
 * protobuf-net message carrying one int, CardType, as field 1 in TwosComplement varint form.
 * IsRequired makes it written even when zero, and extensionObject keeps any undeclared fields
 * read.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsCheckCard")]
    [Serializable]
    public class ProCtsCheckCard : global::ProtoBuf.IExtensible
    {
        private int _CardType;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardType
        {
            get { return _CardType; }
            set { _CardType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
