/*
 * Gives the command ids of room messages as one enum. Client requests use ids 1 to 35 and server
 * messages use 64 to 118, and each canonical member has a ProtoEnum attribute so protobuf-net sees
 * the same name and number. GameSocket.Send narrows the id to short and writes it as the two
 * big-endian cmdId bytes that follow the length prefix. On the receive thread the first two header
 * bytes are read back into that number and passed, with the body, to NetHander.AddMessage. The
 * using brings in ProtoContract and ProtoEnum.
 */
using ProtoBuf;
namespace protobean
{
    /// <summary>
    /// Each member's numeric value is the identifier carried on the wire, so a value must stay
    /// fixed once clients and server are deployed; renumbering or reusing one makes the two sides
    /// route a message to the wrong handler. New entries need fresh numbers on both sides.
    /// The names without a ProtoEnum (MSG_LOGIN_CTS, ETYPE_STC_USER_ENTER ...) are the ones the
    /// game code uses; each is an alias of the member above it and carries the same number.
    /// </summary>
    [ProtoContract(Name = @"MSG_ID")]
    public enum ROOM_MSG_ID
    {
            
        /// <summary>
        /// The client-to-server ids are 1 to 4, 7 to 19 and 24 to 35. The numbers 5, 6, 20 to 23
        /// and 36 to 63 have no member here.
        /// </summary>
        [ProtoEnum(Name = @"C2S_Login", Value = 1)]
        C2S_Login = 1,
        /// <summary>
        /// An alias is a second name for the same constant, so MSG_LOGIN_CTS == C2S_Login is true.
        /// C# rejects an alias and its original as two case labels of one switch, because they are
        /// duplicate labels.
        /// </summary>
        MSG_LOGIN_CTS = C2S_Login,
            
        /// <summary>
        /// ProtoEnum's Value repeats the member's constant, and protobuf-net uses the attribute's
        /// number when this enum is written inside a message. Change the two together, or the
        /// number protobuf-net writes and the number a cast gives will differ.
        /// </summary>
        [ProtoEnum(Name = @"C2S_Logout", Value = 2)]
        C2S_Logout = 2,
        MSG_LOGOUT_CTS = C2S_Logout,
            
        /// <summary>
        /// After the four-byte length prefix, C2S_Heart goes out as the cmdId bytes 0x00 0x03.
        /// </summary>
        [ProtoEnum(Name = @"C2S_Heart", Value = 3)]
        C2S_Heart = 3,
        MsgCtsHeart = C2S_Heart,
            
        /// <summary>
        /// C2S_UpdateUserInfo has no alias, and neither do several client ids below, such as
        /// C2S_GiveUp and C2S_ReqOpenChest. Code can name these ids only by their C2S_ form.
        /// </summary>
        [ProtoEnum(Name = @"C2S_UpdateUserInfo", Value = 4)]
        C2S_UpdateUserInfo = 4,
            
        [ProtoEnum(Name = @"C2S_Ready", Value = 7)]
        C2S_Ready = 7,
        MSG_READY_CTS = C2S_Ready,
            
        [ProtoEnum(Name = @"C2S_ChangeCard", Value = 8)]
        C2S_ChangeCard = 8,
        MSG_CHANGECARD_CTS = C2S_ChangeCard,
            
        [ProtoEnum(Name = @"C2S_CheckCard", Value = 9)]
        C2S_CheckCard = 9,
        MSG_CHECKTYPE_CTS = C2S_CheckCard,
            
        /// <summary>
        /// GameSocket's debug log prints the id in hex, so a send of C2S_OutCard logs as
        /// MSG_ID:0xA.
        /// </summary>
        [ProtoEnum(Name = @"C2S_OutCard", Value = 10)]
        C2S_OutCard = 10,
        CTS_OUT_CARD = C2S_OutCard,
            
        [ProtoEnum(Name = @"C2S_DoubleCard", Value = 11)]
        C2S_DoubleCard = 11,
        MSG_DOUBLE_CTS = C2S_DoubleCard,
            
        [ProtoEnum(Name = @"C2S_ThreeCard", Value = 12)]
        C2S_ThreeCard = 12,
        MSG_THREE_CTS = C2S_ThreeCard,
            
        [ProtoEnum(Name = @"C2S_WinCard", Value = 13)]
        C2S_WinCard = 13,
        MSG_WIN_CTS = C2S_WinCard,
            
        [ProtoEnum(Name = @"C2S_LostCard", Value = 14)]
        C2S_LostCard = 14,
        MSG_LOST_CTS = C2S_LostCard,
            
        [ProtoEnum(Name = @"C2S_GiveUp", Value = 15)]
        C2S_GiveUp = 15,
            
