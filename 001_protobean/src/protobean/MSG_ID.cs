using ProtoBuf;
namespace protobean
{
    /// <summary>
    /// Each member's numeric value is the identifier carried on the wire, so a value must stay
    /// fixed once clients and server are deployed; renumbering or reusing one makes the two sides
    /// route a message to the wrong handler. New entries need fresh numbers on both sides.
    /// </summary>
    [ProtoContract(Name = @"MSG_ID")]
    public enum MSG_ID
    {
            
        /// <summary>
        /// The Name in each ProtoEnum attribute matches the member name and the Value matches the
        /// member's constant. If one of the pair is edited, the other must be edited too, or schema
        /// output and serialized numbers will disagree.
        /// </summary>
        [ProtoEnum(Name = @"C2S_Login", Value = 1)]
        C2S_Login = 1,
            
        [ProtoEnum(Name = @"C2S_Logout", Value = 2)]
        C2S_Logout = 2,
            
        [ProtoEnum(Name = @"C2S_Heart", Value = 3)]
        C2S_Heart = 3,
            
        [ProtoEnum(Name = @"C2S_UpdateUserInfo", Value = 4)]
        C2S_UpdateUserInfo = 4,
            
        /// <summary>
        /// Values 5 and 6 are skipped, and so are 20 through 23 further down. Leave these gaps
        /// unused unless both sides agree on their meaning, since a number one side still sends
        /// would be read as the new message.
        /// </summary>
        [ProtoEnum(Name = @"C2S_Ready", Value = 7)]
        C2S_Ready = 7,
            
        [ProtoEnum(Name = @"C2S_ChangeCard", Value = 8)]
        C2S_ChangeCard = 8,
            
        [ProtoEnum(Name = @"C2S_CheckCard", Value = 9)]
        C2S_CheckCard = 9,
            
        [ProtoEnum(Name = @"C2S_OutCard", Value = 10)]
        C2S_OutCard = 10,
            
        [ProtoEnum(Name = @"C2S_DoubleCard", Value = 11)]
        C2S_DoubleCard = 11,
            
        [ProtoEnum(Name = @"C2S_ThreeCard", Value = 12)]
        C2S_ThreeCard = 12,
            
        [ProtoEnum(Name = @"C2S_WinCard", Value = 13)]
        C2S_WinCard = 13,
            
        [ProtoEnum(Name = @"C2S_LostCard", Value = 14)]
        C2S_LostCard = 14,
            
        [ProtoEnum(Name = @"C2S_GiveUp", Value = 15)]
        C2S_GiveUp = 15,
            
        [ProtoEnum(Name = @"C2S_ChatStr", Value = 16)]
        C2S_ChatStr = 16,
            
        [ProtoEnum(Name = @"C2S_ChatExp", Value = 17)]
        C2S_ChatExp = 17,
            
        [ProtoEnum(Name = @"C2S_ChatCommonStr", Value = 18)]
        C2S_ChatCommonStr = 18,
            
        [ProtoEnum(Name = @"C2S_Gift", Value = 19)]
        C2S_Gift = 19,
            
        /// <summary>
        /// Numbering jumps from 19 to 24 here; the skipped values follow the same rule as the
        /// earlier gap.
        /// </summary>
        [ProtoEnum(Name = @"C2S_BetResp", Value = 24)]
        C2S_BetResp = 24,
            
        /// <summary>
        /// A request and its answer carry separate identifiers in each direction: 25/26 here pair
        /// with 105/106 from the server, so the peer that receives a request can be told apart from
        /// the one that answers it.
        /// </summary>
        [ProtoEnum(Name = @"C2S_ReqDestroyTable", Value = 25)]
        C2S_ReqDestroyTable = 25,
            
        [ProtoEnum(Name = @"C2S_RespDestroyTable", Value = 26)]
        C2S_RespDestroyTable = 26,
            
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
            
        [ProtoEnum(Name = @"C2S_ReqHostingOperator", Value = 32)]
        C2S_ReqHostingOperator = 32,
            
        [ProtoEnum(Name = @"C2S_ReqWinLossRecord", Value = 33)]
        C2S_ReqWinLossRecord = 33,
            
        [ProtoEnum(Name = @"C2S_ReqBuyHorse", Value = 34)]
        C2S_ReqBuyHorse = 34,
            
