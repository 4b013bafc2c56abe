/*
 * Keeps the on-table visuals for one seat's mahjong cards: the hand, discards, melds and winning
 * cards, each as prefab GameObjects under the seat transforms held by RoomGameController. Cards
 * come in through InstantiateCard and OnAddCard, leave through the discard, meld and swap
 * handlers, and RePositionHandCards re-sorts and re-centres the hand after most changes. Seat_1
 * works with real card values, so it can send discard requests and remove cards by value; other
 * seats often hold placeholder values and lose cards from the front or at random. The static
 * lastGrabCardObject and lastOutCardObject are shared by every seat's manager: OnAddCard and
 * OutCardAddToTable set them, and the discard and meld methods read and clear them. ResetGameTable
 * destroys everything and clears the flags for the next round.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using protobean;

/**
 * 牌管理器
 * 视觉部分,一副牌一个
 */
public class CardManager
{
	/// <summary>
	/// Hand cards are spaced one CARD_WIDTH apart along local x, and CARD_HEIGHT and CARD_WIDTH
	/// together size the sideways card in a meld.
	/// </summary>
	public static float CARD_WIDTH = 1.0f;
	public static float CARD_HEIGHT = 1.33f;
	public static float CARD_THICK = 0.66f;
	/// <summary>
	/// Extra leftward offset that sets a freshly grabbed card apart from the rest of the hand.
	/// </summary>
	public static float CARD_GRAB_GAP = 0.4f;

	/// <summary>
	/// Discards are instantiated at scale 1.2, so their grid steps use these scaled sizes.
	/// CARD_OUT_THICK is the height at which they sit above the table.
	/// </summary>
	public static float CARD_OUT_WIDTH = CARD_WIDTH * 1.2f;
	public static float CARD_OUT_THICK = CARD_THICK * 0.6f;
	public static float CARD_OUT_HEIGHT = CARD_HEIGHT * 1.2f;

	/// <summary>
	/// Set by OnDealCard and cleared by ResetGameTable. The int-range OnDealCardStep checks it.
	/// </summary>
	private bool isReadyDealCard = false;//标记开始发牌
	/// <summary>
	/// Set by CoverHandCardsAfterWinCard. Cleared by StandHandCardsOnGameOver and ResetGameTable.
	/// While it is set, OnOutCard just drops the grabbed card.
	/// </summary>
	private bool isWinCardAndCoverHandCards = false;//标记胡牌后的盖牌状态
	/// <summary>
	/// A value counts as que when it is strictly between this and this plus 10. For example, 48
	/// makes 49 to 57 que.
	/// </summary>
	public int queTypeStartValue = 0;
	/// <summary>
	/// Running x cursor for meld cards. It persists across melds within a round, so each new meld
	/// starts where the last one ended, and ResetGameTable resets it to 0.
	/// </summary>
	private float extraCardsPosX = 0.0f;//副牌x坐标

	/// <summary>
	/// Static, so the last discard from any seat is visible to every seat's manager.
	/// </summary>
	public static SeatType lastOutCardSeat;
	public static int lastOutCardValue;


	public List<GameObject> handCardsObjectList;//用于隐藏手牌
	public List<ExtraOperateData> extraCardsValueList;//杠碰之后的牌
	public List<int> outCardsValueList;//出牌
	public List<GameObject> outCardsObjectList;//出牌
	public List<int> huCardsValueList;//胡的牌
	public List<GameObject> huCardsObjectList;//胡的牌
	public SeatType seatType;

	/// <summary>
	/// Static and shared by all seats, so only one grabbed card is tracked across the whole table
	/// at a time. Most removal paths set it back to null.
	/// </summary>
	public static GameObject lastGrabCardObject;//最后生成的牌
	public static GameObject lastOutCardObject;//最后生成的牌


	/// <summary>
	/// Set by RequestOutCard and matched against the server's reply in OnOutCardSuccess, which then
	/// clears it.
	/// </summary>
	private Card theOutCard;//打出的牌
	private Player player;

	public CardManager (SeatType seat, Player _player)
	{
		seatType = seat;
		player = _player;
		handCardsObjectList = new List<GameObject> ();
		extraCardsValueList = new List<ExtraOperateData> ();
		outCardsValueList = new List<int> ();
		outCardsObjectList = new List<GameObject> ();
		huCardsValueList = new List<int> ();
		huCardsObjectList = new List<GameObject> ();
	}



	/// <summary>
	/// Does not use either array; it only raises the deal flag.
	/// </summary>
	public void OnDealCard (int[] handCards, int[] buhuaCards)
	{

		isReadyDealCard = true;
	}



	public void OnDealCardStep (int startIndex, int endIndex)
	{
		if (isReadyDealCard) {
		}
	}

	/**
	 * 生成手牌
	 */
	public void OnDealCardStep (int[] cards, bool isPlayAnim = true)
	{
		// Each card is placed with cardsCount fixed at 13 and its index equal to the list's
		// current length. For example, the first card lands at x = 6, the second at 5, and the
		// thirteenth at -6.
		if (handCardsObjectList == null) {
			handCardsObjectList = new List<GameObject> ();
		}

		for (int i = 0; i < cards.Length; i++) {
			GameObject go = InstantiateCard (cards [i], 
				                handCardsObjectList.Count, 13, false);
			if (isPlayAnim) {
				PlayCardMoveInAnim (go);
			}
		}
	}

	/**
	 * 重连genera初始化手牌 （直接生成，无动画）
	 */
	public void OnDealCardOnReconnect (int[] cards)
	{
		if (handCardsObjectList == null) {
			handCardsObjectList = new List<GameObject> ();
		}

		for (int i = 0; i < cards.Length; i++) {
			// Here the layout count is the array length, but RePositionHandCards below replaces
			// these positions anyway.
			GameObject go = InstantiateCard (cards [i], 
				                handCardsObjectList.Count, cards.Length, false);
			// The que flags must be set before the re-sort and recolouring below, because both
			// read isQueType.
			if (seatType == SeatType.Seat_1) {
				if (cards [i] > queTypeStartValue && cards [i] < queTypeStartValue + 10) {
					go.GetComponent<Card> ().isQueType = true;
				}
			}

		}

		RePositionHandCards ();
		ResetCardsColor ();
	}

