/*
 * A protobuf-net message with a required ActionId and FailedType, a required FailedStr, and an
 * optional ExtendStr, at tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProStcActionFailed")]
    public partial class ProStcActionFailed : global::ProtoBuf.IExtensible
    {
        public ProStcActionFailed() {}

        private int _ActionId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ActionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ActionId
        {
            get { return _ActionId; }
            set { _ActionId = value; }
        }

        private int _FailedType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"FailedType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FailedType
        {
            get { return _FailedType; }
            set { _FailedType = value; }
        }

        private string _FailedStr;
        /// <summary>
        /// Has no initializer, so it is null on a fresh instance until it is assigned or read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"FailedStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string FailedStr
        {
            get { return _FailedStr; }
            set { _FailedStr = value; }
        }

        /// <summary>
        /// Initialized to the empty string, so a message read without field 4 gives "" rather than
        /// null.
        /// </summary>
        private string _ExtendStr = "";
        /// <summary>
        /// With DefaultValue(""), an empty ExtendStr is left out on write, so a receiver cannot
        /// tell an empty value from a missing one. Only this field of the four is optional.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ExtendStr", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string ExtendStr
        {
            get { return _ExtendStr; }
            set { _ExtendStr = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