        [ProtoEnum(Name = @"C2S_ReqOpenChest", Value = 35)]
        C2S_ReqOpenChest = 35,
            
        /// <summary>
        /// Server-to-client identifiers begin at 64 and client-to-server ones stay below it, so the
        /// direction of a message can be told from its number alone. A new client request must stay
        /// under 64, and a new server message must take a number not yet used above it.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ActionFailed", Value = 64)]
        S2C_ActionFailed = 64,
            
        [ProtoEnum(Name = @"S2C_LoginSuccess", Value = 65)]
        S2C_LoginSuccess = 65,
            
        [ProtoEnum(Name = @"S2C_LogoutSuccess", Value = 66)]
        S2C_LogoutSuccess = 66,
            
        [ProtoEnum(Name = @"S2C_LoginConflict", Value = 67)]
        S2C_LoginConflict = 67,
            
        [ProtoEnum(Name = @"S2C_UpdateUserInfo", Value = 68)]
        S2C_UpdateUserInfo = 68,
            
        [ProtoEnum(Name = @"S2C_Heart", Value = 69)]
        S2C_Heart = 69,
            
        [ProtoEnum(Name = @"S2C_EnterTableSuccess", Value = 70)]
        S2C_EnterTableSuccess = 70,
            
        [ProtoEnum(Name = @"S2C_UserEnter", Value = 71)]
        S2C_UserEnter = 71,
            
        [ProtoEnum(Name = @"S2C_UserOut", Value = 72)]
        S2C_UserOut = 72,
            
        [ProtoEnum(Name = @"S2C_MatchRoundStart", Value = 73)]
        S2C_MatchRoundStart = 73,
            
        [ProtoEnum(Name = @"S2C_GameReadyStart", Value = 74)]
        S2C_GameReadyStart = 74,
            
        [ProtoEnum(Name = @"S2C_UserReady", Value = 75)]
        S2C_UserReady = 75,
            
        [ProtoEnum(Name = @"S2C_DealCardStart", Value = 76)]
        S2C_DealCardStart = 76,
            
        /// <summary>
        /// Card exchange has three server stages, start, per-user success and end (77 to 79). Card
        /// checking follows the same pattern at 80 to 82, so a handler for one group can be
        /// modelled on the other.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ChangeCardStart", Value = 77)]
        S2C_ChangeCardStart = 77,
            
        [ProtoEnum(Name = @"S2C_ChangeCardSuccess", Value = 78)]
        S2C_ChangeCardSuccess = 78,
            
        [ProtoEnum(Name = @"S2C_ChangeCardEnd", Value = 79)]
        S2C_ChangeCardEnd = 79,
            
        [ProtoEnum(Name = @"S2C_CheckCardStart", Value = 80)]
        S2C_CheckCardStart = 80,
            
        [ProtoEnum(Name = @"S2C_CheckCardSuccess", Value = 81)]
        S2C_CheckCardSuccess = 81,
            
        [ProtoEnum(Name = @"S2C_CheckCardEnd", Value = 82)]
        S2C_CheckCardEnd = 82,
            
        [ProtoEnum(Name = @"S2C_NotifyUserTouchCard", Value = 83)]
        S2C_NotifyUserTouchCard = 83,
            
        [ProtoEnum(Name = @"S2C_BroadUserStartOutCard", Value = 84)]
        S2C_BroadUserStartOutCard = 84,
            
        [ProtoEnum(Name = @"S2C_BroadUserOutCard", Value = 85)]
        S2C_BroadUserOutCard = 85,
            
        [ProtoEnum(Name = @"S2C_BroadWaitCard", Value = 86)]
        S2C_BroadWaitCard = 86,
            
        [ProtoEnum(Name = @"S2C_BroadUserDoubleCard", Value = 87)]
        S2C_BroadUserDoubleCard = 87,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCard", Value = 88)]
        S2C_BroadUserThreeCard = 88,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCardBeGrab", Value = 89)]
        S2C_BroadUserThreeCardBeGrab = 89,
            
        [ProtoEnum(Name = @"S2C_BroadUserThreeCardSettle", Value = 90)]
        S2C_BroadUserThreeCardSettle = 90,
            
        [ProtoEnum(Name = @"S2C_BroadUserWinCard", Value = 91)]
        S2C_BroadUserWinCard = 91,
            
        [ProtoEnum(Name = @"S2C_BroadWaitPay", Value = 92)]
        S2C_BroadWaitPay = 92,
            
