/*
 * A protobuf-net message with a single optional flag, isDestroy, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobean
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ProCtsLogout")]
    public partial class ProCtsLogout : global::ProtoBuf.IExtensible
    {
        public ProCtsLogout() {}

        private bool _isDestroy = default(bool);
        /// <summary>
        /// Optional with a default of false. A false value is left off the wire, and a reader that
        /// finds no field 1 leaves the property false, so the two cases look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"isDestroy", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isDestroy
        {
            get { return _isDestroy; }
            set { _isDestroy = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
