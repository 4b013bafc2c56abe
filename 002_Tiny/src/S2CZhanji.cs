using System;

/// <summary>
/// One match-record summary; icon holds one entry per player shown.
/// </summary>
[Serializable]
public class S2CZhanji 
{
  /// <summary>
  /// 头像
  /// </summary>
	public string[] icon;
  /// <summary>
  /// 房间类型 1 斗地主 2 跑得快 3双扣 4 德州 12 麻将
  /// </summary>
  public int roomType;
  /// <summary>
  /// 时间
  /// </summary>
	public string decordTime;
  /// <summary>
  /// 玩家数量
  /// </summary>
  public int num;
  /// <summary>
  /// 战绩id
  /// </summary>
	public string recordId;
}
