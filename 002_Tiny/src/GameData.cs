/*
 * Holds one player's flags and counters for the current round, each behind a plain get/set
 * property with no checks. Clear returns most of them to their starting values.
 */
using UnityEngine;

/// <summary>
/// 游戏过程中临时数据
/// </summary>
public class GameData  
{

	//初始补花数
	private int beginHuaNum = 0;
	public int BeginHuaNum { 
		get{return beginHuaNum;} 
		set{beginHuaNum = value;} 
	}
	//花的数量
	private int huaNum = 0;
	public int HuaNum { 
		get{return huaNum;} 
		set{huaNum = value;} 
	}
	//是否听牌
	private bool isTing = false;
	public bool IsTing { 
		get{return isTing;} 
		set{isTing = value;} 
	}
	//是否存在
	private bool isExist = false;
	public bool IsExist { 
		get{return isExist;} 
		set{isExist = value;} 
	}
	//是否AI
	private bool isAi = false;
	public bool IsAi { 
		get{return isAi;} 
		set{isAi = value;} 
	}
	//是否准备
	private bool isReady = false;
	public bool IsReady { 
		get{return isReady;} 
		set{isReady = value;} 
	}
	//是否正在玩
	private bool isPlaying = false;
	public bool IsPlaying { 
		get{return isPlaying;} 
		set{isPlaying = value;} 
	}
	//是否轮到我出牌
	private bool isMyTurn = false;
	public bool IsMyTurn { 
		get{return isMyTurn;} 
		set{isMyTurn = value;} 
	}


	//是否庄
	private bool isBank = false;
	public bool IsBank { 
		get{return isBank;} 
		set{isBank = value;} 
	}
	//可以听牌的牌
	private int[] tingInfos;
	public int[] TingInfos { 
		get{return tingInfos;} 
		set{tingInfos = value;} 
	}



	/// <summary>
	/// IsExist and TingInfos are left as they are.
	/// </summary>
	public void Clear(){
		beginHuaNum = 0;
		huaNum = 0;
		isTing = false;
		isAi = false;
		isReady = false;
		isPlaying = false;
		isMyTurn = false;
		isBank = false;
	}

}
