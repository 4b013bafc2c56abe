/*
 * A protobuf-net message with one optional int, ui, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProcCtsReqHistoryInfo")]
    public partial class ProcCtsReqHistoryInfo : global::ProtoBuf.IExtensible
    {
        public ProcCtsReqHistoryInfo() {}

        private int _ui;
        /// <summary>
        /// Optional with a default of 0, so 0 is left off the wire and a missing field reads back
        /// as 0. An empty message and one with ui = 0 encode identically.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ui", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int ui
        {
            get { return _ui; }
            set { _ui = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
