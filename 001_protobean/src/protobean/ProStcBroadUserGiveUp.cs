/*
 * A protobuf-net message that carries one required int, SeatId, at tag 1, with unknown fields kept
 * in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadUserGiveUp")]
    public partial class ProStcBroadUserGiveUp : global::ProtoBuf.IExtensible
    {
        public ProStcBroadUserGiveUp() {}

        private int _SeatId;
        /// <summary>
        /// Written even when 0 because it is required. A negative seat would be encoded as a
        /// ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
