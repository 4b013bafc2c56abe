/*
 * Decides whether a group of tile integers is a winning hand, finds which tiles would complete a
 * hand, and scores a finished hand. Each tile is stored as suit base + rank, with rank 1 to 9 and
 * suit bases 16, 32 and 48, so value / 16 gives the suit and value % 16 the rank. CheckHUInfo and
 * CheckHuWhenRemoveAQue add each candidate tile outside the missing suit and ask IsCanHU. IsCanHU
 * picks a pair and lets HuPaiPanDin strip away triplets and runs. The pattern checks feed
 * GetFanShu, which returns the score of the first pattern that matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps a tile that could be discarded to the tiles that would then complete the hand.
/// </summary>
public class HuNeedCardsInfo
{
	public Dictionary<int,List<int>> dicHuNeedsCards;
	
public	HuNeedCardsInfo(){

		dicHuNeedsCards = new Dictionary<int, List<int>> ();
		
		}
}

public class CheckHu
{   private static CheckHu _instance;
	public static CheckHu instance{ get { if (_instance == null) { _instance = new CheckHu (); } return _instance; } }

	//checkHU
	//判断听牌
	//listCanHu：可以听牌的牌
	//NeedsCards:听牌对应的字典
	public static void CheckHUInfo (List<int> list, int queStartValue, out List<int> listCanHu, out HuNeedCardsInfo info)
	{
		listCanHu = new List<int> ();
		info = new HuNeedCardsInfo ();
		info.dicHuNeedsCards = new Dictionary<int, List<int>> ();
		int lastValue = 0;
		bool hu = false;//听牌
		// Each pass removes the tile at index i from a copy of the hand and tries every candidate
		// draw against the tiles that are left.
		for (int i = 0; i < list.Count; i++) {//循环所有手牌 手牌数：2，5，8，11，14
			var nList = new List<int>(list);
			int itemValue = nList [i];
			nList.RemoveAt (i);//移除玩家手牌
			// A repeat of the previous value is not tested again; it is added again only if hu is
			// still true from the last test made for the previous tile.
			if (lastValue == itemValue) {
				if (hu) {
					listCanHu.Add (itemValue);
				}
				continue;
			} else {
				// Candidates run 17 to 25, 33 to 41 and 49 to 57, skipping the suit whose base is
				// queStartValue.
				int putValue = 17;//循环手牌库1万：17 => 1筒：33
				while (putValue < 64) {
					// A candidate inside the missing suit jumps to its base + 16, and the += 1
					// below turns that into the next suit's 1: with queStartValue 32, 33 becomes
					// 48 and then 49. When the missing suit is the last one, 64 + 1 ends the loop.
					if (putValue > queStartValue && putValue < (queStartValue + 16)) {
						putValue = queStartValue + 16;
						//跳过缺的一门
					} else {
						hu = IsCanHU (nList, putValue);//听牌才返回true

						if (hu) {
							// itemValue is added once for each winning candidate, so listCanHu can
							// hold the same tile several times.
							listCanHu.Add (itemValue);
							if(!info.dicHuNeedsCards.ContainsKey(itemValue))
								info.dicHuNeedsCards.Add (itemValue, new List<int> ());
							info.dicHuNeedsCards [itemValue].Add (putValue);//记录下，打出X牌，可以胡Y牌
						}
						
						// After rank 9 the value moves up by 7 and then by 1, from the 9 of one
						// suit to the 1 of the next, so 25 becomes 33.
						if (putValue % 16 == 9) {
							putValue = putValue + 7;//跳到下一门的1
						}
					}
					putValue += 1;
					
				}
			}
			lastValue = itemValue;
		}
		
		//打出(key）牌再来X牌，就可听(value)牌 if... dicHuNeedsCards.add（key,value）
		
	}
	//胡听打出某张牌听取的牌
	public static void CheckHuWhenRemoveAQue (List<int> list, int removeValue, int queStartValue, out List<int> listCanHu, out HuNeedCardsInfo info)
	{
		listCanHu = new List<int> ();
		info = new HuNeedCardsInfo ();
		info.dicHuNeedsCards = new Dictionary<int, List<int>> ();
		var nList = new List<int>(list);
		// Only the first copy of removeValue is removed; after that the scan works like
		// CheckHUInfo for that single discard.
		nList.Remove (removeValue);//是否胡听牌之前已经移除设置的打出的牌
		bool hu = false;//听牌
		int putValue = 17;
		while (putValue < 64) {
			if (putValue > queStartValue && putValue < (queStartValue + 16)) {
				putValue = queStartValue + 16;
			} else {
				hu = IsCanHU (nList, putValue);//N：听下一个  true：可以听牌
				
				if (hu) {

					listCanHu.Add (removeValue);
					if(!info.dicHuNeedsCards.ContainsKey(removeValue))
						info.dicHuNeedsCards.Add (removeValue, new List<int> ());
					info.dicHuNeedsCards [removeValue].Add (putValue);
					
				}
				
				if (putValue % 16 == 9) {
					putValue = putValue + 7;
				}
			}
			putValue += 1;
			
		}
		
		
	}

	//重载IsCanHU(传参重载+赋值)
	public static bool IsCanHU (List<int> mah, int ID)
	{
		List<int> nList = new List<int>(mah);
		nList.Add (ID);
		return IsCanHU (nList);
	}

	//胡牌
	public static bool IsCanHU (List<int> mah)
	{
		List<int> pais = new List<int>(mah);
		
		// Seven pairs is tried before the pair-plus-sets search, and a two-tile hand wins only
		// when it is a pair.
		if (IsQiDui (pais)) {//7对胡牌返回true
			return true;
		} else if (pais.Count == 2) {
			
			return (pais [0] == pais [1]);//手牌对

		}
		// Sorting lets the loop take each distinct value once and lets HuPaiPanDin read the lowest
		// tile at index 0.
		pais.Sort ();
		for (int i = 0; i < pais.Count; i++) {
			var nList = new List<int>(pais);
			//将牌
			var hiddenList = pais.FindAll (n => {
				return pais [i] == n;
			});
			
			// Each value held at least twice is tried as the pair. Two copies are removed, the
			// rest must split into sets, and i skips past the other copies of that value.
			if (hiddenList.Count >= 2) {
				nList.Remove (pais [i]);
				nList.Remove (pais [i]);
				i += hiddenList.Count - 1;
				if (HuPaiPanDin (nList)) {
					return true;
				}
			}
		}
		return false;
	}

	//胡牌判定
	private static bool HuPaiPanDin (List<int> mahs)
	{
		if (mahs.Count == 0) {
			return true;
		} else {
			
			List<int> hiddenList = mahs.FindAll (a => {
				return mahs [0] == a;
			});
			// Three or four copies of the lowest tile are taken as a triplet first; with four
			// copies, the fourth must then start a run.
			if (hiddenList.Count > 2) {
				mahs.Remove (mahs [0]);
				mahs.Remove (mahs [0]);
				mahs.Remove (mahs [0]);
				return HuPaiPanDin (mahs);
			} else {
				//1，2，3条筒
				//顺牌是否存在
				if (mahs.Contains (mahs [0] + 1) && mahs.Contains (mahs [0] + 2)) {
					mahs.Remove (mahs [0] + 2);
					mahs.Remove (mahs [0] + 1);
					mahs.Remove (mahs [0]);
					return HuPaiPanDin (mahs);
				} else {
					return false;
				}
				
				
				
			}
			
			
		}
	}

	//对子胡牌牌型
	public static bool IsDuiZiHu (List<int> list)
	{
		// Beyond being a win, every value except at most one must appear three or more times. i
		// skips whole groups, which needs equal values to sit next to each other.
		if (!IsCanHU (list)) {
			return false;
		}
		bool dui = false;
		for (int i = 0; i < list.Count; i++) {
			List<int> temList = list.FindAll (a => {
				return list [i] == a;
			});
			if (temList.Count < 3) {
				if (dui) {
					return false;
				}
				dui = true;
			}
			i += temList.Count - 1;
		}
		return true;

	}

	//清一色
	public static bool IsQingYiSe (List<int> list)
	{
		// Assumes a non-empty list; an empty list throws on the index. Every tile has the suit of
		// the first (value / 16).
		var first = list [0];
		return list.TrueForAll (n => n / 16 == first / 16);
		
	}

	//带幺九
	public static bool IsDaiYaoJiu (List<int> list)
	{
		if (!IsCanHU (list))
			return false;
		if (list.Count < 14)
			return false;
		bool re = list.Exists (n => {
			
			return ((n % 16 == 1 || n % 16 == 9));
			
		});
		
		if (!re)
			//包含一，九牌型
			return false;//1，9常规牌型
		
		
		var li = new List<int>(list);
		DeepRemove (ref li);//二步处理
		
		// After all terminal runs and triplets are stripped, exactly a pair must be left, and it must
		// itself be a 1 or 9.
		if (li.Count != 2 || li [0] != li [1]) {
			return false;
		}
		
		if (li [0] % 16 == 1 || li [0] % 16 == 9) {
			//固定牌型：三搭牌+幺（余下的手中牌）：1，2，3；9，8，7+1,1 OR  9,9;
			Debug.Log ("带幺九牌型");
			return true;
		}
		return false;
		
	}

	//带幺九前处理
	private static void DeepRemove (ref List<int> list)
	{
		// dic maps a list index to a tile value and gathers the three tiles of one set that
		// contains a 1 or a 9.
		Dictionary<int, int> dic = new Dictionary<int, int> ();
		bool isEnd = false;
		//存在一、九牌
		for (int i = 0; i < list.Count; i++) {
			
			int value = list [i];
			
			var b = (value % 16 == 1 || value % 16 == 9);//true
			
			//存在一，九
			if (b) {
				// A 1 needs partners 1 or 2 ranks above it and a 9 needs partners 1 or 2 ranks
				// below it, and ContainsValue keeps the two partners distinct. With 17 in 17 18 18
				// 19, the partners are 18 and 19, and 17 itself becomes the third entry.
				for (int j = 0; j < list.Count; j++) {//遍历所有手牌（循环）
					int choice = value % 16 == 1 ? list [j] - value : value - list [j];
					if (choice > 0 && choice < 3 && !dic.ContainsValue (list [j])) {
						dic.Add (j, list [j]);
						if (dic.Count >= 2) {
							dic.Add (i, value);
							break;
						}
					}
				}
				// Without a run the 1 or 9 drops its lone partner, and a triplet of it is the set.
				if (dic.Count < 3) {
					dic.Clear ();
					if (list.FindAll (n => n == value).Count >= 3) {
						dic.Add (i, value);
						dic.Add (i + 1, value);
						dic.Add (i + 2, value);
					}
				}
				if (dic.Count == 3) {
					break;
				}
			} else if (i == list.Count - 1) {
				//迭代等于本身
				isEnd = true;
			}
			
		}
		// Values are removed by their first copy. The search repeats while more than two tiles
		// remain and the pass did not end on a last tile that was not a 1 or a 9.
		if (dic.Count == 3) {
			var ids = new List<int>(dic.Values);
			for (int i = 0; i < ids.Count; i++) {
				list.Remove (ids [i]);
			}
			if (list.Count > 2 && !isEnd) {
				DeepRemove (ref list);
			}
		}
		
	}
	
	//七对牌型
	public static bool IsQiDui (List<int> list)
	{
		// Sorts the caller's list in place. The fourteen tiles are compared two at a time, so a
		// value held four times counts as two pairs.
		list.Sort ();

		if (list.Count != 14) {
			return false;
		}
		bool qidui = true;
		for(int i=0;i<list.Count;i++){
			if(list[i]!=list[i+1]){
				qidui = false;
				return qidui;
			}
			i = i + 1;
		}

		return qidui;
		
	}

	//豪华七对牌型
		//有4重的手牌
		public static bool IsLongQiDui(List<int> list){

		if(IsQiDui(list)){
			for (int i = 0; i < list.Count; i++) {
				List<int> temList = list.FindAll (n => {
					return list [i] == n;
				});

					if(temList.Count >3){
					return true;
					
				}
				i += temList.Count;
			}
		}
		return false;
	}

	//将将钩钩
	//都有二
	public static bool IsJiangJingGouGou(List<int> list){
		if(IsDuiZiHu(list)){
			for(int i =0;i<list.Count;i++){
				int a = list[i]%16;
				int result = a%3;
				if(result !=2){
					return false;
				}
			}
			return true;
		}
		return false;
	}

	//十八罗汉
	public static bool Is18LuoHan(List<int> list){
		return list.Count == 18;
	}

	//清十八罗汉
	public static bool IsQing18LuoHan(List<int> list){
		return Is18LuoHan(list)&&IsQingYiSe(list);
	}

	//门清
	//清一色+门清 4番
	public static bool IsMenQing(List<int> list){
		if(IsCanHU(list)){
			if(list.Count == 14){
				return true;

			}
			// With fewer than 14 tiles in hand, the local player's melds decide: each must have a
			// cardOperateValue of 0 or less and a gangType other than 1. A null or empty list
			// gives false.
			List<ExtraOperateData> operData= RoomController.mySelf.cardManager.extraCardsValueList;//吃碰杠手牌数据
			if(operData!=null&&operData.Count>0){
				return operData.TrueForAll(data=>{ return data.cardOperateValue <= 0 && data.gangType != 1;});
			}
		}
		return false;
	}

	//将对
	public static bool IsJiangDui(List<int> list){
		var nList = new List<int>(list);

		if(IsDuiZiHu(list)){
			List<int> hiddenList = null;

			for(int i=0;i<nList.Count ; ++i)
			{
				hiddenList = nList.FindAll (n => {
					return nList[i] == n;
				});

				if(hiddenList.Count < 3)
				{
					break;
				}
			}

			

			if(hiddenList != null)
			{
				// Every tile is a 2, 5 or 8 (rank % 3 == 2).
				return list.TrueForAll (n => (n % 16) % 3 == 2);
			}


			
		}
		
		return false;
	}


	//中张（雀术语）
	public static bool IsZhongZhang(List<int> list){
		return list.TrueForAll (n => {
			return n % 16 != 1 && n % 16 != 9;
		});
	}


	public static int GetFanShu (List<int> handCards, List<int> extraCards = null, bool isFirstCard = false)
	{
		// rList joins the hand and the melds for the checks that look at every tile; the hand-only
		// checks use handCards.
		List<int> rList = new List<int> ();
		rList.AddRange (handCards);
		int num = 0;
		if (extraCards != null) {
			rList.AddRange (extraCards);
			extraCards.Sort ();
			// Sorts the caller's extraCards in place and counts in num the values held four times,
			// so two kongs give num 2.
			for (int i = 0; i < extraCards.Count; i++) {
				List<int> hiddenList = extraCards.FindAll (a => {
					return extraCards [i] == a;
				});
				i += hiddenList.Count - 1;
				if (hiddenList.Count == 4) {
					num += 1;
				}
			}
		}
		// Checks run in priority order and the first match returns. A plain win with no kongs
		// scores 1 + 0 - 1 = 0, and a match in a base-2 branch with one kong scores 2 + 1 - 1 = 2.
		rList.Sort ();
		if (IsQing18LuoHan (rList)) {
			return (8);
		} else if (Is18LuoHan (rList)) {
			return 6;
		} else if (isFirstCard) {
			return 6 + num - 1;
		} else if (IsQingYiSe (handCards) && IsLongQiDui (handCards)) {
			return 5;
		} else if (IsQingYiSe (rList) && handCards.Count == 2) {
			return 5 + num - 1;
		} else if (handCards.Count==2 && IsJiangJingGouGou(rList)) {
			return 5 + num - 1;
		} else if (IsQingYiSe (rList) && IsDaiYaoJiu (rList)) {
			return 5 + num - 1;
		} else if (IsQingYiSe (rList) && IsQiDui (handCards)) {
			return 4;
		} else if (IsLongQiDui (handCards)) {
			return 4;//豪华七对
		} else if (IsQingYiSe (rList) && IsDuiZiHu (handCards)) {
			return 4 + num - 1;
		} else if (IsJiangDui(handCards)){
			return 4 + num - 1;

		}else if (handCards.Count == 2) {
			return 3 + num - 1;
		} else if (IsQiDui (handCards)) {
			return 3 + num - 1;
		} else if (IsDaiYaoJiu (rList)) {
			return 3 + num - 1;
		} else if (IsQingYiSe (rList)) {
			return 3 + num - 1;
		} else if (IsMenQing (handCards) ){
			return 2 + num - 1;
		} else if (IsCanHU (handCards) && IsZhongZhang (rList)) {
			return 2 + num - 1;
		} else if (IsDuiZiHu (handCards)) {
			return 2 + num - 1;
		} else {
			return 1 + num - 1;
		}
	}

}
