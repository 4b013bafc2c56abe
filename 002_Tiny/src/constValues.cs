/*
 * Declares shared value types: a struct of four rule text strings, and enums for room kinds,
 * seats, timer kinds and player states.
 */
using UnityEngine;

public struct WanFaData
{
    public string strMode;
    public string strModeR;
    public string strZiMo;
    public string strFenDing;

    
}

public enum ROOM_TYPE
{
    /// <summary>
    /// Numbering starts at 1, so a default zero value matches no member.
    /// </summary>
    RoomFangKa_XueLiu =1,
    RoomFangKa_XueZhan,
    RoomJinBi_XueLiu,
    RoomJinBi_XueZhan
}


public enum SeatType
{
    Seat_1 = 0,
    Seat_2,
    Seat_3,
    Seat_4,
    /// <summary>
    /// None is 5, so the value 4 names no seat.
    /// </summary>
    None = 5,
}
public enum TimerType
{
    kTimerOutCard = 0,
    kTimerOperate,
    kTimerChangeCard,
    kTimerDingQue,
    kTimerNone
}
public enum PlayerState
{
    kPlayerStateWaitReady = 0,
    kPlayerStateReady,

    kPlayerStateWaitChange,
    kPlayerStateChange,

    kPlayerStateWaitCheck,
    kPlayerStateCheck,

    kPlayerStateWaitOutCard,
    kPlayerStateOutCardOn,

    kPlayerStateWaitGrabCard,
    kPlayerStateGrabCardOn,

    kPlayerStateSettle,     //结算	
    kPlayerStateDefeat,

    /// <summary>
    /// This alias has the same value as kPlayerStateWaitOutCard.
    /// </summary>
    GameReady = kPlayerStateWaitOutCard,
}
