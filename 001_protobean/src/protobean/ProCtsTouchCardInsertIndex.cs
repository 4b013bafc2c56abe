/*
 * A protobuf-net message that carries one required int, Index, at tag 1. The class places no range
 * on the index.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsTouchCardInsertIndex")]
    public partial class ProCtsTouchCardInsertIndex : global::ProtoBuf.IExtensible
    {
        public ProCtsTouchCardInsertIndex() {}

        private int _Index;
        /// <summary>
        /// Field number 1 is what identifies this value to the peer. The setter accepts any int,
        /// including negatives, which encode as ten bytes.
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