	/// <summary>
	/// Creates one card and appends it to handCardsObjectList, so every call grows the hand list.
	/// Its x is (cardsCount / 2 - currentIndex) * CARD_WIDTH, minus CARD_GRAB_GAP when it is a
	/// grabbed card. Seat_1 cards go on the Orth layer; all seats use their own tag and hand
	/// transform.
	/// </summary>
	public GameObject InstantiateCard (int cardValue, int currentIndex, int cardsCount, bool IsGrabCard = false)
	{
		float posX = 0.0f;
		int halfCount = cardsCount / 2;
		posX = halfCount * CARD_WIDTH;

		// Negative placeholder values such as -1 are loaded as the mj_0x00 prefab.
		if (cardValue < 1) {
			cardValue = 0;
		}
		// The prefab name is the value as two-digit uppercase hex; for example, 18 loads mj_0x12.
		GameObject go = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue), typeof(GameObject))) as GameObject;
		if (seatType == SeatType.Seat_1) {
			go.transform.parent = RoomGameController.instance.handCardTransformSeats [(int)seatType];
			go.layer = LayerMask.NameToLayer (LayerName.Orth);
		} else {
			go.transform.parent = RoomGameController.instance.handCardTransformSeats [(int)seatType];
		}

		if (IsGrabCard) {
			go.transform.localPosition = new Vector3 (posX - currentIndex * CARD_WIDTH - CARD_GRAB_GAP, 0.0f, 0.0f);
		} else {
			go.transform.localPosition = new Vector3 (posX - currentIndex * CARD_WIDTH, 0.0f, 0.0f);
		}

		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.tag = TagName.TagNameBySeatList [(int)seatType];
		Card card = go.GetComponent<Card> ();
		if (card == null) {
			card = go.AddComponent<Card> ();
		}
		// This is the index passed in, which need not match the list position after a later sort.
		card.cardIndexInCardManager = currentIndex;
		card.SetCardManager (this);
		card.cardValue = cardValue;
		card.seatType = seatType;

		handCardsObjectList.Add (go);

		return go;
	}

	public GameObject OnAddCard (int cardValue)
	{
		// With 13 cards in hand, index and count are both 14, so halfCount is 7 and x = 7 - 14 -
		// 0.4 = -7.4. That puts the card one slot plus the gap beyond the last hand card at -6.
		lastGrabCardObject = InstantiateCard (cardValue, 
			handCardsObjectList.Count + 1, handCardsObjectList.Count + 1, true);
		
		if (seatType == SeatType.Seat_1) {
			if (cardValue > queTypeStartValue && cardValue < queTypeStartValue + 10) {
				lastGrabCardObject.GetComponent<Card> ().isQueType = true;
			}
		}

		// Both the slide-in and the sound play for every seat.
		PlayCardMoveInAnim (lastGrabCardObject);
		AudioManager.ins.PlayCommon ("111_addcard");
		return lastGrabCardObject;

	}

	/// <summary>
	/// iTween.MoveFrom animates from the given point to the card's current position. For cards at y
	/// = 0, as InstantiateCard places them, the card starts one unit along local z and slides in
	/// over 0.2 s. Nothing is animated in playback mode.
	/// </summary>
	public void PlayCardMoveInAnim (GameObject go)
	{
		if (go != null&&!PlaybackManager.Ins.isPlaybackMode) {
			Hashtable args = iTween.Hash (
				                 "x", go.transform.localPosition.x,
				                 "y", go.transform.localPosition.y,
				                 "z", go.transform.localPosition.y + 1.0f,
				                 "islocal", true,
				                 "time", 0.2f
			                 );
			iTween.MoveFrom (go, args);

		}

	}

	/**
	 * 玩家打牌请求
	 */
	public void RequestOutCard (Card card, bool isTing, bool isDelay = false)
	{
		// Only Seat_1 can send discard requests.
		if (seatType != SeatType.Seat_1) {
			return;
		}
		// While any que card is held, a non-que card is refused with a message. ResetCardsColor
		// darkens the same cards.
		if (!card.isQueType && HasQueCard ()) {
			EC.dispatch (EventList.ROOM_SHOW_MSG, "请优先出缺牌哦");
			return;
		}
		// Remembered so OnOutCardSuccess can find the object when the server confirms.
		theOutCard = card;
		ProCtsOutCard pd = new ProCtsOutCard ();

		pd.Card = card.cardValue;
		// Any pending delayed discard under the same timer key is removed first, so at most one is
		// queued. OutCardAction sends it after 1 s.
		if (isDelay) {
			Debug.Log ("delay  1s outcard " + pd.Card);
			TimerManager.ins.RemoveTimer ("isWinCardAndOutCard");
			TimerManager.ins.AddTimer (this, "isWinCardAndOutCard", 1, OutCardAction, pd);
		} else {
			SocketMgr.room.SendMsg (ROOM_MSG_ID.CTS_OUT_CARD, pd);
		}

	}

	/// <summary>
	/// Timer callback for a delayed discard. It expects the ProCtsOutCard passed to AddTimer.
	/// </summary>
	public void OutCardAction (System.Object _data)
	{
		ProCtsOutCard pd = _data as ProCtsOutCard;
		Debug.Log ("OutCardAction  outcard " + pd.Card);
		SocketMgr.room.SendMsg (ROOM_MSG_ID.CTS_OUT_CARD, pd);
	}



	/**
	 * 出牌成功
	 */
	public void OnOutCardSuccess (int cardValue, bool isTing, bool isAi)
	{
		//通过value找到要从手牌中移除的牌
		if (theOutCard == null || theOutCard.cardValue != cardValue) {
			// If the remembered card is missing or has another value, the grabbed card is tried
			// next, then the first hand card with that value.
			if (lastGrabCardObject != null) {
				theOutCard = lastGrabCardObject.GetComponent<Card> ();	
			}

			// When the grabbed card is the one discarded, lastGrabCardObject is cleared here.
			// RecaculateCardsPosAndPlayAnimInSeat1 then takes its simple path: remove the card and
			// fully re-sort.
			if (theOutCard == null || theOutCard.cardValue != cardValue) {
				for (int i = 0; i < handCardsObjectList.Count; i++) {
					Card card = handCardsObjectList [i].GetComponent<Card> ();
					if (card.cardValue == cardValue) {
						theOutCard = card;
						break;
					}

				}
			} else {
				//打出的是抓到的牌
				lastGrabCardObject = null;
			}

		}
		// The card is laid out again and destroyed only when its value matches the confirmed one.
		if (theOutCard.cardValue == cardValue) {


			//重新计算剩余牌的坐标，最后一张抓到的牌坐标为0或负数

			RecaculateCardsPosAndPlayAnimInSeat1 (theOutCard);
			//销毁
			GameObject.Destroy (theOutCard.gameObject);
		}

		// Both references are cleared so the next discard starts its lookup fresh.
		theOutCard = null;
		lastGrabCardObject = null;
	}

	/**
	 * 出的牌为抓到的牌，则抓到的牌恢复位置  否则出牌位置让出来 抓到的牌移动到出牌的位置
	 */
	public void RecaculateCardsPosAndPlayAnimInSeat1 (Card outCard)
	{
		// With a grabbed card present, the other cards are shifted in place and the grabbed card
		// flies into its sorted slot. Without one, the card is removed and the hand fully
		// re-sorted.
		if (lastGrabCardObject != null) {
			
			int hindex = handCardsObjectList.IndexOf (outCard.gameObject);
			//把手中最右边的牌作为重新计算的牌，用于平移
			int lastHandCard = handCardsObjectList.Count - 2;

			Card cardGrab = lastGrabCardObject.GetComponent<Card> ();

			Vector3 orgLocalPos = outCard.gameObject.transform.localPosition;
			Vector3 belocation = handCardsObjectList [lastHandCard].transform.localPosition;
			// When the grabbed card itself is discarded, it is only removed from the list. The
			// remaining cards keep their positions and there is no animation.
			if (lastGrabCardObject == outCard.gameObject) {
				handCardsObjectList.Remove (theOutCard.gameObject);
			} else {
				// When the grabbed card has the same value as the discard, it takes the discard's
				// list slot and position. For example, [A,B,X,C,G] becomes [A,B,X,C], then
				// [A,B,G,X,C], then [A,B,G,C].
				if (outCard.cardValue == cardGrab.cardValue) {
					//重新设置最右边牌的坐标
					//需要平移的坐标为出牌的坐标
					belocation = outCard.gameObject.transform.localPosition;
					handCardsObjectList.RemoveAt (handCardsObjectList.Count - 1);
					handCardsObjectList.Insert (handCardsObjectList.IndexOf (outCard.gameObject), lastGrabCardObject);
					handCardsObjectList.Remove (outCard.gameObject);
				} else {//出的牌不是摸到的牌

					// Every card from the discard's index up to, but not including, the last one
					// (the grabbed card) moves one CARD_WIDTH toward +x to close the gap.
					int soucrceIndex = handCardsObjectList.IndexOf (outCard.gameObject);
	
					for (int i = soucrceIndex; i < handCardsObjectList.Count - 1; i++) {
						handCardsObjectList [i].transform.Translate (new Vector3 (CARD_WIDTH, 0.0f, 0.0f));
					}
					handCardsObjectList.Remove (outCard.gameObject);

					// Removes the grabbed card, which is still last in the list, so it can be
					// re-inserted at its sorted slot.
					handCardsObjectList.RemoveAt (handCardsObjectList.Count - 1);


					// Finds the grabbed card's slot. A que card goes before the first que card of
					// equal or higher value. A non-que card goes before the first que card or the
					// first card of equal or higher value. If nothing matches, lastHandCard still
					// equals the list length after the two removals, so the card goes at the end.
					for (int i = 0; i < handCardsObjectList.Count; i++) {
						GameObject go = handCardsObjectList [i].gameObject;
						Card tempCard = go.GetComponent<Card> ();
						if (cardGrab.isQueType) {
							if (tempCard.cardValue >= cardGrab.cardValue && tempCard.isQueType) {
								belocation = go.gameObject.transform.localPosition;
								lastHandCard = i;
								break;
							}
						} else {
							if (tempCard.isQueType) {
								belocation = go.gameObject.transform.localPosition;
								lastHandCard = i;
								break;
							} else {
								if (tempCard.cardValue >= cardGrab.cardValue) {
									belocation = go.gameObject.transform.localPosition;
									lastHandCard = i;
									break;
								}
							}
						}
					}

					//插入摸到的牌后其余的牌让出位置
					List<GameObject> tempList = new List<GameObject> ();
					// A copy with the grabbed card inserted shows each card's new index.
					for (int i = 0; i < handCardsObjectList.Count; i++) {
						tempList.Add (handCardsObjectList [i].gameObject);
					}
					tempList.Insert (lastHandCard, lastGrabCardObject);
					// Cards at or after the slot get newIndex = i + 1 and move -CARD_WIDTH;
					// earlier cards do not move. belocation was read before this shift, so it is
					// the slot the grabbed card now fills.
					for (int i = 0; i < handCardsObjectList.Count; i++) {
						int newIndex = tempList.IndexOf (handCardsObjectList [i]);
						handCardsObjectList [i].transform.Translate (new Vector3 ((i - newIndex) * CARD_WIDTH, 0.0f, 0.0f));
					}
					handCardsObjectList.Insert (lastHandCard, lastGrabCardObject);
				}


				//摸进来的牌飞入效果
				iTween.MoveTo (lastGrabCardObject, iTween.Hash (
					"z", CARD_HEIGHT, 
					"time", 0.2f, 
					"islocal", true

				));
				// iTween RotateBy counts in full turns, so -1/36 tilts the card by 10 degrees
				// while it lifts to z = CARD_HEIGHT during the first 0.2 s.
				iTween.RotateBy (lastGrabCardObject, new Vector3 (0f, -1 / 36f, 0f), 0.2f);


				// At 0.2 s the card slides along x to the target slot. At 0.3 s the tilt is
				// undone.
				iTween.MoveTo (lastGrabCardObject, iTween.Hash (
					"x", belocation.x,
					"time", 0.2f,
					"islocal", true,
					"delay", 0.2f
				));
				iTween.RotateBy (lastGrabCardObject, iTween.Hash (
					"y", 1 / 36f,
					"time", 0.2f,
					"delay", 0.3f
				));
				// At 0.4 s the card drops back to z = 0 at the target slot, ending about 0.6 s
				// after the start.
				iTween.MoveTo (lastGrabCardObject, iTween.Hash (
					"x", belocation.x,
					"y", belocation.y,
					"z", 0,
					"islocal", true,
					"time", 0.2f,
					"delay", 0.4f
				));

				// Cleared only after all tweens are queued, because they hold their own reference
				// to the object.
				lastGrabCardObject = null;
			}
		} else {
			// With no grabbed card, RePositionHandCards re-sorts the hand, which also closes the
			// gap.
			handCardsObjectList.Remove (outCard.gameObject);
			RePositionHandCards ();
		}
	}

	/**
	 * 设置缺牌的起始值 ，这个用于换三张后的排序
	 */
	public void SetQueTypeStartValue (int queType)
	{
		// Only the three listed types change the start value; any other value leaves the previous
		// one. For example, kDingQueTong gives 32, so values 33 to 41 are que.
		DingQueType e_queType = (DingQueType)queType;
		if (e_queType == DingQueType.kDingQueTiao) {
			queTypeStartValue = 48;
		} else if (e_queType == DingQueType.kDingQueTong) {
			queTypeStartValue = 32;
		}else if(e_queType == DingQueType.kDingQueWan)
		{
			queTypeStartValue = 16;
		}
	}

	/// <summary>
	/// Seat_1 only. Splits the hand into non-que and que cards, keeping their order, then lays out
	/// the non-que ones first and the que ones after. Positions step down from (Count / 2) *
	/// CARD_WIDTH, so 14 cards run from x = 7 to -6. The que cards are flagged along the way.
	/// </summary>
	public void RecaculateCardsPosAfterQuxanQue (int queType)
	{
		if (seatType != SeatType.Seat_1) {
			return;
		}
		SetQueTypeStartValue (queType);

		List<GameObject> listK = new List<GameObject> ();
		List<GameObject> listQ = new List<GameObject> ();
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			Card card = handCardsObjectList [i].GetComponent<Card> ();
			if (card.cardValue > queTypeStartValue && card.cardValue < queTypeStartValue + 10) {
				listQ.Add (handCardsObjectList [i]);
			} else {
				listK.Add (handCardsObjectList [i]);
			}
		}

		float posX = 0.0f;
		posX = 0.0f;
		int halfCount = handCardsObjectList.Count / 2;
		posX = halfCount * CARD_WIDTH;

		handCardsObjectList.Clear ();

		for (int i = 0; i < listK.Count; i++) {
			listK [i].transform.localPosition = new Vector3 (posX, 0.0f, 0.0f);
			posX -= CARD_WIDTH;
			handCardsObjectList.Add (listK [i]);
		}
		for (int i = 0; i < listQ.Count; i++) {
			listQ [i].transform.localPosition = new Vector3 (posX, 0.0f, 0.0f);
			posX -= CARD_WIDTH;

			listQ [i].GetComponent<Card> ().isQueType = true;

			handCardsObjectList.Add (listQ [i]);
		}
	}

	/// <summary>
	/// While any que card is held, only que cards stay white and the rest are darkened, to show
	/// which cards may be discarded. Otherwise every card is white.
	/// </summary>
	public void ResetCardsColor ()
	{
		if (HasQueCard ()) {
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				Card card = handCardsObjectList [i].GetComponent<Card> ();
				if (card != null) {
					if (card.isQueType) {
						card.SetColorWhite ();
					} else {
						card.SetColorDark ();
					}
				}
			}
		}else{
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				Card card = handCardsObjectList [i].GetComponent<Card> ();
				if (card != null) {
					card.SetColorWhite ();
				}
			}
		}
	}
	/**
	 * 出的牌为抓到的牌，则抓到的牌恢复位置  否则出牌位置让出来 抓到的牌移动到出牌的位置
	 */
	public void RecaculateCardsPosAndPlayAnimInSeat234 (GameObject outCard)
	{
		// The other seat's grabbed card plays the same lift, slide and drop sequence into the
		// discarded card's position. The discarded object is then removed and destroyed. The hand
		// list is not re-sorted.
		if (null != lastGrabCardObject && null != outCard) {
			Vector3 belocation = outCard.transform.localPosition;
			//摸进来的牌飞入效果
			iTween.MoveTo (lastGrabCardObject, iTween.Hash (
				"z", CARD_HEIGHT, 
				"time", 0.2f, 
				"islocal", true

			));
			iTween.RotateBy (lastGrabCardObject, new Vector3 (0f, -1 / 36f, 0f), 0.2f);

			iTween.MoveTo (lastGrabCardObject, iTween.Hash (
				"x", belocation.x,
				"time", 0.2f,
				"islocal", true,
				"delay", 0.2f
			));
			iTween.RotateBy (lastGrabCardObject, iTween.Hash (
				"y", 1 / 36f,
				"time", 0.2f,
				"delay", 0.3f
			));
			iTween.MoveTo (lastGrabCardObject, iTween.Hash (
				"x", belocation.x,
				"y", belocation.y,
				"z", 0,
				"islocal", true,
				"time", 0.2f,
				"delay", 0.4f
			));
			handCardsObjectList.Remove (outCard);
			GameObject.Destroy (outCard);
			lastGrabCardObject = null;
		}
		// Cleared even when either argument is null, so a stale grabbed card never carries over to
		// the next turn.
		lastGrabCardObject = null;

	}



	/**
	 * 手牌删除 3人专属
	 * 有胡和没玩家打出手牌后打出的是摸到的牌的时候可能会参数为空 要注意判断
	 */
	public void OnOutCard (int cardValue)
	{

		// There are four cases. After a covered win, or with fewer than 2 cards remaining, only
		// the grabbed card is dropped. In playback, the first card with the value is removed. With
		// no grabbed card, the first card is removed. Otherwise a random hand card is replaced by
		// the grabbed card.
		if ((isWinCardAndCoverHandCards || RoomController.roomConfig.RemainCards < 2) && lastGrabCardObject != null) {
			handCardsObjectList.Remove (lastGrabCardObject);
			GameObject.Destroy (lastGrabCardObject);
			lastGrabCardObject = null;
		} else if (PlaybackManager.Ins.isPlaybackMode) {
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				if (handCardsObjectList [i].GetComponent<Card> ().cardValue == cardValue) {
					GameObject.Destroy (handCardsObjectList [i]);
					handCardsObjectList.RemoveAt (i);
					RePositionHandCards ();
					break;
				}
			}
		} else if (lastGrabCardObject == null) {
			GameObject.Destroy (handCardsObjectList [0]);
			handCardsObjectList.RemoveAt (0);
			RePositionHandCards ();
		} else {
			// Random.Range with ints excludes its maximum, so newIndex is 2 to Count - 2 and
			// oldIndex is 1 to newIndex - 1. With 14 cards, newIndex is 2 to 12. Since oldIndex -
			// 1 < newIndex - 1, targetPos is read from a card the removal does not shift.
			if (handCardsObjectList.Count > 4) {
				int newIndex = UnityEngine.Random.Range (2, handCardsObjectList.Count - 1);
				int oldIndex = UnityEngine.Random.Range (1, newIndex);

				Debug.Log ("out:" + newIndex + "  in:" + oldIndex);
				Vector3 targetPos = handCardsObjectList [oldIndex - 1].transform.localPosition;

				GameObject.Destroy (handCardsObjectList [newIndex - 1]);
				handCardsObjectList.RemoveAt (newIndex - 1);

				handCardsObjectList.Remove (lastGrabCardObject);
				handCardsObjectList.Insert (oldIndex - 1, lastGrabCardObject);
				// The grabbed card is moved to the list slot oldIndex - 1, and the player's
				// animation moves it to targetPos.
				player.playerAnim.OnLiPaiAnimStart (lastGrabCardObject, targetPos);
				lastGrabCardObject = null;
			} else {
				// With 4 or fewer cards, the grabbed card is simply dropped.
				handCardsObjectList.Remove (lastGrabCardObject);
				GameObject.Destroy (lastGrabCardObject);
				lastGrabCardObject = null;
			}

		}

	}

	/**
	 * 桌面显示出牌
	 */
	public GameObject OutCardAddToTable (int cardValue)
	{
		// Records the value and builds a face-up discard under the seat's discard transform.
		outCardsValueList.Add (cardValue);
		GameObject go = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue), typeof(GameObject))) as GameObject;
		go.transform.parent = RoomGameController.instance.outCardTransformSeats [(int)seatType].transform;
		go.transform.localRotation = Quaternion.Euler (180f, 0.0f, 0.0f);
		go.transform.localScale = Vector3.one * 1.2f;
		Card card = go.GetComponent<Card> ();
		if (card == null) {
			card = go.AddComponent<Card> ();
		}

		// Discards fill rows of six. The nth discard (counting from 0) gets x = (2.5 - n % 6) *
		// CARD_OUT_WIDTH and z = (n / 6) * CARD_OUT_HEIGHT. For example, n = 7 gives x = 1.8 and z
		// = 1.596.
		float localPosX = 2.5f * CARD_OUT_WIDTH - outCardsObjectList.Count % 6 * CARD_OUT_WIDTH;
		float localPosZ = outCardsObjectList.Count / 6 * CARD_OUT_HEIGHT;
	

		go.transform.localPosition = new Vector3 (localPosX, CARD_OUT_THICK, localPosZ);
		card.cardValue = cardValue;
		outCardsObjectList.Add (go);

		// The shared statics let the meld and win code find this discard and remove it from the
		// table.
		lastOutCardObject = go;
		lastOutCardSeat = seatType;
		lastOutCardValue = cardValue;

		OutCardBigTip.instance.ShowOutCardDiamonds (go.transform);
		// The enlarged tip is shown when either the config flag or the saved setting asks for it.
		if (ConfigManager.ins.isFangda || PlayerPrefs.GetInt ("Setting_ChuPaiFanDa") == 1)
			OutCardBigTip.instance.CreateOutBigTipCard (cardValue, seatType);

		return go;
	}

	/**
	 * 播放碰杠后特效
	 */
	public void ShowCardEffect (Vector3 worldPos)
	{
		// The effect instance destroys itself after 1 s.
		GameObject go = GameObject.Instantiate (Resources.Load ("Effects/Prefabs/eff_peng", typeof(GameObject))) as GameObject;
		go.transform.position = worldPos;
		go.transform.rotation = Quaternion.Euler (0, 90.0f, 0.0f); 
		GameObject.Destroy (go, 1.0f);
	}

	/**
	 * 删除自己摸到的牌
	 * 3人 4人在出完牌之前cardvalue=-1
	 */
	public void DeleteGrabCard (int cardValue)
	{
		// Callers must only call this while a grabbed card exists, since its Card is read
		// directly. It is removed when its value matches, or, for other seats, when it holds a
		// placeholder value below 1.
		if (cardValue == lastGrabCardObject.GetComponent<Card> ().cardValue || (seatType != SeatType.Seat_1 && lastGrabCardObject.GetComponent<Card> ().cardValue < 1)) {
			handCardsObjectList.Remove (lastGrabCardObject);
			GameObject.Destroy (lastGrabCardObject);
			lastGrabCardObject = null;
		}
	}

	/**
	 * 生成操作的牌
	 * 碰杠都用这个方法
	 */
	public GameObject OnOperateCard (ExtraOperateData opData)
	{
		// Each meld gets its own container at the seat's meld origin. The cards inside are placed
		// by the shared extraCardsPosX cursor.
		GameObject extraCardParent = new GameObject ("ExtraCardPos");
		extraCardParent.transform.parent = RoomGameController.instance.extraCardTransformSeats [(int)seatType];
		extraCardParent.transform.localPosition = Vector3.zero;
		extraCardParent.transform.localRotation = Quaternion.identity;

		Vector3 pos = Vector3.zero;


		for (int i = 0; i < opData.cardsValueTable.Count; i++) {
			GameObject go = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", opData.cardsValueTable [i]), typeof(GameObject))) as GameObject;
			go.transform.parent = extraCardParent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;

			Card card = go.GetComponent<Card> ();
			if (card == null) {
				card = go.AddComponent<Card> ();
			}
			// The sideways card's index is (operateSeat - seatType + 4) % 4 - 1, taken from the
			// enum order. One seat ahead gives index 0, two ahead gives 1, three ahead gives 2.
			// The same seat gives -1, so no card is turned.
			if (i == ((int)opData.operateSeat - (int)seatType + 4) % 4 - 1) {
				//竖着的牌
				extraCardsPosX += (CARD_HEIGHT - CARD_WIDTH) / 2f;
				go.transform.localRotation = Quaternion.Euler (180f, 90.0f, 0.0f);
				go.transform.localPosition = new Vector3 (extraCardsPosX, 0.0f, (CARD_HEIGHT - CARD_WIDTH) / 2f);
				card.isRotateExtraCard = true;

				extraCardsPosX += (CARD_HEIGHT - CARD_WIDTH) / 2f;

			} else {
				go.transform.localRotation = Quaternion.Euler (180f, 0.0f, 0.0f);
				go.transform.localPosition = new Vector3 (extraCardsPosX, 0.0f, 0.0f);
			}
			extraCardsPosX += CARD_WIDTH;
			opData.cardsObject.Add (go);
			pos = go.transform.position;
		}
		// A 0.3 gap separates consecutive melds.
		extraCardsPosX += 0.3f;

		extraCardsValueList.Add (opData);


		// Seat_1 and playback know the real values, so one card per listed value is removed. Other
		// seats lose one card from the front per entry.
		if (seatType == SeatType.Seat_1 || PlaybackManager.Ins.isPlaybackMode) {
			for (int i = 0; i < opData.handCardsToDeleteTable.Count; i++) {
				for (int j = 0; j < handCardsObjectList.Count; j++) {
					if (opData.handCardsToDeleteTable [i] == handCardsObjectList [j].GetComponent<Card> ().cardValue) {
						GameObject.Destroy (handCardsObjectList [j]);
						handCardsObjectList.RemoveAt (j);
						break;
					}
				}
			}
		} else {
			for (int i = 0; i < opData.handCardsToDeleteTable.Count; i++) {
				if (handCardsObjectList.Count > 0) {
					GameObject.Destroy (handCardsObjectList [0].gameObject);
					handCardsObjectList.RemoveAt (0);
				}
			}
		}
		RePositionHandCards ();
		// If the most recent table discard has this meld's value, the room controller removes it
		// from the table.
		if (lastOutCardObject != null && lastOutCardObject.GetComponent<Card> ().cardValue == opData.cardValue) {
			RoomGameController.instance.roomController.DeleteOutCardAfterOperateCard (false);
		}

		return extraCardParent;
	}

	/**
	 * 生成操作的牌
	 * 碰杠都用这个方法
	 */
	public GameObject OnOperateCardGang (ExtraOperateData opData)
	{
		GameObject extraCardParent = new GameObject ("ExtraCardPos");

		extraCardParent.transform.parent = RoomGameController.instance.extraCardTransformSeats [(int)seatType];
		extraCardParent.transform.localPosition = Vector3.zero;
		extraCardParent.transform.localRotation = Quaternion.identity;

		Vector3 pos = Vector3.zero;


		for (int i = 0; i < opData.cardsValueTable.Count; i++) {
			GameObject go = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", opData.cardsValueTable [i]), typeof(GameObject))) as GameObject;
			go.transform.parent = extraCardParent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;

			Card card = go.GetComponent<Card> ();
			if (card == null) {
				card = go.AddComponent<Card> ();
			}
			// gangType 3 shows every card but the last face-down, using identity rotation instead
			// of the 180-degree flip. gangType 2 turns the card at the same seat-based index as
			// OnOperateCard, but with -90 degrees about y. Other cards lie face-up.
			if (opData.gangType == 3 && i != opData.cardsValueTable.Count - 1) {
				//暗杠显示牌背
				go.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
				go.transform.localPosition = new Vector3 (extraCardsPosX, 0.0f, 0.0f);
				go.GetComponent<Card> ().isCoverExtraCard = true;
			} else if (opData.gangType == 2 && i == ((int)opData.operateSeat - (int)seatType + 4) % 4 - 1) {
				//宝杠竖着的牌
				extraCardsPosX += (CARD_HEIGHT - CARD_WIDTH) / 2f;
				go.transform.localRotation = Quaternion.Euler (180f, -90f, 0.0f);
				go.transform.localPosition = new Vector3 (extraCardsPosX, 0.0f, (CARD_HEIGHT - CARD_WIDTH) / 2f);
				card.isRotateExtraCard = true;
				extraCardsPosX += (CARD_HEIGHT - CARD_WIDTH) / 2f;
			} else {
				go.transform.localRotation = Quaternion.Euler (180f, 0.0f, 0.0f);
				go.transform.localPosition = new Vector3 (extraCardsPosX, 0.0f, 0.0f);
			}
			extraCardsPosX += CARD_WIDTH;
			opData.cardsObject.Add (go);
			pos = go.transform.position;
		}
		extraCardsPosX += 0.3f;
	
		extraCardsValueList.Add (opData);
	
		// The effect plays at the world position of the meld's last card.
		ShowCardEffect (pos);

		if (seatType == SeatType.Seat_1 || PlaybackManager.Ins.isPlaybackMode) {
			for (int i = 0; i < opData.handCardsToDeleteTable.Count; i++) {
				for (int j = 0; j < handCardsObjectList.Count; j++) {
					if (opData.handCardsToDeleteTable [i] == handCardsObjectList [j].GetComponent<Card> ().cardValue) {
						GameObject.Destroy (handCardsObjectList [j].gameObject);
						handCardsObjectList.RemoveAt (j);
						break;
					}
				}
			}
		} else {
			for (int i = 0; i < opData.handCardsToDeleteTable.Count; i++) {
				if (handCardsObjectList.Count > 0) {
					GameObject.Destroy (handCardsObjectList [0].gameObject);
					handCardsObjectList.RemoveAt (0);
				}
			}
		}
		RePositionHandCards ();
		Debug.Log ("------------------------------RePositionHandCards");
		if (lastOutCardObject != null && lastOutCardObject.GetComponent<Card> ().cardValue == opData.cardValue) {
			RoomGameController.instance.roomController.DeleteOutCardAfterOperateCard (false);
		}
		return extraCardParent;
	}

	/**
	 * 加杠
	 */
	public GameObject OnOperateCardPengToGang (ExtraOperateData opData)
	{
		// Only the first meld whose value matches is extended. If none matches, null is returned
		// and the hand is unchanged.
		for (int i = 0; i < extraCardsValueList.Count; i++) {
			if (opData.cardValue == extraCardsValueList [i].cardValue) {
				GameObject createCard = null;
				for (int j = 0; j < extraCardsValueList [i].cardsObject.Count; j++) {
					Card card = extraCardsValueList [i].cardsObject [j].GetComponent<Card> ();
					if (card.isRotateExtraCard) {
						// The added card copies the sideways card's parent and rotation and sits
						// one CARD_WIDTH back along z, beside it.
						createCard = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", opData.cardValue), typeof(GameObject))) as GameObject;
						Card cardComponent = createCard.GetComponent<Card> ();
						if (cardComponent == null) {
							cardComponent = createCard.AddComponent<Card> ();
						}

						createCard.transform.parent = card.gameObject.transform.parent;
						card.cardValue = opData.cardValue;
						createCard.transform.localRotation = card.gameObject.transform.localRotation;
						createCard.transform.localPosition = card.transform.transform.localPosition + new Vector3 (0.0f, 0.0f, -CARD_WIDTH);
						cardComponent.isRotateExtraCard = true;
						extraCardsValueList [i].cardsValueTable.Add (opData.cardValue);
						ShowCardEffect (createCard.transform.position);
					}
				}
				// If the meld has no sideways card, nothing is created and null is returned, but a
				// hand card is still removed below.
				if (createCard != null) {
					extraCardsValueList [i].cardsObject.Add (createCard);
				}
				if (seatType == SeatType.Seat_1 || PlaybackManager.Ins.isPlaybackMode) {
					// Seat_1 and playback remove the grabbed card when it has the value. Otherwise
					// they remove matching hand cards, re-sorting after each removal. Other seats
					// drop the grabbed card, or else the first hand card.
					if ((lastGrabCardObject != null) && (opData.cardValue == lastGrabCardObject.GetComponent<Card> ().cardValue)) {
						handCardsObjectList.Remove (lastGrabCardObject);
						GameObject.Destroy (lastGrabCardObject);
						lastGrabCardObject = null;
					} else {
						for (int j = 0; j < handCardsObjectList.Count; j++) {
							if (handCardsObjectList [j].GetComponent<Card> ().cardValue == opData.cardValue) {
								GameObject.Destroy (handCardsObjectList [j]);
								handCardsObjectList.RemoveAt (j);
								RePositionHandCards ();
							}
						}
					}
				} else {
					if (lastGrabCardObject != null) {
						handCardsObjectList.Remove (lastGrabCardObject);
						GameObject.Destroy (lastGrabCardObject);
						lastGrabCardObject = null;
					} else {
						GameObject.Destroy (handCardsObjectList [0]);
						handCardsObjectList.RemoveAt (0);
						RePositionHandCards ();
					}
				}

				return createCard;
			}
		}

		return null;
	}

	/**
	 * 杠亮明杠牌 对应的碰牌转为碰亮
	 */
	public void SwitchGangCardToPeng (int cardValue)
	{
		// A meld whose value matches but holds no sideways card is passed over, and the search
		// continues.
		for (int i = 0; i < extraCardsValueList.Count; i++) {
			ExtraOperateData opData = extraCardsValueList [i];
			if (opData.cardValue == cardValue) {
				// Removes the last sideways tile of the set (the one the kong added). Its
				// destruction is delayed one second.
				int lastOne = opData.cardsObject.Count - 1;
				for (; lastOne > -1; lastOne--) {
					if (opData.cardsObject [lastOne].GetComponent<Card> ().isRotateExtraCard) {
						GameObject.Destroy (opData.cardsObject [lastOne], 1.0f);
						opData.cardsObject.RemoveAt (lastOne);
						return;
					}
				}

			}
		}

	}

	/**
	 * 重置桌面
	 * 响应游戏结束事件 
	 * 适用于2 3 4 人
	 */
	public void ResetGameTable ()
	{
		// Lists are cleared and their objects destroyed. The seat transforms are also emptied,
		// which catches objects not tracked in the lists, such as meld containers.
		Tools.DestroyAndClearList (handCardsObjectList);
		Tools.RemoveAndDestroyAllChildren (RoomGameController.instance.handCardTransformSeats [(int)seatType]);
		outCardsValueList.Clear ();
		Tools.DestroyAndClearList (outCardsObjectList);
		Tools.RemoveAndDestroyAllChildren (RoomGameController.instance.outCardTransformSeats [(int)seatType]);
		huCardsValueList.Clear ();
		Tools.DestroyAndClearList (huCardsObjectList);
		Tools.RemoveAndDestroyAllChildren (RoomGameController.instance.huCardTransformSeats [(int)seatType]);
		for (int i = 0; i < extraCardsValueList.Count; i++) {
			for (int j = 0; j < extraCardsValueList [i].cardsObject.Count; j++) {
				GameObject.Destroy (extraCardsValueList [i].cardsObject [j]);
			}
			extraCardsValueList [i].cardsObject.Clear ();
		}
		extraCardsValueList.Clear ();
		Tools.RemoveAndDestroyAllChildren (RoomGameController.instance.extraCardTransformSeats [(int)seatType]);
		// This static is shared, so resetting any seat clears the grabbed card for every seat.
		lastGrabCardObject = null;
		extraCardsPosX = 0.0f;


		//里面的代码只在流局的时候有用  非流局游戏结束之后不会走到这里
		if (seatType != SeatType.Seat_1) {
			//恢复手牌节点
			Transform node = RoomGameController.instance.handCardTransformSeats [(int)seatType];
			// Restores the hand node's x rotation to -90, keeping y and z, so hand cards stand
			// upright again.
			Vector3 euler = node.localRotation.eulerAngles;
			node.localRotation = Quaternion.Euler (-90f, euler.y, euler.z);
			for (int i = 0; i < node.childCount; i++) {
				GameObject.Destroy (node.GetChild (i).gameObject);
			}
		}
		// Both flags are cleared so the next round's deal and discard paths start fresh.
		isReadyDealCard = false;
		isWinCardAndCoverHandCards = false;
	}

	/**
	 * 游戏结束 玩家亮牌 3人专属
	 */
	public void GameOverToLiangPai (List<int> data)
	{
		#region 摊牌不用重新生成
		// Seat_1's hand already shows real values, so only other seats rebuild theirs.
		if (seatType == SeatType.Seat_1) {
			return;
		}
		#endregion
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			GameObject.Destroy (handCardsObjectList [i]);
		}
		handCardsObjectList.Clear ();
		// Sorts the caller's list in place. The cards are then placed by index with count
		// data.Count, so 13 cards run from x = 6 to -6 in ascending order, without a call to
		// RePositionHandCards.
		data.Sort ();
		for (int i = 0; i < data.Count; i++) {
			GameObject card = InstantiateCard (data [i], i, data.Count);
		}
	}

	/**
	 * 胡了以后后盖牌
	 */
	public void CoverHandCardsAfterWinCard ()
	{
		// Playback skips the cover and leaves the flag unset.
		if (PlaybackManager.Ins.isPlaybackMode) {
			return;
		}
		isWinCardAndCoverHandCards = true;
		// Seat_1 darkens its cards. Other seats tip theirs to 90 degrees about local x over 0.4 s.
		if (seatType == SeatType.Seat_1) {
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				handCardsObjectList [i].GetComponent <Card> ().SetColorDark ();
			}
		} else {
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				iTween.RotateTo (handCardsObjectList [i], iTween.Hash (
					"x", 90f,
					"islocal", true,
					"time", 0.4f
				));
			}
		}
	}

	/// <summary>
	/// Other seats' cards drop 1.6 on y over 0.2 s after a 1/3 s delay.
	/// </summary>
	public void TranslateHandCardsOnGameOver ()
	{
		#region 以前逻辑
		if (seatType == SeatType.Seat_1) {
			return;
		}
		#endregion
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			iTween.MoveBy (handCardsObjectList [i], iTween.Hash (
				"y", -1.6f,
				"delay", 1/3f,
				"time", 0.2f
			));
		}
	}

	/// <summary>
	/// Each card is re-parented to a new pivot node. The node is placed at a point on the card's
	/// edge, (0, 0.35, -0.52 * CARD_WIDTH) in card space, so turning the node to -90 degrees flips
	/// the card about that edge instead of its centre. Re-parenting keeps world position, so the
	/// card does not jump.
	/// </summary>
	public void RotateHandCardsOnGameOver ()
	{
		#region 以前逻辑
		if (seatType == SeatType.Seat_1) {
			return;
		}
		#endregion
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			GameObject parent = new GameObject ("rotateNode");
			parent.transform.SetParent (handCardsObjectList [i].transform.parent, false);
			parent.transform.position = handCardsObjectList [i].transform.TransformPoint (new Vector3 (0f, 0.35f, -CARD_WIDTH * 0.52f));
			handCardsObjectList [i].transform.SetParent (parent.transform, true);
			iTween.RotateTo (parent, iTween.Hash (
				"x", -90f,
				"islocal", true,
				"easetype", iTween.EaseType.easeInOutSine,
				"time", 0.25f
			));
		}
	}

	/// <summary>
	/// The cover flag is cleared before the seat check, so it is cleared for Seat_1 too.
	/// </summary>
	public void StandHandCardsOnGameOver ()
	{
		//标记解除
		isWinCardAndCoverHandCards = false;
		#region 以前逻辑
		if (seatType == SeatType.Seat_1) {
			return;
		}
		#endregion
		// Resets each card's local rotation, which is relative to its current parent.
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			handCardsObjectList [i].transform.localRotation = Quaternion.identity;
		}
	}

	/**
	 * 创建胡牌
	 */
	public GameObject CreateHuCardOnTable (int cardValue, bool isYiPaoDuoXiang)
	{
		huCardsValueList.Add (cardValue);
		GameObject go = GameObject.Instantiate (Resources.Load (string.Format ("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue), typeof(GameObject))) as GameObject;
		go.transform.parent = RoomGameController.instance.huCardTransformSeats [(int)seatType].transform;
		go.transform.localRotation = Quaternion.Euler (180f, 0.0f, 0.0f);

		Card card = go.GetComponent<Card> ();
		if (card == null) {
			card = go.AddComponent<Card> ();
		}

		// Win cards per row are 5 for Seat_1, 4 for seats 2 and 3, and 2 for Seat_4.
		int count = 5;
		if (seatType == SeatType.Seat_2) {
			count = 4;
		} else if (seatType == SeatType.Seat_3) {
			count = 4;
		} else if (seatType == SeatType.Seat_4) {
			count = 2;
		}
		// Rows stack upward rather than backward: x = -(n % count) * CARD_WIDTH and y = (n /
		// count) * CARD_THICK. For example, Seat_4 with n = 3 gives x = -1 and y = 0.66.
		float localPosX = -(huCardsObjectList.Count % count) * CARD_WIDTH;
		float localPosY = huCardsObjectList.Count / count * CARD_THICK;

		go.transform.localPosition = new Vector3 (localPosX, localPosY, 0.0f);
		huCardsObjectList.Add (go);

		card.cardValue = cardValue;
		card.seatType = seatType;
		// Cards created with this flag set are darkened.
		if (isYiPaoDuoXiang) {
			card.SetColorDark ();
		}

		return go;
	}

	/**
	 * 删除自己打出的牌
	 * 和有人胡了后出的同类牌
	 */
	public void DeleteOutCardHu (int cardValue)
	{
		// This is the same last-discard check the meld code uses, but it passes true to the
		// controller.
		if (lastOutCardObject != null && lastOutCardObject.GetComponent<Card> ().cardValue == cardValue) {
			RoomGameController.instance.roomController.DeleteOutCardAfterOperateCard (true);
		}
	}

	/**
	 * 玩家手牌重新排序（包括新增的牌）
	 */
	public void RePositionHandCards ()
	{
		
		// Sorts the hand ascending by card value.
		handCardsObjectList.Sort (delegate(GameObject x, GameObject y) {
			int xCard = x.GetComponent<Card> ().cardValue;
			return xCard.CompareTo (y.GetComponent<Card> ().cardValue);
		});

		//把成功定缺的牌排在最右边
		List<GameObject> ques = new List<GameObject> ();
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			if (handCardsObjectList [i].GetComponent<Card> ().isQueType) {
				ques.Add (handCardsObjectList [i]);
			}
		}
		for (int i = 0; i < ques.Count; i++) {
			handCardsObjectList.Remove (ques [i]);
			handCardsObjectList.Add (ques [i]);
		}

		int count = handCardsObjectList.Count;

		float posX = 0.0f;

		// Centres the hand. An odd count c runs from c / 2 down to -c / 2, so 13 cards span 6 to
		// -6. An even count is shifted half a card, so 14 cards span 6.5 to -6.5.
		if (count % 2 == 1) {
			int shang = count / 2;
			posX = shang * CARD_WIDTH;
		} else {
			int shang = count / 2;
			posX = shang * CARD_WIDTH - 0.5f;
		}


		for (int i = 0; i < handCardsObjectList.Count; i++) {
			handCardsObjectList [i].transform.localPosition = new Vector3 ((posX - i) * CARD_WIDTH, 0.0f, 0.0f);
		}

		//手牌重新排序  副牌位置增加
		if (seatType == SeatType.Seat_1) {
			Vector3 orgPos = RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition;
			RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition = new Vector3 (CARD_WIDTH * extraCardsValueList.Count, orgPos.y, orgPos.z);
		} else if (seatType == SeatType.Seat_3) {
			Vector3 orgPos = RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition;
			RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition = new Vector3 (-CARD_WIDTH * extraCardsValueList.Count, orgPos.y, orgPos.z);
		}
	}

	/// <summary>
	/// Same centring as RePositionHandCards but without sorting. The excluded object snaps into
	/// place; the others tween there over 0.1 s after a 0.1 s delay.
	/// </summary>
	public void RePositionHandCardsByAnim (GameObject excludeObject)
	{
		int count = handCardsObjectList.Count;

		float posX = 0.0f;
		if (count % 2 == 1) {
			int shang = count / 2;
			posX = shang * CARD_WIDTH;
		} else {
			int shang = count / 2;
			posX = shang * CARD_WIDTH - 0.5f;
		}


		for (int i = 0; i < handCardsObjectList.Count; i++) {
			//替换牌的不用动画
			if (excludeObject == handCardsObjectList [i]) {
				handCardsObjectList [i].transform.localPosition = new Vector3 ((posX - i) * CARD_WIDTH, 0.0f, 0.0f);
			} else {
				//重新位置
				iTween.MoveTo (handCardsObjectList [i], iTween.Hash (
					"x", (posX - i) * CARD_WIDTH,
					"islocal", true,
					"time", 0.1f,
					"delay", 0.1f
				));
			}
		}
		//手牌重新排序  副牌位置增加
		if (seatType == SeatType.Seat_1) {
			Vector3 orgPos = RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition;
			RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition = new Vector3 (CARD_WIDTH * extraCardsValueList.Count, orgPos.y, orgPos.z);
		} else if (seatType == SeatType.Seat_3) {
			Vector3 orgPos = RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition;
			RoomGameController.instance.handCardTransformSeats [(int)seatType].localPosition = new Vector3 (-CARD_WIDTH * extraCardsValueList.Count, orgPos.y, orgPos.z);
		}
	}

	/**
	 * 换牌成功
	 * */
	public void OnChangeCardsSuccess (List<int> cards)
	{
		#region 以前逻辑
		// Seat_1 removes one card per given value, searching from the start each time. Cards
		// passed over on the way are set white. Other seats lose their first three cards, so they
		// need at least three.
		if (seatType == SeatType.Seat_1) {
			cards.Sort ();
			Debug.Log ("--------OnChangeCardsSuccess  " + JsonMapper.ToJson (cards));
			for (int i = 0; i < cards.Count; i++) {
				int tempI = 0;
				for (int j = tempI; j < handCardsObjectList.Count; j++) { 
					if (handCardsObjectList [j].GetComponent<Card> ().cardValue == cards [i]) {
						GameObject.Destroy (handCardsObjectList [j].gameObject);
						handCardsObjectList.RemoveAt (j);
						tempI = j;

						break;

					}
					handCardsObjectList [j].GetComponent<Card> ().SetColorWhite ();
				}
			}
			RePositionHandCards ();

		} else {
			GameObject.Destroy (handCardsObjectList [0].gameObject);
			handCardsObjectList.RemoveAt (0);
			GameObject.Destroy (handCardsObjectList [0].gameObject);
			handCardsObjectList.RemoveAt (0);
			GameObject.Destroy (handCardsObjectList [0].gameObject);
			handCardsObjectList.RemoveAt (0);
			RePositionHandCards ();

		}
		#endregion
	}

	public void OnChangeCardsEndSeat1 (List<int> newCards, List<int> oldCards)
	{
		//现在可以视为在发手牌 走和发手牌一样的流程

		if (handCardsObjectList.Count < 13) {
			Debug.Log ("OnChangeCardsEndSeat1 newCard:" + JsonMapper.ToJson (newCards) + "oldCards:" + JsonMapper.ToJson (oldCards));
			List<int> temp = new List<int> ();
			for (int i = 0; i < handCardsObjectList.Count; i++) {
				temp.Add (handCardsObjectList [i].GetComponent<Card> ().cardValue);
			}
			newCards.Sort ();
			for (int i = 0; i < newCards.Count; i++) {
				temp.Add (newCards [i]);			
			}

			if (temp.Count == 13) {
				Tools.DestroyAndClearList (handCardsObjectList);
				temp.Sort ();
				OnDealCardStep (temp.ToArray (), false);
			} 
			// Each new value, in ascending order, bounces the first matching card at or after n. n
			// then moves past it, so duplicates such as [5,5] bounce two separate cards.
			int n = 0;
			//新换的牌弹一下

			for (int i = 0; i < newCards.Count; i++) {
				for (int j = n; j < handCardsObjectList.Count; j++) {
					if (newCards [i] == handCardsObjectList [j].GetComponent<Card> ().cardValue) {
						iTween.MoveFrom (handCardsObjectList [j], iTween.Hash (
							"z", handCardsObjectList [j].transform.localPosition.z + 1.0f,
							"islocal", true,
							"time", 0.3f,
							"delay", 0.5f
						)); 

						n = j + 1;
						break;
					}
				}
			}


		}
	}



	public void OnChangeCardsEndSeat234 ()
	{
		//现在可以视为在发手牌 走和发手牌一样的流程
		if (handCardsObjectList.Count == 10) {
			Tools.DestroyAndClearList (handCardsObjectList);
			List<int> v = new List<int> ();
			for (int i = 0; i < 13; i++) {
				v.Add (0);
			}
			OnDealCardStep (v.ToArray (), false);
		}
		//新换的牌弹一下
		int index = UnityEngine.Random.Range (4, 10);
		iTween.MoveFrom (handCardsObjectList [index - 3], iTween.Hash (
				"z", handCardsObjectList [index - 3].transform.localPosition.z + 1.0f,
				"islocal", true,
				"time", 0.3f,
				"delay", 0.5f
			)); 
		iTween.MoveFrom (handCardsObjectList [index], iTween.Hash (
				"z", handCardsObjectList [index].transform.localPosition.z + 1.0f,
				"islocal", true,
				"time", 0.3f,

				"delay", 0.5f
			)); 
		iTween.MoveFrom (handCardsObjectList [index + 2], iTween.Hash (
				"z", handCardsObjectList [index + 2].transform.localPosition.z + 1.0f,
				"islocal", true,
				"time", 0.3f,

				"delay", 0.5f
			)); 

	}

	public void ShowCardDiamond (int card)
	{
		// Every hand card with the value shows the marker, not just the first.
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			if (handCardsObjectList [i].GetComponent<Card> ().cardValue == card) {
				handCardsObjectList [i].GetComponent<Card> ().ShowDiamond ();
			}
		}
	}

	public void HideAllCardDiamond ()
	{
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			handCardsObjectList [i].GetComponent<Card> ().HideDiamond ();
		}
	}

	/**
	 * 返回当前手牌
	 */
	public List<int> GetCardsList ()
	{
		//以牌管理器上的牌为准
		List<int> cardValues = new List<int> ();
		// Values come in list order. Objects without a Card are skipped.
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			Card card = handCardsObjectList [i].GetComponent<Card> ();
			if (card != null) {
				cardValues.Add (card.cardValue);
			}
		}
		return cardValues;
	}

	public List<int> GetExtraCardsList ()
	{
		// Flattens every meld's value table in meld order, including values appended by
		// OnOperateCardPengToGang.
		List<int> extraCard = new List<int> ();
		for (int i = 0; i < extraCardsValueList.Count; i++) {
			extraCard.AddRange (extraCardsValueList [i].cardsValueTable);
		}
		return extraCard;
	}



	/**
	 * 判断手牌中是否有缺牌
	 */
	public bool HasQueCard ()
	{
		// Reads the isQueType flag rather than the value range, so cards never flagged do not
		// count.
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			Card card = handCardsObjectList [i].GetComponent<Card> ();
			if (card != null) {
				if (card.isQueType)
					return true;
			}
		}
		return false;
	}

	/**
	 * 获取所有的缺牌的值
	 */
	public List<int> GetQueCardsValue ()
	{
		// Returns que values in hand-list order, from the same isQueType flag that HasQueCard
		// reads.
		List<int> list = new List<int> ();
		for (int i = 0; i < handCardsObjectList.Count; i++) {
			Card card = handCardsObjectList [i].GetComponent<Card> ();
			if (card != null) {
				if (card.isQueType) {
					list.Add (card.cardValue);
				}
			}
		}
		return list;
	}


}
