/*
 * A protobuf-net message with three required ints, WaitActionType, WaitActionCard and
 * ActionSubType, at tags 1 to 3. Unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProWaitActionBean")]
    public partial class ProWaitActionBean : global::ProtoBuf.IExtensible
    {
        public ProWaitActionBean() {}

        private int _WaitActionType;
        /// <summary>
        /// All three fields are required, so each is written even when it is 0. The class defines
        /// no allowed values for any of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"WaitActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WaitActionType
        {
            get { return _WaitActionType; }
            set { _WaitActionType = value; }
        }

        private int _WaitActionCard;
        /// <summary>
        /// Encoded as a plain varint, so values up to 127 take one byte and negatives take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"WaitActionCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int WaitActionCard
        {
            get { return _WaitActionCard; }
            set { _WaitActionCard = value; }
        }

        private int _ActionSubType;
        /// <summary>
        /// Tag 3 must not be reused for another field, because the number is what the peer reads.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ActionSubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ActionSubType
        {
            get { return _ActionSubType; }
            set { _ActionSubType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
