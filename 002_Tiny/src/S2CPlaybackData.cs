/*
 * Data shapes for a game replay. S2CPlaybackData wraps a PlaybackDataList that carries the
 * recorded protocol messages in order, the dealing seat, the table cards, the room rule config,
 * and each player's cards and identity. MsgProtoData keeps each step's body as an undecoded string
 * next to its protocol ID.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class MsgProtoData
{
  /// <summary>
  /// 协议ID
  /// </summary>
  public int MsgID;
  /// <summary>
  /// 消息内容
  /// </summary>
  public string MsgData;
}
/// <summary>
/// Has no constructor, so Steps stays null until assigned, unlike PlaybackDataList.
/// </summary>
public class ProtoDataList
{
  public List<MsgProtoData> Steps;
}

[Serializable]
public class RoomProtoConfig
{
  public int Uid; //最初开房人
  public int Rid; //房间ID
  public int GameType; //玩法
  public bool IsChangeCard; //换牌
  public bool IsForwardCall; //转圈最大
  public bool IsOneNine; //199
  public bool IsSkyEarth; //天地
  public int WheelMax; //转圈封顶
  public int MaxMulti; //最大倍
  public int TakeoutType; //抽牌方式
  public int TakeoutNum; //抽牌封顶
  public int TouchCardType; //手动抓牌
}
[Serializable]
public class UserProtoData
{
  public int Uid; //订单最原始的id
  public int SeatId;//订单的当前的座位
  public List<int> HandCards;
  public int CheckCard;
  public List<int> CardChangeOut;
  public List<int> CardChangeIn;
  public int BuyHorseCard;
  public int BuyHorseSeat;
  public int BuyHordeIndex;
  public string Name;
  public int Sex;
  public string Icon;
}//玩家自己的信息
[Serializable]
public class PlaybackDataList
{
  public List<MsgProtoData> Steps;
  /// <summary>
  /// 发牌座位id
  /// </summary>
  public int DealSeatId;
  public List<int> TableCards;
  public RoomProtoConfig Config;//玩法信息
  public List<UserProtoData> Users; //玩家信息
  /// <summary>
  /// Every collection and the config are created up front, so a fresh instance has empty, non-null
  /// members rather than nulls.
  /// </summary>
  public PlaybackDataList()
  {
    Steps = new List<MsgProtoData>();
    TableCards=new List<int>();
    Config = new RoomProtoConfig();
    Users=new List<UserProtoData>();
  }
}
[Serializable]
public class S2CPlaybackData
{
  public int result;
  public PlaybackDataList list;
  /// <summary>
  /// result starts at 0 and list is non-null, so code that reads list.Steps on a
  /// default-constructed reply does not meet a null.
  /// </summary>
  public S2CPlaybackData()
  {
    result = 0;
    list = new PlaybackDataList();
  }
}
