/*
 * protobuf-net message naming a player, a gift and a count as fields 1, 2 and 3, each an int in
 * TwosComplement varint form. PlayerId and GiftId are marked required, so they are written even
 * when zero. Undeclared fields read from the wire are kept in extensionObject.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::ProtoBuf.ProtoContract(Name = @"ProCtsGift")]
    [Serializable]
    public class ProCtsGift : global::ProtoBuf.IExtensible
    {
        private int _PlayerId;
        private int _GiftId;
        private int _GiftCount = (int) 0;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"GiftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GiftId
        {
            get { return _GiftId; }
            set { _GiftId = value; }
        }
        /// <summary>
        /// GiftCount is optional with a default of 0, so a zero count is left off the wire and
        /// reads back as 0 from the field initializer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"GiftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GiftCount
        {
            get { return _GiftCount; }
            set { _GiftCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
