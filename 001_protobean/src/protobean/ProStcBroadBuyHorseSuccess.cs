/*
 * A protobuf-net message with two required ints, SeatID at tag 1 and CardIndex at tag 2. The class
 * applies no range checks to either.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadBuyHorseSuccess")]
    public partial class ProStcBroadBuyHorseSuccess : global::ProtoBuf.IExtensible
    {
        public ProStcBroadBuyHorseSuccess() {}

        private int _SeatID;
        /// <summary>
        /// Spelled SeatID here, unlike SeatId in other messages. The binary encoding uses tag 1, so
        /// the different name does not change the bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatID
        {
            get { return _SeatID; }
            set { _SeatID = value; }
        }

        private int _CardIndex;
        /// <summary>
        /// Required, so 0 is written, and negative values encode as ten-byte varints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"CardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardIndex
        {
            get { return _CardIndex; }
            set { _CardIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
