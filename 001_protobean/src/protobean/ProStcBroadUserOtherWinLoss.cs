/*
 * A protobuf-net message that holds a repeated list of ProOtherWinLoss entries at tag 1. Each
 * entry is written as a nested, length-prefixed message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcBroadUserOtherWinLoss")]
    public partial class ProStcBroadUserOtherWinLoss : global::ProtoBuf.IExtensible
    {
        public ProStcBroadUserOtherWinLoss() {}

        /// <summary>
        /// Read-only and created empty, so it is never null. Callers add entries to it, an empty
        /// list writes nothing, and reading a message appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<protobean.ProOtherWinLoss> _WinLossList = new global::System.Collections.Generic.List<protobean.ProOtherWinLoss>();
        [global::ProtoBuf.ProtoMember(1, Name = @"WinLossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<protobean.ProOtherWinLoss> WinLossList
        {
            get { return _WinLossList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
