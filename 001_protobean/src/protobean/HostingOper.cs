/*
 * Defines two hosting operations, start (1) and cancel (2), as a protobuf-net enum with no member
 * for the default value 0.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace protobean {

  #region Enums
  [ProtoBuf.ProtoContract(Name=@"HostingOper")]
  public enum HostingOper {
    [ProtoBuf.ProtoEnum(Name=@"Start_Hosting", Value=1)]
    Start_Hosting = 1,
    [ProtoBuf.ProtoEnum(Name=@"Cancel_Hosting", Value=2)]
    Cancel_Hosting = 2
  }

  #endregion

}

#endregion Designer generated code
