/*
 * Declares the enums of the chat and lobby protocol: broadcast kinds, chat channels, kick reasons,
 * message ids and mail kinds. Each ProtoContract and ProtoEnum attribute fixes the name and number
 * protobuf-net uses for a type or member. Each unattributed upper-case member is an alias set to
 * the member above it, so code using either name compares the same number. No enum here declares
 * 0, so a default-initialized field of any of these types holds a number that names no member.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace packet {

  #region Enums
  [global::ProtoBuf.ProtoContract(Name = @"BroadType")]
  public enum BroadType {

    [global::ProtoBuf.ProtoEnum(Name = @"Broad_System", Value = 1)]
    Broad_System = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"Broad_Marquee", Value = 2)]
    Broad_Marquee = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"Sys_ReloadFilter", Value = 3)]
    Sys_ReloadFilter = 3
  }

  /// <summary>
  /// Because CHANNEL_NORMAL has the same value as Chat_World, a switch over ChatChannel can hold a
  /// case for only one of the two; a case for both would be a duplicate case label.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"ChatChannel")]
  public enum ChatChannel {

    [global::ProtoBuf.ProtoEnum(Name = @"Chat_World", Value = 1)]
    Chat_World = 1,
    /// <summary>
    /// For the value 1, Enum.ToString may return either Chat_World or CHANNEL_NORMAL, so logic
    /// should compare values, not names; the same holds for every alias in these enums.
    /// </summary>
    CHANNEL_NORMAL = Chat_World,
    [global::ProtoBuf.ProtoEnum(Name = @"Chat_Whisper", Value = 2)]
    Chat_Whisper = 2
  }

  [global::ProtoBuf.ProtoContract(Name = @"KickoutEnum")]
  public enum KickoutEnum {

    [global::ProtoBuf.ProtoEnum(Name = @"Reason_DupLogin", Value = 1)]
    Reason_DupLogin = 1,
    KICK_DUPLICATE = Reason_DupLogin,
    [global::ProtoBuf.ProtoEnum(Name = @"Reason_LongtimeIdle", Value = 2)]
    Reason_LongtimeIdle = 2,
    KICK_TIMEOUT = Reason_LongtimeIdle,
    [global::ProtoBuf.ProtoEnum(Name = @"Reason_ForceByServer", Value = 3)]
    Reason_ForceByServer = 3,
    KICK_FORE = Reason_ForceByServer
  }

  /// <summary>
  /// Numbers 1 to 10 pair up, with CLIENT_ on odd and SERVER_ on even, for example CLIENT_Chat 9
  /// and SERVER_Chat 10. From 11 on the parity no longer holds, as with CLIENT_KefuMessage 14 and
  /// SERVER_KefuMessage 15, so the direction of an id comes from its prefix alone.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"MSG_ID")]
  public enum MSG_ID {

    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_Heart", Value = 1)]
    CLIENT_Heart = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_Heart", Value = 2)]
    SERVER_Heart = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_UserLogin", Value = 3)]
    CLIENT_UserLogin = 3,
    /// <summary>
    /// Two aliases name the value 3 here, so GSConst_UserLogin, MSG_USER_LOGIN_REQ and
    /// CLIENT_UserLogin are all equal.
    /// </summary>
    GSConst_UserLogin = CLIENT_UserLogin,
    MSG_USER_LOGIN_REQ = CLIENT_UserLogin,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_UserLogin", Value = 4)]
    SERVER_UserLogin = 4,
    LOGIN_RSP = SERVER_UserLogin,
    MSG_USER_LOGIN = SERVER_UserLogin,
    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_UserLogout", Value = 5)]
    CLIENT_UserLogout = 5,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_Kickout", Value = 6)]
    SERVER_Kickout = 6,
    MSG_USER_KICKOUT = SERVER_Kickout,
    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_OnlineNum", Value = 7)]
    CLIENT_OnlineNum = 7,
    MSG_USER_ONLINE_NUM_REQ = CLIENT_OnlineNum,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_OnlineNum", Value = 8)]
    SERVER_OnlineNum = 8,
    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_Chat", Value = 9)]
    CLIENT_Chat = 9,
    MSG_USER_CHAT_REQ = CLIENT_Chat,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_Chat", Value = 10)]
    SERVER_Chat = 10,
    MSG_USER_CHAT = SERVER_Chat,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_Broadcast", Value = 11)]
    SERVER_Broadcast = 11,
    /// <summary>
    /// An alias ending in _REQ can stand for a SERVER_ member: this one is 11, MSG_TIPS_REQ is 13
    /// and MSG_USER_MAIL_REQ is 16.
    /// </summary>
    MSG_USER_BROADCAST_REQ = SERVER_Broadcast,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_InfoSync", Value = 12)]
    SERVER_InfoSync = 12,
    MSG_INFO_SYNC = SERVER_InfoSync,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_TipMessage", Value = 13)]
    SERVER_TipMessage = 13,
    MSG_TIPS_REQ = SERVER_TipMessage,
    [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_KefuMessage", Value = 14)]
    CLIENT_KefuMessage = 14,
    MSG_MESSAGE_REQ = CLIENT_KefuMessage,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_KefuMessage", Value = 15)]
    SERVER_KefuMessage = 15,
    MSG_MESSAGE = SERVER_KefuMessage,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_Mail", Value = 16)]
    SERVER_Mail = 16,
    MSG_USER_MAIL_REQ = SERVER_Mail,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_OfflineMsg", Value = 17)]
    SERVER_OfflineMsg = 17,
    MSG_GET_OFFLINE_MESSAGE = SERVER_OfflineMsg,
    [global::ProtoBuf.ProtoEnum(Name = @"SERVER_PropSync", Value = 18)]
    SERVER_PropSync = 18,
    MSG_PROP_SYNC = SERVER_PropSync
  }

  /// <summary>
  /// All nine numbers from 1 to 9 carry a ProtoEnum; SYSTEM, equal to 3, is the one alias.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = @"MailType")]
  public enum MailType {

    [global::ProtoBuf.ProtoEnum(Name = @"Mail_Friend", Value = 1)]
    Mail_Friend = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"Mail_FriendVerify", Value = 2)]
    Mail_FriendVerify = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"Mail_System", Value = 3)]
    Mail_System = 3,
    SYSTEM = Mail_System,
    [global::ProtoBuf.ProtoEnum(Name = @"Mail_Reward", Value = 4)]
    Mail_Reward = 4,
    [global::ProtoBuf.ProtoEnum(Name = @"Mail_DeleteFriend", Value = 5)]
    Mail_DeleteFriend = 5,
    /// <summary>
    /// Kinds the lobby counts as unread mail that no number above names. The upper-case names
    /// without a ProtoEnum in these enums are the game code's names for the member above them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = @"ACTIVITY", Value = 6)]
    ACTIVITY = 6,
    [global::ProtoBuf.ProtoEnum(Name = @"LOVER", Value = 7)]
    LOVER = 7,
    [global::ProtoBuf.ProtoEnum(Name = @"REPLY", Value = 8)]
    REPLY = 8,
    [global::ProtoBuf.ProtoEnum(Name = @"OTHER", Value = 9)]
    OTHER = 9
  }

  #endregion
}

#endregion Designer generated code
