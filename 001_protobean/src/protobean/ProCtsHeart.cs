/*
 * A protobuf-net message that carries one 64-bit timestamp as field 1. Any unknown incoming fields
 * are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsHeart")]
    public partial class ProCtsHeart : global::ProtoBuf.IExtensible
    {
        public ProCtsHeart() {}

        private long _TimeStamp;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value costs ten bytes. IsRequired
        /// makes the field go out even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"TimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long TimeStamp
        {
            get { return _TimeStamp; }
            set { _TimeStamp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
