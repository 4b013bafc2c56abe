/*
 * A protobuf-net message with five required fields: an int uid, a token string, two ints for table
 * type and id, and a table password string. The tags 1 to 5 fix each value's identity on the wire,
 * so renumbering them breaks any peer that uses the old tags.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsLogin")]
    public partial class ProCtsLogin : global::ProtoBuf.IExtensible
    {
        public ProCtsLogin() {}

        private int _uid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Null until it is set or read. A string field is written as a length-prefixed UTF-8
        /// value.
        /// </summary>
        private string _token;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        private int _tableType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"tableType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int tableType
        {
            get { return _tableType; }
            set { _tableType = value; }
        }

        private int _tableId;
        /// <summary>
        /// Tag 4 must stay unique within the class, because the property name alone does not
        /// identify the value to the other side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"tableId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int tableId
        {
            get { return _tableId; }
            set { _tableId = value; }
        }

        /// <summary>
        /// Like token, it travels as a length-prefixed string and is null on a fresh instance.
        /// </summary>
        private string _tablePassword;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"tablePassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string tablePassword
        {
            get { return _tablePassword; }
            set { _tablePassword = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
