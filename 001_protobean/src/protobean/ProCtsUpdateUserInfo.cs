/*
 * A protobuf-net message with no fields. Sending it carries only its type, and any fields it is
 * received with are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsUpdateUserInfo")]
    public partial class ProCtsUpdateUserInfo : global::ProtoBuf.IExtensible
    {
        public ProCtsUpdateUserInfo() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
