/*
 * Declares protobuf-net message contracts: plain classes whose backing fields are exposed as
 * properties tagged with wire field numbers, so the ProtoBuf serializer can turn each object into
 * protocol-buffer bytes and back. Integer fields use TwosComplement, meaning ordinary varints, and
 * string fields use Default, a length-prefixed encoding. ProStcUserEnter carries a whole
 * ProPlayerEnterInfo as its only field, so decoding it also builds the nested object. Each class
 * implements IExtensible and keeps wire fields it does not declare in a lazily created extension
 * object, so they survive when a message is read and written again.
 */
using System;
using ProtoBuf;
namespace protobean
{
    /// <summary>
    /// The contract Name is the message name protobuf-net uses for this type, and it is independent
    /// of the CLR class name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ProStcSysNotify")]
    public class ProStcSysNotify : IExtensible
    {
        private int _tipCode;

        /// <summary>
        /// Field number 1 with wire type 0 gives the tag byte (1 &lt;&lt; 3) | 0 = 0x08, so a
        /// tipCode of 5 is sent as 0x08 0x05. IsRequired makes protobuf-net write the field even
        /// when it is 0, and renumbering it would break decoding by any peer that uses the old
        /// number.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"tipCode", DataFormat = DataFormat.TwosComplement)]
        public int tipCode
        {
            get { return _tipCode; }
            set { _tipCode = value; }
        }

        private string _tipStr;

        /// <summary>
        /// Strings are length-delimited: field 2 gets the tag (2 &lt;&lt; 3) | 2 = 0x12, followed
        /// by the UTF-8 byte length and then the bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"tipStr", DataFormat = DataFormat.Default)]
        public string tipStr
        {
            get { return _tipStr; }
            set { _tipStr = value; }
        }

        /// <summary>
        /// Stays null until GetExtensionObject is called with createIfMissing true, and
        /// protobuf-net stores unknown wire fields here.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"ProStcUpdateUserInfo")]
    public class ProStcUpdateUserInfo : IExtensible
    {
        private int _PlayerId;

        [ProtoMember(1, IsRequired = true, Name = @"PlayerId", DataFormat = DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }

        private long _chip;

        /// <summary>
        /// A long is sent as a varint, so a chip of 300 goes out as tag 0x10 then 0xAC 0x02.
        /// Negative values take ten bytes because TwosComplement sign-extends them rather than
        /// zigzag-encoding them.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"chip", DataFormat = DataFormat.TwosComplement)]
        public long chip
        {
            get { return _chip; }
            set { _chip = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    [Serializable, ProtoContract(Name=@"ProStcUserEnter")]
    public class ProStcUserEnter : IExtensible
    {
        private protobean.ProPlayerEnterInfo _PlayerInfo;

        /// <summary>
        /// The nested message is length-delimited under tag 0x0A, so the whole ProPlayerEnterInfo
        /// is written with its byte count as a prefix.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"PlayerInfo", DataFormat = DataFormat.Default)]
        public protobean.ProPlayerEnterInfo PlayerInfo
        {
            get { return _PlayerInfo; }
            set { _PlayerInfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Player record with eleven required fields numbered 1 to 11 in declaration order, and it is
    /// the payload of ProStcUserEnter.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ProPlayerEnterInfo")]
    public class ProPlayerEnterInfo : IExtensible
    {
        private int _Uid;

        [ProtoMember(1, IsRequired = true, Name = @"Uid", DataFormat = DataFormat.TwosComplement)]
        public int Uid
        {
            get { return _Uid; }
            set { _Uid = value; }
        }

        private int _SeatId;

        [ProtoMember(2, IsRequired = true, Name = @"SeatId", DataFormat = DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private long _Coin;

        /// <summary>
        /// Coin is 64-bit while Gem is 32-bit. Both sides must agree on each width, because the
        /// varint on the wire carries no type.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"Coin", DataFormat = DataFormat.TwosComplement)]
        public long Coin
        {
            get { return _Coin; }
            set { _Coin = value; }
        }

        private int _Gem;

        [ProtoMember(4, IsRequired = true, Name = @"Gem", DataFormat = DataFormat.TwosComplement)]
        public int Gem
        {
            get { return _Gem; }
            set { _Gem = value; }
        }

        private int _Sex;

        [ProtoMember(5, IsRequired = true, Name = @"Sex", DataFormat = DataFormat.TwosComplement)]
        public int Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        private string _Name;

        [ProtoMember(6, IsRequired = true, Name = @"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _PicUrl;

        [ProtoMember(7, IsRequired = true, Name = @"PicUrl", DataFormat = DataFormat.Default)]
        public string PicUrl
        {
            get { return _PicUrl; }
            set { _PicUrl = value; }
        }

        private int _VLevel;
        [ProtoMember(8, IsRequired = true, Name = @"VLevel", DataFormat = DataFormat.TwosComplement)]
        public int VLevel
        {
            get { return _VLevel; }
            set { _VLevel = value; }
        }

        private int _VType;
        [ProtoMember(9, IsRequired = true, Name = @"VType", DataFormat = DataFormat.TwosComplement)]
        public int VType
        {
            get { return _VType; }
            set { _VType = value; }
        }

        private int _PlayerState;

        [ProtoMember(10, IsRequired = true, Name = @"PlayerState", DataFormat = DataFormat.TwosComplement)]
        public int PlayerState
        {
            get { return _PlayerState; }
            set { _PlayerState = value; }
        }

        private string _Extend;
        /// <summary>
        /// Field 11 has the tag byte (11 &lt;&lt; 3) | 2 = 0x5A, and tags stay a single byte up to
        /// field 15.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name = @"Extend", DataFormat = DataFormat.Default)]
        public string Extend
        {
            get { return _Extend; }
            set { _Extend = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Identifies the player by seat rather than by Uid and adds a Card value, while
    /// ProStcUserFinishMustLostState below carries only the SeatId.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ProStcUserEnterMustLostState")]
    public class ProStcUserEnterMustLostState : IExtensible
    {
        private int _SeatId;

        [ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private int _Card;

        [ProtoMember(2, IsRequired = true, Name = @"Card", DataFormat = DataFormat.TwosComplement)]
        public int Card
        {
            get { return _Card; }
            set { _Card = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"ProStcUserFinishMustLostState")]
    public class ProStcUserFinishMustLostState : IExtensible
    {
        private int _SeatId;

        [ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Identifies the player by Uid, as ProPlayerEnterInfo does, rather than by seat.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ProStcUserOut")]
    public class ProStcUserOut : IExtensible
    {
        private int _Uid;

        [ProtoMember(1, IsRequired = true, Name = @"Uid", DataFormat = DataFormat.TwosComplement)]
        public int Uid
        {
            get { return _Uid; }
            set { _Uid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [Serializable, ProtoContract(Name=@"ProStcUserReady")]
    public class ProStcUserReady : IExtensible
    {
        private int _SeatId;

        [ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Uses the same lazy extension storage as every class here, and with no unknown fields the
        /// object can stay null for the message's whole lifetime.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
