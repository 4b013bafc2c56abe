/*
 * protobuf-net message with one repeated int field, Card (field 1). The list has no setter, so
 * deserializing appends into the existing list. TwosComplement writes each value as a plain
 * varint.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsChangeCard")]
    [Serializable]
    public class ProCtsChangeCard : global::ProtoBuf.IExtensible
    {
        private readonly List<int> _Card = new List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> Card
        {
            get { return _Card; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
