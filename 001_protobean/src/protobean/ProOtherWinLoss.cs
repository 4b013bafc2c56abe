/*
 * A protobuf-net message for one seat, with a required SeatId, a required SeatTotalChip, a
 * required Extend string, and four repeated lists of ints and longs. The lists are read-only
 * references that start empty, so callers fill them with Add instead of assigning, and
 * protobuf-net appends to them when reading. Nothing in the class keeps the lists the same length
 * or ties an entry in one list to an entry in another.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProOtherWinLoss")]
    public partial class ProOtherWinLoss : global::ProtoBuf.IExtensible
    {
        public ProOtherWinLoss() {}

        private int _SeatId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SeatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SeatId
        {
            get { return _SeatId; }
            set { _SeatId = value; }
        }
        /// <summary>
        /// A repeated field without IsPacked, so each element goes out with its own tag. An empty
        /// list writes nothing at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _WinLossTypeList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name = @"WinLossTypeList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> WinLossTypeList
        {
            get { return _WinLossTypeList; }
        }
        private readonly global::System.Collections.Generic.List<long> _WinLossChipList = new global::System.Collections.Generic.List<long>();
        /// <summary>
        /// Holds longs rather than ints, so values beyond the int range fit. Each element is a
        /// varint, and negatives take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"WinLossChipList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> WinLossChipList
        {
            get { return _WinLossChipList; }
        }
        private readonly global::System.Collections.Generic.List<int> _SeatIdList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name = @"SeatIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> SeatIdList
        {
            get { return _SeatIdList; }
        }

        private long _SeatTotalChip;
        /// <summary>
        /// This is tag 2 even though it is declared after tags 3 to 5. The field number, not its
        /// place in the class, identifies it on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"SeatTotalChip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long SeatTotalChip
        {
            get { return _SeatTotalChip; }
            set { _SeatTotalChip = value; }
        }

        private string _Extend;
        /// <summary>
        /// A required string that is null on a new instance until it is set or read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Extend
        {
            get { return _Extend; }
            set { _Extend = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _WinLossMultiList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name = @"WinLossMultiList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> WinLossMultiList
        {
            get { return _WinLossMultiList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
