/*
 * A protobuf-net message that holds one required int, Index, at tag 1. Nothing in the class bounds
 * the value.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsOutCardIndex")]
    public partial class ProCtsOutCardIndex : global::ProtoBuf.IExtensible
    {
        public ProCtsOutCardIndex() {}

        private int _Index;
        /// <summary>
        /// TwosComplement means a varint without zigzag, so 3 takes one byte and -1 takes ten.
        /// IsRequired writes the field even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
