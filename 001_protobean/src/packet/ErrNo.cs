/*
 * Lists the result codes as protobuf-net enum members, with upper-case aliases sharing each
 * number. Codes sit in bands: 1 to 3 are general, 100 is login and 110 to 113 are chat.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace packet {

  #region Enums
  /// <summary>
  /// No member is 0, so an unset ErrNo field is neither success nor a named error; test for OK (1)
  /// rather than for the default value.
  /// </summary>
  [ProtoBuf.ProtoContract(Name=@"ErrNo")]
  public enum ErrNo {
    [ProtoBuf.ProtoEnum(Name=@"GENERAL_SUCCESS", Value=1)]
    GENERAL_SUCCESS = 1,
    OK = GENERAL_SUCCESS,
    [ProtoBuf.ProtoEnum(Name=@"ERR_GENERAL_CLIENT_PARAM", Value=2)]
    ERR_GENERAL_CLIENT_PARAM = 2,
    ERR_PARAM = ERR_GENERAL_CLIENT_PARAM,
    [ProtoBuf.ProtoEnum(Name=@"ERR_SERVER_EXCEPTION", Value=3)]
    ERR_SERVER_EXCEPTION = 3,
    [ProtoBuf.ProtoEnum(Name=@"ERR_LOGIN_TOKEN", Value=100)]
    ERR_LOGIN_TOKEN = 100,
    ERR_TOKEN = ERR_LOGIN_TOKEN,
    [ProtoBuf.ProtoEnum(Name=@"ERR_CHAT_HORN", Value=110)]
    ERR_CHAT_HORN = 110,
    WORLDCHAT_NO_LABA = ERR_CHAT_HORN,
    [ProtoBuf.ProtoEnum(Name=@"ERR_CHAT_FORBID", Value=111)]
    ERR_CHAT_FORBID = 111,
    ERR_CHATSTOP = ERR_CHAT_FORBID,
    [ProtoBuf.ProtoEnum(Name=@"ERR_CHAT_OBJ_OFFLINE", Value=112)]
    ERR_CHAT_OBJ_OFFLINE = 112,
    ERR_NOTEXIST = ERR_CHAT_OBJ_OFFLINE,
    [ProtoBuf.ProtoEnum(Name=@"ERR_CHAT_NOT_FRIEND", Value=113)]
    ERR_CHAT_NOT_FRIEND = 113,
  }

  #endregion

}

#endregion Designer generated code