        [ProtoEnum(Name = @"C2S_ChatStr", Value = 16)]
        C2S_ChatStr = 16,
            
        [ProtoEnum(Name = @"C2S_ChatExp", Value = 17)]
        C2S_ChatExp = 17,
        CTS_CHAT_EXP = C2S_ChatExp,
            
        [ProtoEnum(Name = @"C2S_ChatCommonStr", Value = 18)]
        C2S_ChatCommonStr = 18,
            
        [ProtoEnum(Name = @"C2S_Gift", Value = 19)]
        C2S_Gift = 19,
            
        /// <summary>
        /// After 19 the client ids jump to 24, then run without a gap up to 35.
        /// </summary>
        [ProtoEnum(Name = @"C2S_BetResp", Value = 24)]
        C2S_BetResp = 24,
            
        [ProtoEnum(Name = @"C2S_ReqDestroyTable", Value = 25)]
        C2S_ReqDestroyTable = 25,
        /// <summary>
        /// Despite its ETYPE_ROOM prefix, this alias carries the client-to-server 25, not
        /// S2C_ReqDestroyTable's 105. The name alone does not show the direction.
        /// </summary>
        ETYPE_ROOM_REQ_DESTROY_TABLE = C2S_ReqDestroyTable,
            
        [ProtoEnum(Name = @"C2S_RespDestroyTable", Value = 26)]
        C2S_RespDestroyTable = 26,
        CTS_RESP_DESTROY_TABLE = C2S_RespDestroyTable,
            
        [ProtoEnum(Name = @"C2S_WaitPay", Value = 27)]
        C2S_WaitPay = 27,
            
        [ProtoEnum(Name = @"C2S_PayDone", Value = 28)]
        C2S_PayDone = 28,
            
        [ProtoEnum(Name = @"C2S_OutCardIndex", Value = 29)]
        C2S_OutCardIndex = 29,
            
        [ProtoEnum(Name = @"C2S_TouchCardInsertIndex", Value = 30)]
        C2S_TouchCardInsertIndex = 30,
            
        [ProtoEnum(Name = @"C2S_ReqHistoryInfo", Value = 31)]
        C2S_ReqHistoryInfo = 31,
        CTS_REQ_HISTORY_INFO = C2S_ReqHistoryInfo,
        /// <summary>
        /// Two aliases name 31, and both compare equal to C2S_ReqHistoryInfo.
        /// </summary>
        ROOM_REQ_HISTORY_INFO = C2S_ReqHistoryInfo,
            
        [ProtoEnum(Name = @"C2S_ReqHostingOperator", Value = 32)]
        C2S_ReqHostingOperator = 32,
            
        [ProtoEnum(Name = @"C2S_ReqWinLossRecord", Value = 33)]
        C2S_ReqWinLossRecord = 33,
        CTS_REQ_WIN_LOSS_RECORD = C2S_ReqWinLossRecord,
            
        [ProtoEnum(Name = @"C2S_ReqBuyHorse", Value = 34)]
        C2S_ReqBuyHorse = 34,
        CTS_REQ_BUY_HORSE = C2S_ReqBuyHorse,
            
        [ProtoEnum(Name = @"C2S_ReqOpenChest", Value = 35)]
        C2S_ReqOpenChest = 35,
            
        /// <summary>
        /// The server ids have no gaps: every number from 64 to 118 names one message.
        /// Enum.ToString on a value with several names may return any of them, so an id of 64 can
        /// be logged as S2C_ActionFailed, ETYPE_STC_ACTION_FAILED or STC_ACTION_FAILED.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ActionFailed", Value = 64)]
        S2C_ActionFailed = 64,
        ETYPE_STC_ACTION_FAILED = S2C_ActionFailed,
        STC_ACTION_FAILED = S2C_ActionFailed,
            
        [ProtoEnum(Name = @"S2C_LoginSuccess", Value = 65)]
        S2C_LoginSuccess = 65,
        ETYPE_ROOM_LOGIN_SUCCESS = S2C_LoginSuccess,
            
        [ProtoEnum(Name = @"S2C_LogoutSuccess", Value = 66)]
        S2C_LogoutSuccess = 66,
        ETYPE_ROOM_STC_LOGOUT = S2C_LogoutSuccess,
            
        [ProtoEnum(Name = @"S2C_LoginConflict", Value = 67)]
        S2C_LoginConflict = 67,
        ETYPE_STC_USER_CONFLICT = S2C_LoginConflict,
            
