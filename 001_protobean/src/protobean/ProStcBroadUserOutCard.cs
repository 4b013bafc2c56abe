/*
 * A protobuf-net message with two required ints, SeatId at tag 1 and Card at tag 2, plus an
 * extension store for unknown fields.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadUserOutCard")]
    public partial class ProStcBroadUserOutCard : global::ProtoBuf.IExtensible
    {
        public ProStcBroadUserOutCard() {}

        private int _SeatId;
        /// <summary>
        /// Required, so a seat of 0 is still written. The class does not check the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private int _Card;
        /// <summary>
        /// A plain varint, so a card value below 128 takes one byte and a negative one takes ten.
        /// Required, so 0 is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Card
        {
            get { return _Card; }
            set { _Card = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