        [ProtoEnum(Name = @"S2C_BroadUserGiveUp", Value = 93)]
        S2C_BroadUserGiveUp = 93,
            
        [ProtoEnum(Name = @"S2C_BroadUserPayEnd", Value = 94)]
        S2C_BroadUserPayEnd = 94,
            
        [ProtoEnum(Name = @"S2C_EnterMustLostState", Value = 95)]
        S2C_EnterMustLostState = 95,
            
        [ProtoEnum(Name = @"S2C_FinishMustLostState", Value = 96)]
        S2C_FinishMustLostState = 96,
            
        [ProtoEnum(Name = @"S2C_GameEnd", Value = 97)]
        S2C_GameEnd = 97,
            
        [ProtoEnum(Name = @"S2C_MatchEnd", Value = 98)]
        S2C_MatchEnd = 98,
            
        [ProtoEnum(Name = @"S2C_ChatStr", Value = 99)]
        S2C_ChatStr = 99,
            
        [ProtoEnum(Name = @"S2C_ChatExp", Value = 100)]
        S2C_ChatExp = 100,
            
        [ProtoEnum(Name = @"S2C_ChatCommonStr", Value = 101)]
        S2C_ChatCommonStr = 101,
            
        [ProtoEnum(Name = @"S2C_Gift", Value = 102)]
        S2C_Gift = 102,
            
        [ProtoEnum(Name = @"S2C_SysNotify", Value = 103)]
        S2C_SysNotify = 103,
            
        [ProtoEnum(Name = @"S2C_NetBlocking", Value = 104)]
        S2C_NetBlocking = 104,
            
        [ProtoEnum(Name = @"S2C_ReqDestroyTable", Value = 105)]
        S2C_ReqDestroyTable = 105,
            
        [ProtoEnum(Name = @"S2C_RespDestroyTable", Value = 106)]
        S2C_RespDestroyTable = 106,
            
        [ProtoEnum(Name = @"S2C_BroadOutCardIndex", Value = 107)]
        S2C_BroadOutCardIndex = 107,
            
        [ProtoEnum(Name = @"S2C_BroadTouchCardInsertIndex", Value = 108)]
        S2C_BroadTouchCardInsertIndex = 108,
            
        [ProtoEnum(Name = @"S2C_BroadUserOtherWinLoss", Value = 109)]
        S2C_BroadUserOtherWinLoss = 109,
            
        [ProtoEnum(Name = @"S2C_BroadRoomIsDestroy", Value = 110)]
        S2C_BroadRoomIsDestroy = 110,
            
        [ProtoEnum(Name = @"S2C_RespHistoryInfo", Value = 111)]
        S2C_RespHistoryInfo = 111,
            
        [ProtoEnum(Name = @"S2C_RespHostingOperator", Value = 112)]
        S2C_RespHostingOperator = 112,
            
        /// <summary>
        /// This server message reuses the "Req" prefix of the client request 33, unlike the other
        /// server replies, which use "Resp". Its number is what routing uses, so the name alone
        /// does not show whether it is a request or a reply.
        /// </summary>
        [ProtoEnum(Name = @"S2C_ReqWinLossRecord", Value = 113)]
        S2C_ReqWinLossRecord = 113,
            
        /// <summary>
        /// The buy-horse broadcasts 114 to 116 answer the client request 34 in the same start,
        /// success and end pattern.
        /// </summary>
        [ProtoEnum(Name = @"S2C_BroadBuyHorseReady", Value = 114)]
        S2C_BroadBuyHorseReady = 114,
            
        [ProtoEnum(Name = @"S2C_BroadBuyHorseSuccess", Value = 115)]
        S2C_BroadBuyHorseSuccess = 115,
            
        [ProtoEnum(Name = @"S2C_BroadBuyHorseEnd", Value = 116)]
        S2C_BroadBuyHorseEnd = 116,
            
        [ProtoEnum(Name = @"S2C_BroadUserVoice", Value = 117)]
        S2C_BroadUserVoice = 117,
            
        /// <summary>
        /// This is the last member and has no trailing comma. A value added after it needs a comma
        /// on this line and a number higher than 118 that is not already in use.
        /// </summary>
        [ProtoEnum(Name = @"S2C_RespOpenChest", Value = 118)]
        S2C_RespOpenChest = 118
    }
    
}
