/*
 * A protobuf-net message with a required int, IsDestroy, at tag 1 and a required string, TipStr,
 * at tag 2.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadRoomIsDestroy")]
    public partial class ProStcBroadRoomIsDestroy : global::ProtoBuf.IExtensible
    {
        public ProStcBroadRoomIsDestroy() {}

        private int _IsDestroy;
        /// <summary>
        /// An int, not a bool, so the class accepts any value. It is sent as a varint even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"IsDestroy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int IsDestroy
        {
            get { return _IsDestroy; }
            set { _IsDestroy = value; }
        }

        private string _TipStr;
        /// <summary>
        /// Null on a new instance. When present, it travels as length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"TipStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TipStr
        {
            get { return _TipStr; }
            set { _TipStr = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
