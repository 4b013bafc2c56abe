/*
 * A protobuf-net message with two required ints: Agree at tag 1 and FireUid at tag 2.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsRespDestroyTable")]
    public partial class ProCtsRespDestroyTable : global::ProtoBuf.IExtensible
    {
        public ProCtsRespDestroyTable() {}

        private int _Agree;
        /// <summary>
        /// Agree is an int, not a bool, so the class does not limit it to 0 or 1. Any int is
        /// accepted and sent as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Agree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Agree
        {
            get { return _Agree; }
            set { _Agree = value; }
        }

        private int _FireUid;
        /// <summary>
        /// Required, so it is written even when 0. A negative value takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"FireUid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FireUid
        {
            get { return _FireUid; }
            set { _FireUid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
