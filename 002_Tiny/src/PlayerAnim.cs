/*
 * Drives a player's hand model on a mahjong table. Start attaches timed animation events to the
 * Animator's clips. Each public action method places the hand, sets an Animator trigger and may
 * park a copy of a tile prefab under a bone. The matching event callback later reveals the real
 * table tile, clears the bone and plays sound or effects. Each action and its callback share state
 * through fields: the table tile, the hu tile with its flag, the grabbed tile with its positions,
 * and the second hand. SetPlayer must be called before any callback that reads player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnim : MonoBehaviour
{

	/// <summary>
	/// Triggers are skipped while this is null, but several callbacks, PengGangCardAddToTable and
	/// PlayShouAnim's sounds read it without a check.
	/// </summary>
	private Player player;

	Animator mAnimator;
	RuntimeAnimatorController mRuntimeAnimationController;

	/// <summary>
	/// Bones under this model that hold the tile copy, so the tile follows the hand while the clip
	/// plays.
	/// </summary>
	static string liPaiPathName = "Bone001/Bone002/Dummy_lipai";
	static string outCardPathName = "Bone001/Bone002/Dummy_chupai";
	static string huCardPathName = "Bone001/Bone002/Dummy_hu";

	int outCardValue;
	/// <summary>
	/// Real tile on the table, made active when the discard event fires.
	/// </summary>
	GameObject theOnTableCard;

	int huCardValue;
	GameObject theHuCard;
	bool isGangHua;

	/// <summary>
	/// Local offset added to the tile by OutCardAddToTableAnim2 and undone by
	/// OnOutCardAddToTableAnim2Event.
	/// </summary>
	private static Vector3 outCardMoveDelta = new Vector3(-0.6f, 0, 1.2f);

	void Start()
	{

		mAnimator = GetComponent<Animator>();
		mRuntimeAnimationController = mAnimator.runtimeAnimatorController;
		for (int i = 0; i < mRuntimeAnimationController.animationClips.Length; i++)
		{
			// A clip that already has any event is skipped. Hands that share these clips therefore
			// don't stack duplicate events on repeated Start calls, but a clip authored with its
			// own events gets none from here.
			if (mRuntimeAnimationController.animationClips[i].events.Length > 0)
			{
				continue;
			}

			if (mRuntimeAnimationController.animationClips[i].name == "chupai")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				// Time in seconds into the clip at which Unity calls the named method on this
				// GameObject.
				aeEvent.time = 0.266666675f;
				aeEvent.functionName = "OnOutCardAddToTableAnimEvent";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}

			if (mRuntimeAnimationController.animationClips[i].name == "chupai2")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.266666675f;
				aeEvent.functionName = "OnOutCardAddToTableAnim2Event";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}

			if (mRuntimeAnimationController.animationClips[i].name == "hu")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.3333333f;
				aeEvent.functionName = "HuCardAddToTableAnimEvent";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}

			// This is a plain if, so the else-if chain below starts a separate test. The event
			// fires on the last frame because its time equals the clip length.
			if (mRuntimeAnimationController.animationClips[i].name == "fanpai")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = mRuntimeAnimationController.animationClips[i].length;
				aeEvent.functionName = "OnLiangPaiAnimEventEnd";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}

			//抓牌
			else if (mRuntimeAnimationController.animationClips[i].name == "lipai")
			{
				// Events fire in time order, not the order they are added. TouchCard runs at 0.333
				// and hides the grabbed tile, OnTop runs at 0.6 and slides the hand, and LeaveCard
				// runs at 0.85 and shows the tile again.
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.6f;
				aeEvent.functionName = "OnLiPaiAnimOnTop";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);

				//碰手上的牌
				aeEvent = new AnimationEvent();
				aeEvent.time = 0.333333343f;
				aeEvent.functionName = "OnLiPaiAnimTouchCard";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);

				//离开手上的牌
				aeEvent = new AnimationEvent();
				aeEvent.time = 0.85f;
				aeEvent.functionName = "OnLiPaiAnimLeaveCard";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}
			else if (mRuntimeAnimationController.animationClips[i].name == "lipai_nan")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.6f;
				aeEvent.functionName = "OnLiPaiAnimOnTop";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);

				//碰手上的牌
				aeEvent = new AnimationEvent();
				aeEvent.time = 0.333333343f;
				aeEvent.functionName = "OnLiPaiAnimTouchCard";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);

				//离开手上的牌
				aeEvent = new AnimationEvent();
				aeEvent.time = 0.85f;
				aeEvent.functionName = "OnLiPaiAnimLeaveCard";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}
			else if (mRuntimeAnimationController.animationClips[i].name == "huansanzhang")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.4f;
				aeEvent.functionName = "OnHuanSanZhangTouchTable";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}
			else if (mRuntimeAnimationController.animationClips[i].name == "chui")
			{
				AnimationEvent aeEvent = new AnimationEvent();
				aeEvent.time = 0.3f;
				aeEvent.functionName = "OnChuiTouchTable";
				mRuntimeAnimationController.animationClips[i].AddEvent(aeEvent);
			}
		}
	}

	public void SetPlayer(Player _p)
	{
		player = _p;
	}

	/// <summary>
	/// 播放出牌动画，动画事件中在牌桌上放一张牌。
	/// </summary>
	public void OutCardAddToTableAnim(Transform tran, int _cardValue)
	{
		// Moves the hand onto the target tile; the tile is revealed only in
		// OnOutCardAddToTableAnimEvent.
		theOnTableCard = tran.gameObject;
		transform.position = tran.position;
		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("chuPai");
		}

		outCardValue = _cardValue;

		//创建出一个预置好的牌，并且播放动画，
		//在动画结尾事件中放出一张该牌，然后销毁该牌
		Transform weizhi = transform.Find(outCardPathName);
		Tools.RemoveAndDestroyAllChildren(weizhi);
		GameObject instantiateCard = Instantiate(Resources.Load(string.Format("Prefabs/Room/MaJiang/mj_0x{0:X2}", _cardValue), typeof(GameObject)), weizhi) as GameObject;
		Card thisCard = instantiateCard.GetComponent<Card>();
		// The prefab may lack a Card component, so one is added to carry the value.
		if (thisCard == null)
		{
			thisCard = instantiateCard.AddComponent<Card>();
		}
		thisCard.cardValue = _cardValue;
		instantiateCard.transform.localPosition = Vector3.zero;

		instantiateCard.transform.localRotation = Quaternion.Euler(0, 90, -90);
	}

	/// <summary>
	/// 播放出牌动画，动画事件中在牌桌上放一张牌。
	/// </summary>
	public void OutCardAddToTableAnim2(Transform tran, int _cardValue)
	{
		theOnTableCard = tran.gameObject;
		// The tile is shifted before the hand is placed on it, so the hand starts at the shifted
		// spot.
		tran.localPosition += outCardMoveDelta;
		transform.position = tran.position;
		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("chuPai2");
		}

		outCardValue = _cardValue;

		//创建出一个预置好的牌，并且播放动画，
		//在动画结尾事件中放出一张该牌，然后销毁该牌
		Transform weizhi = transform.Find(outCardPathName);
		Tools.RemoveAndDestroyAllChildren(weizhi);
		GameObject instantiateCard = Instantiate(Resources.Load(string.Format("Prefabs/Room/MaJiang/mj_0x{0:X2}", _cardValue), typeof(GameObject)), weizhi) as GameObject;
		Card thisCard = instantiateCard.GetComponent<Card>();
		if (thisCard == null)
		{
			thisCard = instantiateCard.AddComponent<Card>();
		}
		thisCard.cardValue = _cardValue;
		instantiateCard.transform.localPosition = Vector3.zero;

		instantiateCard.transform.localRotation = Quaternion.Euler(0, 90, -90);
	}

	/// <summary>
	/// 动画播放结束后在牌桌上摆一张与动画最后一帧相同的牌。
	/// </summary>
	public void OnOutCardAddToTableAnimEvent()
	{
		// Fires 0.2667 s into the clip. It shows the table tile and destroys the held copy, so
		// only one tile is visible.
		if (theOnTableCard != null)
		{
			theOnTableCard.SetActive(true);
		}
		Transform weizhi = transform.Find(outCardPathName);
		Tools.RemoveAndDestroyAllChildren(weizhi);
		AudioManager.ins.PlayCommon("108_outcard");
	}

	/// <summary>
	/// 动画播放结束后在牌桌上摆一张与动画最后一帧相同的牌。
	/// </summary>
	public void OnOutCardAddToTableAnim2Event()
	{
		// Runs the plain discard event first, which shows the tile, clears the bone and plays the
		// sound.
		OnOutCardAddToTableAnimEvent();
		if (theOnTableCard != null)
		{
			// Both axes are negated, so the tile moves back by (0.6, 0, -1.2). The hand below
			// moves on swapped axes (x by 1.2, z by 0.6) because the hand model is rotated
			// relative to the tile row.
			iTween.MoveBy(theOnTableCard, iTween.Hash("x", -outCardMoveDelta.x, "z", -outCardMoveDelta.z, "islocal", true
				, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
			iTween.MoveBy(player.shouObject, iTween.Hash("x", outCardMoveDelta.z, "z", -outCardMoveDelta.x, "islocal", true
				, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// 摆胡牌，摆完播放动画，在动画播放完关键事件触发胡牌。
	/// </summary>
	public void HuCardAddToTable(Transform tran, int cardValue, bool isGanghua = false)
	{
		// Hidden until HuCardAddToTableAnimEvent, 0.333 s into the clip, shows it together with
		// the effect.
		huCardValue = cardValue;
		theHuCard = tran.gameObject;
		theHuCard.SetActive(false);
		isGangHua = isGanghua;
		transform.position = tran.position;

		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("hu");
		}


		//创建出一个预置好的牌，并且播放动画，
		//在动画结尾事件中放出一张该牌，然后销毁该牌
		Transform weizhi = transform.Find(huCardPathName);
		Tools.RemoveAndDestroyAllChildren(weizhi);
		GameObject instantiateCard = Instantiate(Resources.Load(string.Format("Prefabs/Room/MaJiang/mj_0x{0:X2}", cardValue), typeof(GameObject)), weizhi) as GameObject;
		Card thisCard = instantiateCard.GetComponent<Card>();
		if (thisCard == null)
		{
			thisCard = instantiateCard.AddComponent<Card>();
		}
		thisCard.cardValue = cardValue;
		instantiateCard.transform.localPosition = Vector3.zero;

		instantiateCard.transform.localRotation = Quaternion.Euler(0, 90, -90);
	}

	public void HuCardAddToTableAnimEvent()
	{
		if (theHuCard != null)
		{
			theHuCard.SetActive(true);

			string path = "Effects/Prefabs/eff_hu";
			// isGangHua selects the alternate effect prefab. Either effect is placed on the hu
			// tile and destroyed after 2 s.
			if (isGangHua)
			{
				path = "Effects/Prefabs/eff_kaihua";
			}
			GameObject cardEffect = Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
			cardEffect.transform.position = theHuCard.transform.position;
			Destroy(cardEffect, 2f);
		}
		Transform weizhi = transform.Find(huCardPathName);
		Tools.RemoveAndDestroyAllChildren(weizhi);
		AudioManager.ins.PlayCommon("108_outcard");
	}

	public void PengGangCardAddToTable(Transform tran)
	{
		// With three or more children the hand goes to child index 1; with two or fewer it goes to
		// the group's own position.
		if (tran.childCount > 2)
		{
			transform.position = tran.GetChild(1).position;
		}
		else
		{
			transform.position = tran.position;
		}

		// player is read here before the null check below, so it must already be set.
		player.cardManager.ShowCardEffect(transform.position);

		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("pengGang");
		}

		// Nudges the hand by (-1, 0, -4) in local space, starting after 0.1 s and lasting 0.1 s.
		iTween.MoveBy(player.shouObject, iTween.Hash("x", -1, "z", -4, "islocal", true
			, "time", 0.1f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Second hand shown during the end-of-game comparison; at most one is kept.
	/// </summary>
	GameObject leftHandObject;

	/// <summary>
	/// 两个玩家对比手牌时的动作，需要摆动另一方的牌
	/// </summary>
	public void TranslateHandCardsOnGameOver(Transform tran, Transform leftTran)
	{
		transform.position = tran.position;
		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("liangPai");
		}

		// Destroys any earlier clone so repeated calls leave a single second hand.
		if (leftHandObject != null)
		{
			Destroy(leftHandObject);
		}

		leftHandObject = Instantiate(Resources.Load("Model/shou/nvshou01", typeof(GameObject)), transform.parent) as GameObject;
		leftHandObject.transform.position = leftTran.position;
		// The negative z scale mirrors the model to form the opposite hand.
		leftHandObject.transform.localScale = new Vector3(1, 1, -1);
		leftHandObject.transform.localRotation = transform.localRotation;
		// Gives the clone a receiver for its clip events. Its player stays null, and its Start
		// skips clips that already carry events.
		leftHandObject.AddComponent<PlayerAnim>();
		leftHandObject.GetComponent<Animator>().SetTrigger("liangPai");
	}

	/// <summary>
	/// Fires at the end of the fanpai clip and removes the clone created by
	/// TranslateHandCardsOnGameOver.
	/// </summary>
	public void OnLiangPaiAnimEventEnd()
	{
		Debug.Log("OnLiangPaiAnimEventEnd");
		if (leftHandObject != null)
		{
			Destroy(leftHandObject);
			leftHandObject = null;
		}
	}

	GameObject grabCardObject;
	Vector3 liPaiAnimEndPos;
	Vector3 liPaiAnimStartPos;

	/// <summary>
	/// 记录抓到的牌，延时播放理牌动画
	/// </summary>
	public void OnLiPaiAnimStart(GameObject startTran, Vector3 endTran)
	{
		// Stores the grabbed tile and the positions used by the lipai events. Invoke resolves the
		// method by its name string, so renaming LiangPaiAnimFunc silently stops the animation.
		grabCardObject = startTran;//被抓到的牌
		liPaiAnimEndPos = endTran;
		liPaiAnimStartPos = startTran.transform.position;
		Invoke("LiangPaiAnimFunc", 1f);
	}

	public void LiangPaiAnimFunc()
	{
		transform.position = liPaiAnimStartPos;
		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("liPai");
		}
	}

	/// <summary>
	/// 当前动画进行到抓牌的瞬间
	/// </summary>
	public void OnLiPaiAnimOnTop()
	{
		// Slides the hand along one local axis to 1.2 times the stored end x. The seat picks the
		// axis and sign: for example end x = 2 on Seat_2 moves z to 2.4. Seats not listed here
		// don't move.
		if (player.seatType == SeatType.Seat_4)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", -liPaiAnimEndPos.x * 1.2, "islocal", true
				, "time", 0.1f));
		}
		else if (player.seatType == SeatType.Seat_2)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", liPaiAnimEndPos.x * 1.2, "islocal", true
				, "time", 0.1f));
		}
		else if (player.seatType == SeatType.Seat_3)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", -liPaiAnimEndPos.x * 1.2, "islocal", true
				, "time", 0.1f));
		}
	}

	/// <summary>
	///  手碰到牌的瞬间，手牌不应该显示刚抓到的那张
	/// </summary>
	public void OnLiPaiAnimTouchCard()
	{
		if (grabCardObject != null)
		{
			grabCardObject.SetActive(false);
		}
		// Called even when grabCardObject is null.
		player.cardManager.RePositionHandCardsByAnim(grabCardObject);
	}

	/// <summary>
	/// 手离开牌的瞬间，手牌显示刚抓到的那张
	/// </summary>
	public void OnLiPaiAnimLeaveCard()
	{
		if (grabCardObject != null)
		{
			grabCardObject.SetActive(true);
		}
		// Cleared so later events in the clip leave this tile alone.
		grabCardObject = null;
	}

	public void OnChangeCardsSuccess()
	{
		if (mAnimator != null && player != null)
		{
			mAnimator.SetTrigger("huanSanZhang");
		}
	}

	public void OnHuanSanZhangTouchTable()
	{
		Huan3ZhangController.ShowHuan3ZhangCardsOnTable(player.seatType);
	}

	public void OnChuiTouchTable()
	{
		GameObject cardEffect = Instantiate(Resources.Load<GameObject>("Effects/Prefabs/eff_chui"), transform);

		// A Sex value above 1 selects the first offset; any other value selects the second.
		if (player.gameData.Sex > 1)
		{
			cardEffect.transform.localPosition = new Vector3(-10.26f, 0.2f, -9.23f);
		}
		else
		{
			cardEffect.transform.localPosition = new Vector3(-13.56f, 0.2f, -10f);
		}

		Destroy(cardEffect, 1f);

		// The main camera must carry an Animator, since its "chui" trigger is set as well.
		Camera.main.gameObject.GetComponent<Animator>().SetTrigger("chui");
		AudioManager.ins.PlayCommon("350_desk");
	}

	public void PengGangCardAddToTableAnimEvent()
	{
	}

	/// <summary>
	/// 再啦一局
	/// </summary>
	public void ResetGameTable()
	{
	}

	public void PlayShouAnim(int id)
	{
		// Does nothing unless base layer 0 is in the "Default" state, so a gesture never
		// interrupts another clip.
		if (!mAnimator.GetCurrentAnimatorStateInfo(0).IsName("Default"))
		{
			return;
		}

		if (id == 51)
		{
			mAnimator.SetTrigger("chui");
		}
		else if (id == 52)
		{
			mAnimator.SetTrigger("gou");
			// The sound name is prefixed with the Sex number, for example Sex 2 plays "2gouying".
			AudioManager.ins.PlayCommon(player.gameData.Sex + "gouying");
		}
		else if (id == 53)
		{
			mAnimator.SetTrigger("zan");
			AudioManager.ins.PlayCommon(player.gameData.Sex + "zan");
		}
		else
		{
			// Any id other than 51, 52 or 53 ends up here.
			mAnimator.SetTrigger("zhongZhi");
			AudioManager.ins.PlayCommon(player.gameData.Sex + "zhongzhi");
		}

		transform.localPosition = Vector3.zero;
	}
}
