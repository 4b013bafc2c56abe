using System;

/// <summary>
/// Room listing entry; most options arrive as strings, where "" and "0" both mean off, as the field
/// comments list.
/// </summary>
[Serializable]
public class S2CRoomItem
{
	public string tableType;//参阅 table_player_count
	public string rid;
	public int PlayerCount;
	public string takeoutType;//抽牌方式 "","无抽","定抽","随抽"
	public string takeoutNum;
	public string isChangeCard;//换牌 ""无换牌 "0"无换牌 "1"换牌
	public string isForwardCall;//转圈最大 ""无转圈最大"0"无转圈最大 "1"转圈最大
	public string isOneNine;//19 "","0","1"
	public string isSkyEarth;//天地 "","0","1"
	public string MaxMulti;//序列 封顶 2 3 4 5 6 7 8
	public string WheelMax;//序列 转圈封顶 2 4 8 16 32
	public string selfDrawnAdd; //自摸加底
}//房间数据
