/*
 * A protobuf-net message with three required ints: SeatId at tag 1, Card at tag 2 and OtherSeatId
 * at tag 3.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadUserDoubleCard")]
    public partial class ProStcBroadUserDoubleCard : global::ProtoBuf.IExtensible
    {
        public ProStcBroadUserDoubleCard() {}

        private int _SeatId;
        /// <summary>
        /// All three fields are required, so zeros are written rather than left out. Each is a
        /// plain varint, in which negatives take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private int _Card;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Card
        {
            get { return _Card; }
            set { _Card = value; }
        }

        private int _OtherSeatId;
        /// <summary>
        /// Nothing in the class checks that OtherSeatId differs from SeatId or that it lies in any
        /// range, so the two are independent values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"OtherSeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int OtherSeatId
        {
            get { return _OtherSeatId; }
            set { _OtherSeatId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