        [ProtoEnum(Name = @"S2C_UpdateUserInfo", Value = 68)]
        S2C_UpdateUserInfo = 68,
        ETYPE_STC_UPDATE_USER = S2C_UpdateUserInfo,
            
        /// <summary>
        /// BytesUtil.Byte2Short turns the first two header bytes of a received frame into the
        /// cmdId. For example, 0x00 0x45 gives 0 &lt;&lt; 8 | 69 = 69, which is S2C_Heart.
        /// </summary>
        [ProtoEnum(Name = @"S2C_Heart", Value = 69)]
        S2C_Heart = 69,
        ETYPE_ROOM_STC_HEART = S2C_Heart,
            
        [ProtoEnum(Name = @"S2C_EnterTableSuccess", Value = 70)]
        S2C_EnterTableSuccess = 70,
        ETYPE_ROOM_BIND_TABLE_SUCCESS = S2C_EnterTableSuccess,
            
        /// <summary>
        /// Incoming 0x00 0x47 reads as 71, S2C_UserEnter, and is queued together with its body for
        /// Update to handle on the main thread.
        /// </summary>
        [ProtoEnum(Name = @"S2C_UserEnter", Value = 71)]
        S2C_UserEnter = 71,
        ETYPE_STC_USER_ENTER = S2C_UserEnter,
            
        [ProtoEnum(Name = @"S2C_UserOut", Value = 72)]
        S2C_UserOut = 72,
        ETYPE_STC_USER_OUT = S2C_UserOut,
            
        [ProtoEnum(Name = @"S2C_MatchRoundStart", Value = 73)]
        S2C_MatchRoundStart = 73,
        ETYPE_STC_MATCH_ROUND_START = S2C_MatchRoundStart,
            
        [ProtoEnum(Name = @"S2C_GameReadyStart", Value = 74)]
        S2C_GameReadyStart = 74,
        ETYPE_STC_GAME_READY_START = S2C_GameReadyStart,
            
        [ProtoEnum(Name = @"S2C_UserReady", Value = 75)]
        S2C_UserReady = 75,
        ETYPE_STC_USER_READY = S2C_UserReady,
            
        [ProtoEnum(Name = @"S2C_DealCardStart", Value = 76)]
        S2C_DealCardStart = 76,
        ETYPE_STC_GAME_DEAL_CARD_START = S2C_DealCardStart,
            
        [ProtoEnum(Name = @"S2C_ChangeCardStart", Value = 77)]
        S2C_ChangeCardStart = 77,
        ETYPE_STC_GAME_CHANGE_CARD_START = S2C_ChangeCardStart,
            
        [ProtoEnum(Name = @"S2C_ChangeCardSuccess", Value = 78)]
        S2C_ChangeCardSuccess = 78,
        ETYPE_STC_CARD_CHANGE_SUCCESS = S2C_ChangeCardSuccess,
            
        [ProtoEnum(Name = @"S2C_ChangeCardEnd", Value = 79)]
        S2C_ChangeCardEnd = 79,
        ETYPE_STC_GAME_CHANGE_CARD_END = S2C_ChangeCardEnd,
            
        [ProtoEnum(Name = @"S2C_CheckCardStart", Value = 80)]
        S2C_CheckCardStart = 80,
        ETYPE_STC_GAME_CHECK_CARD_START = S2C_CheckCardStart,
            
        [ProtoEnum(Name = @"S2C_CheckCardSuccess", Value = 81)]
        S2C_CheckCardSuccess = 81,
        ETYPE_STC_CHECK_CARD_SUCCESS = S2C_CheckCardSuccess,
            
        [ProtoEnum(Name = @"S2C_CheckCardEnd", Value = 82)]
        S2C_CheckCardEnd = 82,
        ETYPE_STC_GAME_CHECK_CARD_END = S2C_CheckCardEnd,
            
        [ProtoEnum(Name = @"S2C_NotifyUserTouchCard", Value = 83)]
        S2C_NotifyUserTouchCard = 83,
        ETYPE_STC_NOTIFY_USER_TOUCH_CARD = S2C_NotifyUserTouchCard,
            
        [ProtoEnum(Name = @"S2C_BroadUserStartOutCard", Value = 84)]
        S2C_BroadUserStartOutCard = 84,
        ETYPE_STC_BRO_USER_START_OUT_CARD = S2C_BroadUserStartOutCard,
            
        /// <summary>
        /// No arithmetic links a client id to a server one. C2S_Login is 1 and S2C_LoginSuccess is
        /// 65, a gap of 64, while C2S_OutCard is 10 and S2C_BroadUserOutCard is 85, a gap of 75.
        /// </summary>
        [ProtoEnum(Name = @"S2C_BroadUserOutCard", Value = 85)]
        S2C_BroadUserOutCard = 85,
        ETYPE_STC_BRO_USER_OUT_CARD = S2C_BroadUserOutCard,
            
