/*
 * A protobuf-net message with two required ints, SeatId at tag 1 and Index at tag 2. Its layout
 * matches ProStcBroadOutCardIndex field for field, but the two are distinct types.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadTouchCardInsertIndex")]
    public partial class ProStcBroadTouchCardInsertIndex : global::ProtoBuf.IExtensible
    {
        public ProStcBroadTouchCardInsertIndex() {}

        private int _SeatId;
        /// <summary>
        /// Tag 1, written as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private int _Index;
        /// <summary>
        /// A required varint field, so a value of 0 is still written. The class puts no bounds on
        /// the index.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
