/// <summary>
/// The suit a player voids. The numbers are the server's code (ProTablePlayerInfo.CheckType) and
/// the ones the DingQuePanel buttons send: 1 wan, 2 tong, 3 tiao.
/// </summary>
public enum DingQueType
{
    kDingQueTypeInvalid = 0,
    kDingQueWan = 1,
    kDingQueTong = 2,
    kDingQueTiao = 3,
}

/// <summary>
/// A claim the server offers (ProWaitActionBean.WaitActionType). Each is numbered by the request
/// that takes it: peng C2S_DoubleCard 11, gang C2S_ThreeCard 12, hu C2S_WinCard 13.
/// </summary>
public enum OperateValue
{
    kOpePeng = 11,
    kOpeGang = 12,
    kOpeHu = 13,
}

/// <summary>
/// Kong codes as ExtraOperateData.cardOperateValue numbers them (2 concealed, 3 exposed).
/// </summary>
public static class OperateFlag
{
    public const int FlagAnGang = 2;
    public const int FlagZhiGang = 3;
}

public static class GameLogic
{
    /// <summary>
    /// The cardOperateValue that Player gives a meld: 2 for a peng, 3 for a gang.
    /// </summary>
    public enum OPERATEVALUE
    {
        Peng = 2,
        Gang = 3,
    }
}

/// <summary>
/// Winning hand patterns, numbered as Tools.CardTypeName documents them.
/// </summary>
public enum CardType
{
    CardType_InValid = 0,
    CardType_Normal,
    CardType_Double,
    CardType_SingleColor,
    CardType_OneNine,
    CardType_Seven,
    CardType_DoubleSingleColor,
    CardType_DoubleTwoFiveEight,
    CardType_SevenDragon,
    CardType_SevenSingleColor,
    CardType_OneNineSingleColor,
    CardType_TwoFiveEightSingleColor,
    CardType_SevenDragonSingleColor,
    CardType_SingleCard,
    CardType_SingleCardSingleColor,
    CardType_Eighteen,
    CardType_EighteenSingleColor,
    CardType_MenQing,
    CardType_ZhongZhang,
}

/// <summary>
/// The tableType a created room is sent with, as Common.ROOM_TYPE_* and tableTypeName number it:
/// 1 血战到底 (blood), 2 血流成河 (bleed).
/// </summary>
public enum CREATE_ROOM_TYPE
{
    POINT_BLOOD = 1,
    POINT_SCORE = 2,
}

/// <summary>
/// A way of winning; only named by a debug key in RoomGameController.
/// </summary>
public class HuWay
{
}