        [ProtoEnum(Name = @"S2C_BroadWaitCard", Value = 86)]
        S2C_BroadWaitCard = 86,
        ETYPE_STC_BRO_WAIT_CARD = S2C_BroadWaitCard,
            
        [ProtoEnum(Name = @"S2C_BroadUserDoubleCard", Value = 87)]
        S2C_BroadUserDoubleCard = 87,
        ETYPE_STC_BRO_USER_DOUBLE_CARD = S2C_BroadUserDoubleCard,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCard", Value = 88)]
        S2C_BroadUserThreeCard = 88,
        ETYPE_STC_BRO_USER_THREE_CARD = S2C_BroadUserThreeCard,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCardBeGrab", Value = 89)]
        S2C_BroadUserThreeCardBeGrab = 89,
        ETYPE_STC_BRO_USER_THREE_CARD_BE_GRAB = S2C_BroadUserThreeCardBeGrab,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCardSettle", Value = 90)]
        S2C_BroadUserThreeCardSettle = 90,
        ETYPE_STC_BRO_USER_THREE_CARD_SETTLE = S2C_BroadUserThreeCardSettle,
            
        [ProtoEnum(Name = @"S2C_BroadUserWinCard", Value = 91)]
        S2C_BroadUserWinCard = 91,
        ETYPE_STC_BRO_USER_WIN_CARD = S2C_BroadUserWinCard,
            
        [ProtoEnum(Name = @"S2C_BroadWaitPay", Value = 92)]
        S2C_BroadWaitPay = 92,
        ETYPE_STC_BRO_WAIT_PAY = S2C_BroadWaitPay,
            
        [ProtoEnum(Name = @"S2C_BroadUserGiveUp", Value = 93)]
        S2C_BroadUserGiveUp = 93,
        ETYPE_STC_BRO_USER_GIVE_UP = S2C_BroadUserGiveUp,
            
        [ProtoEnum(Name = @"S2C_BroadUserPayEnd", Value = 94)]
        S2C_BroadUserPayEnd = 94,
        ETYPE_STC_BRO_USER_PAY_END = S2C_BroadUserPayEnd,
            
        [ProtoEnum(Name = @"S2C_EnterMustLostState", Value = 95)]
        S2C_EnterMustLostState = 95,
        ETYPE_STC_ENTER_MUST_LOST_STATE = S2C_EnterMustLostState,
            
        [ProtoEnum(Name = @"S2C_FinishMustLostState", Value = 96)]
        S2C_FinishMustLostState = 96,
        ETYPE_STC_FINISH_MUST_LOST_STATE = S2C_FinishMustLostState,
            
        [ProtoEnum(Name = @"S2C_GameEnd", Value = 97)]
        S2C_GameEnd = 97,
        ETYPE_STC_GAME_END = S2C_GameEnd,
            
        [ProtoEnum(Name = @"S2C_MatchEnd", Value = 98)]
        S2C_MatchEnd = 98,
        ETYPE_STC_MATCH_END = S2C_MatchEnd,
            
        /// <summary>
        /// The chat ids 99, 100 and 101 and the gift id 102 come in the same order as the client's
        /// 16 to 19.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ChatStr", Value = 99)]
        S2C_ChatStr = 99,
        ETYPE_STC_CHAT_STR = S2C_ChatStr,
            
        [ProtoEnum(Name = @"S2C_ChatExp", Value = 100)]
        S2C_ChatExp = 100,
        ETYPE_STC_CHAT_EXP = S2C_ChatExp,
            
        [ProtoEnum(Name = @"S2C_ChatCommonStr", Value = 101)]
        S2C_ChatCommonStr = 101,
        ETYPE_STC_CHAT_COMMON_STR = S2C_ChatCommonStr,
            
        [ProtoEnum(Name = @"S2C_Gift", Value = 102)]
        S2C_Gift = 102,
        ETYPE_STC_GIFT = S2C_Gift,
            
        [ProtoEnum(Name = @"S2C_SysNotify", Value = 103)]
        S2C_SysNotify = 103,
        ETYPE_STC_SYS_NOTIFY = S2C_SysNotify,
            
        [ProtoEnum(Name = @"S2C_NetBlocking", Value = 104)]
        S2C_NetBlocking = 104,
        ETYPE_STC_NET_BLOCKING = S2C_NetBlocking,
            
