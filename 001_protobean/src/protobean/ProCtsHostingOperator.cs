/*
 * A protobuf-net message that sends one int, Operator, as field 1 and keeps any unrecognized
 * fields for round-tripping.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsHostingOperator")]
    public partial class ProCtsHostingOperator : global::ProtoBuf.IExtensible
    {
        public ProCtsHostingOperator() {}

        private int _Operator;
        /// <summary>
        /// Required, so 0 is still written. As a plain varint, a negative int is sign-extended to
        /// ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Operator", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
