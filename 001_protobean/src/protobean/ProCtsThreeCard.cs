/*
 * A protobuf-net message with a single required int, Card, at tag 1, plus an extension store for
 * unknown fields.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsThreeCard")]
    public partial class ProCtsThreeCard : global::ProtoBuf.IExtensible
    {
        public ProCtsThreeCard() {}

        private int _Card;
        /// <summary>
        /// Encoded as a plain varint, so small non-negative values are compact and negatives take
        /// ten bytes. Because the field is required, 0 is still sent.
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