        /// <summary>
        /// Both destroy-table server ids, 105 and 106, sit exactly eighty above the client's 25 and
        /// 26.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ReqDestroyTable", Value = 105)]
        S2C_ReqDestroyTable = 105,
        ETYPE_STC_REQ_DESTROY_TABLE = S2C_ReqDestroyTable,
            
        [ProtoEnum(Name = @"S2C_RespDestroyTable", Value = 106)]
        S2C_RespDestroyTable = 106,
        ETYPE_STC_RESP_DESTROY_TABLE = S2C_RespDestroyTable,
            
        /// <summary>
        /// S2C_BroadOutCardIndex 107 and S2C_BroadTouchCardInsertIndex 108 follow the same order as
        /// the client's 29 and 30.
        /// </summary>
        [ProtoEnum(Name = @"S2C_BroadOutCardIndex", Value = 107)]
        S2C_BroadOutCardIndex = 107,
        ETYPE_STC_BRO_OUTCARD_INDEX = S2C_BroadOutCardIndex,
            
        [ProtoEnum(Name = @"S2C_BroadTouchCardInsertIndex", Value = 108)]
        S2C_BroadTouchCardInsertIndex = 108,
        ETYPE_STC_BRO_TOUCH_CARD_INSERT_INDEX = S2C_BroadTouchCardInsertIndex,
            
        [ProtoEnum(Name = @"S2C_BroadUserOtherWinLoss", Value = 109)]
        S2C_BroadUserOtherWinLoss = 109,
        ETYPE_STC_BRO_USER_OTHER_WIN_LOSS = S2C_BroadUserOtherWinLoss,
            
        [ProtoEnum(Name = @"S2C_BroadRoomIsDestroy", Value = 110)]
        S2C_BroadRoomIsDestroy = 110,
        ETYPE_STC_BRO_ROOM_IS_DESTROY = S2C_BroadRoomIsDestroy,
            
        /// <summary>
        /// The history names differ only by prefix. The CTS_ and ROOM_ forms mean 31, and the
        /// ETYPE_STC_ form means 111.
        /// </summary>
        [ProtoEnum(Name = @"S2C_RespHistoryInfo", Value = 111)]
        S2C_RespHistoryInfo = 111,
        ETYPE_STC_RESP_HISTORY_INFO = S2C_RespHistoryInfo,
            
        [ProtoEnum(Name = @"S2C_RespHostingOperator", Value = 112)]
        S2C_RespHostingOperator = 112,
        ETYPE_STC_RESP_HOSTING_OPERATOR = S2C_RespHostingOperator,
            
        /// <summary>
        /// Although its name reads Req, S2C_ReqWinLossRecord is a server-range id, 113. The
        /// client's request with the same wording is C2S_ReqWinLossRecord, 33.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ReqWinLossRecord", Value = 113)]
        S2C_ReqWinLossRecord = 113,
        ETYPE_STC_REQ_WIN_LOSS_RECORD = S2C_ReqWinLossRecord,
            
        /// <summary>
        /// The three buy-horse ids run from 114 to 116, while the client has the single
        /// C2S_ReqBuyHorse at 34.
        /// </summary>
        [ProtoEnum(Name = @"S2C_BroadBuyHorseReady", Value = 114)]
        S2C_BroadBuyHorseReady = 114,
        ETYPE_STC_BRO_BUY_HORSE_READY = S2C_BroadBuyHorseReady,
            
        [ProtoEnum(Name = @"S2C_BroadBuyHorseSuccess", Value = 115)]
        S2C_BroadBuyHorseSuccess = 115,
        ETYPE_STC_BRO_BUY_HORSE_SUCCESS = S2C_BroadBuyHorseSuccess,
            
        [ProtoEnum(Name = @"S2C_BroadBuyHorseEnd", Value = 116)]
        S2C_BroadBuyHorseEnd = 116,
        ETYPE_STC_BRO_BUY_HORSE_END = S2C_BroadBuyHorseEnd,
            
        /// <summary>
        /// Every server id from 64 to 117 has an alias, and 118 below is the only one without.
        /// </summary>
        [ProtoEnum(Name = @"S2C_BroadUserVoice", Value = 117)]
        S2C_BroadUserVoice = 117,
        ETYPE_STC_BRO_USER_VOICE = S2C_BroadUserVoice,
            
        /// <summary>
        /// The highest id, 118, goes out as 0x00 0x76. Ids up to 32767 survive the (short) cast in
        /// GameSocket.Send, and larger ones would wrap to negative values. This member has no
        /// trailing comma, so an entry added after it needs one here.
        /// </summary>
        [ProtoEnum(Name = @"S2C_RespOpenChest", Value = 118)]
        S2C_RespOpenChest = 118
    }
    
}
