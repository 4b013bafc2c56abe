/*
 * A protobuf-net message that carries one required int, Card, at tag 1, plus the extension store
 * for fields this class does not declare.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsOutCard")]
    public partial class ProCtsOutCard : global::ProtoBuf.IExtensible
    {
        public ProCtsOutCard() {}

        private int _Card;
        /// <summary>
        /// Required, so 0 is written too. It is encoded as a raw varint, in which negatives take
        /// ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
