/*
 * Runs the client side of one mahjong table: it turns room-socket messages and event-bus events
 * into updates on four Player objects, the card wall, the turn timer, the dice and the room
 * panels. The order of calls matters. The constructor binds RoomConfig change callbacks and event
 * listeners, and InitPlayer fills the seats. StartGameServer registers every socket handler and
 * connects. The login reply stores the table settings and asks to be ready, and the enter-table
 * reply resets the table and then rebuilds it from the server snapshot, which also covers
 * reconnecting. roomConfig, mySelf, paiQiangController and the per-seat snapshot dictionary are
 * static, so they outlive one instance until Dtor clears them. A set of hu-check helpers shares
 * outCardList and huNeedCardsInfo, which the hu button, the card diamonds and the hu tip panel all
 * read.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using protobean;

/// <summary>
/// Instance members hold the seats and scene objects of the current room. Static members are shared
/// with other code through the type, so a second RoomController replaces paiQiangController and
/// reuses the same roomConfig.
/// </summary>
public class RoomController
{
	/// <summary>
	/// Sizes the players array and is the full-table count that
	/// CheckPlayerCountAndShowWeChatInviteBtn compares against.
	/// </summary>
	public const int PLAYERCOUNT = 4;
	/// <summary>
	/// Reassigned by every constructor call, so it always refers to the wall of the most recently
	/// built controller.
	/// </summary>
	public static PaiQiangController paiQiangController;
	/// <summary>
	/// Indexed by client seat, the value of SeatType cast to int. A slot stays null until
	/// InitPlayer or OnMsgStcUserEnter creates a Player for it, and OnMsgStcUserOut sets it back to
	/// null.
	/// </summary>
	public Player[] players;
	public GameObject textRoomType;
	public GameObject textRoomNum;
	public GameObject textRemainNum;
	public GameObject textCurrentCountNum;
	/// <summary>
	/// Alias of the Player at the Seat_1 index, so the local player's handlers go through it
	/// without a seat lookup.
	/// </summary>
	public static Player mySelf;
	/// <summary>
	/// Holds the two dice objects made by InitSaiZi. DestroySaiZi empties the slots but keeps the
	/// array.
	/// </summary>
	public GameObject[] saiZis;
	/// <summary>
	/// Last game-end payload, kept after OnMsgStcGameEnd hands it to RoomGameController.
	/// </summary>
	public protobean.ProStcGameEnd gameOverData;
	/// <summary>
	/// Tip panel for hu cards; ShowHuPaiTip, HideHuPaiTip and OnHuTipBtnClicked do nothing while it
	/// is null.
	/// </summary>
	public GameObject huPaiTip;

	/// <summary>
	/// Shared table settings. Its three change callbacks point at this instance's text methods from
	/// the constructor until Dtor.
	/// </summary>
	public static RoomConfig roomConfig = new RoomConfig ();
	/// <summary>
	/// Keyed by client seat index, not by uid. OnMsgStcGameEnd fills it with each seated player's
	/// name, head url and sex, and Dtor clears it.
	/// </summary>
	public static Dictionary<int, UserData> playersUidUserdataDict = new Dictionary<int, UserData> ();

	/// <summary>
	/// Must run after the room scene is loaded, because the four text objects are found by scene
	/// path and stay null if the path is missing. The players array starts with empty slots, and
	/// the config callbacks are bound first so later writes to TableId, the round or RemainCards
	/// refresh these labels.
	/// </summary>
	public RoomController ()
	{
		roomConfig.tableIdChanged = InitRoomIdText;
		roomConfig.currentCountChanged = OnCurrentCountChanged;
		roomConfig.roomRemainChanged = InitRoomRemainCardNum;
		textRoomType = GameObject.Find ("Zhuo/Text_RoomType");
		textRoomNum = GameObject.Find ("Zhuo/Text_RoomNum");
		textRemainNum = GameObject.Find ("Canvas/TopBar/Image_Remain/Text_Remain");
		textCurrentCountNum = GameObject.Find ("Canvas/TopBar/Image_Round/Text");
		players = new Player[PLAYERCOUNT];
		paiQiangController = new PaiQiangController ();
		
		// Listeners are registered by event name, and Dtor removes the same four names.
		EC.AddListener (EventList.REQUESTLOGOUTROOM, RequestLogoutRoom);
		EC.AddListener (EventList.ROOM_HU_Tip_BTN_CLICKED, OnHuTipBtnClicked);
		EC.AddListener(EventList.ROOM_SHOW_HU_PAI_TI_SHI, ShowHuPaiTip);
		EC.AddListener(EventList.ROOM_HIDE_HU_PAI_TI_SHI, HideHuPaiTip);
	}
	
	/// <summary>
	/// Undoes what the constructor and InitRoomInfo hooked up, so that shared singletons and the
	/// static config no longer call into this instance or into its text objects after the room is
	/// left.
	/// </summary>
	public void Dtor ()
	{
		Debug.Log ("roomcontroller dtor...");
		
		PlaybackManager.Ins.isPlaybackMode = false;
		
		roomConfig.tableIdChanged = null;
		roomConfig.currentCountChanged = null;
		roomConfig.roomRemainChanged = null;
		// Cleared so that a socket closing after the room is left no longer runs
		// OnServerDisconnect and its trip to the lobby.
		SocketMgr.room.OnDisConn = null;
		
		EC.RemoveListener (EventList.REQUESTLOGOUTROOM);
		EC.RemoveListener (EventList.ROOM_HU_Tip_BTN_CLICKED);
		EC.RemoveListener (EventList.ROOM_SHOW_HU_PAI_TI_SHI);
		EC.RemoveListener (EventList.ROOM_HIDE_HU_PAI_TI_SHI);
		// Reset so that the next InitPlayer makes its Seat_1 player the new mySelf.
		mySelf = null;
		if (leftCards != null) {
			leftCards.Clear ();
		}
		leftCards = null;
		playersUidUserdataDict.Clear ();
		
		// Drops the recording callback set in InitRoomInfo and clears the voice directory kept for
		// this room.
		App2UnityController.instance.onAndroidRecordVoiceCallback = null;
		App2UnityController.instance.ClearVoiceDir ();
		
	}
	
	/// <summary>
	/// Runs through roomConfig.tableIdChanged. It also rebuilds the type and multiplier captions,
	/// because those use config fields that arrive with the same table data.
	/// </summary>
	public void InitRoomIdText ()
	{
		EC.dispatch (EventList.SET_ROOM_NUM, roomConfig.TableId);
		InitRoomTypeText ();
	}
	
	/// <summary>
	/// Runs through currentCountChanged. For example, CurrentRound 3 with WheelMax 8 shows "3/8 局".
	/// </summary>
	public void OnCurrentCountChanged ()
	{
		textCurrentCountNum.GetComponent <Text> ().text = roomConfig.CurrentRound + "/" + roomConfig.WheelMax + " 局";
	}
	
	/// <summary>
	/// Rebuilds the two 3D captions. The type name comes from tableTypeName indexed by Gametype, so
	/// Gametype must lie in 0..7, and it is shown only when TableType is above 0. Otherwise the
	/// text is blanked.
	/// </summary>
	public void InitRoomTypeText ()
	{
		if(roomConfig.TableType > 0){
			textRoomType.GetComponent <TextMesh> ().text = tableTypeName [roomConfig.Gametype];
			// Moves the label horizontally by half its rendered width (Renderer.bounds.extents.x)
			// and keeps y and z, so its position follows the text length.
			textRoomType.transform.localPosition = new Vector3 (textRoomType.GetComponent<Renderer> ().bounds.extents.x, textRoomType.transform.localPosition.y, textRoomType.transform.localPosition.z);
			textRoomType.SetActive(true);
		}
		else
		{
			textRoomType.GetComponent <TextMesh>().text = "";
		}

		// The multiplier cap always appears; for example MaxMulti 4 gives "4番封顶", with the
		// change-three prefix added only when IsChangeCard is set.
		string maxMuliString = "";
		if (roomConfig.IsChangeCard) {
			maxMuliString = "换三张 · " + roomConfig.MaxMulti + "番封顶";
		} else {
			maxMuliString = roomConfig.MaxMulti + "番封顶";
		}

		textRoomNum.GetComponent <TextMesh> ().text = maxMuliString;
		textRoomNum.transform.localPosition = new Vector3 (textRoomNum.GetComponent<Renderer> ().bounds.extents.x, textRoomNum.transform.localPosition.y, textRoomNum.transform.localPosition.z);
	}

	/// <summary>
	/// Runs through roomRemainChanged, so every write to RemainCards shows the count as plain
	/// digits.
	/// </summary>
	public void InitRoomRemainCardNum ()
	{
		textRemainNum.GetComponent <Text> ().text = string.Format ("{0}", roomConfig.RemainCards);
	}
	
	/// <summary>
	/// Rebuilds the table from an enter-table snapshot, including after a reconnect. InitRoomInfo
	/// must run first, because every seat conversion here uses SelfInServerSeatId and the wall
	/// rebuild uses RemainCards. The second loop calls into all four slots, so every Player and its
	/// gameData must already exist.
	/// </summary>
	public void InitRoomPlayerGameData (protobean.ProStcEnterTableSuccess data)
	{
		List<ProTablePlayerInfo> users = data.Users;
		for (int i = 0; i < users.Count; i++) {
			// Server seats are converted to client seats relative to our own server seat, and the
			// result is the index into players.
			int originalSeat = Tools.ConvertServerSeatToClientSeat (users[i].SeatId, roomConfig.SelfInServerSeatId);
			players [originalSeat].gameData = users [i];
			
			// Seats the player with its server state first and shows the ready marker only when
			// that state is the ready state.
			players [originalSeat].OnEnterRoom (players [originalSeat].gameData.PlayerState);
			if (players [originalSeat].gameData.PlayerState == (int)PlayerState.kPlayerStateReady) {
				players [originalSeat].OnUserReady ();
			}
			
			Debug.Log ("Player:" + i + "  State:" + users [i].PlayerState);
		}

		GameObject currentBetGameObj = null;

		// Each player rebuilds its own cards and returns its last discarded object. The one whose
		// seat matches PreBetSeatId is the card the diamond marker goes back on.
		for (int k = 0; k < players.Length; k++) {
			GameObject lastOutCard = players [k].OnReconnectSuccess (players [k].gameData.CardsCount > 0);
			if ((int)players [k].seatType == Tools.ConvertServerSeatToClientSeat (data.PreBetSeatId, roomConfig.SelfInServerSeatId)) {
				currentBetGameObj = lastOutCard;
			}
		}

		if (currentBetGameObj != null) {
			CardManager.lastOutCardObject = currentBetGameObj;
			OutCardBigTip.instance.ShowOutCardDiamonds (currentBetGameObj.transform);
		}
		
		// Cards in hand mean a game is in progress, so the wall is rebuilt and the cards already
		// drawn are taken from its start. For example, RemainCards 60 removes 108 - 60 = 48.
		if (mySelf.gameData.CardsCount > 0) {
			roomConfig.IsPlaying = true;
			mySelf.HideReadyView ();
			paiQiangController.ResetToBegin ();
			paiQiangController.InitPlayerPaiQiang ();
			paiQiangController.SetPosOnTable ();
			paiQiangController.RemoveCardFromBegin (108 - roomConfig.RemainCards);
		}
		// A match that is between games also counts as playing; for example, CurrentRound 2 of
		// WheelMax 8 sets IsPlaying.
		if (roomConfig.CurrentRound > 0 && roomConfig.CurrentRound < roomConfig.WheelMax) {
			roomConfig.IsPlaying = true;
		}
		// Puts the local player back into their phase: the change-three panel, the lack-suit
		// panel, or the hu-button check for the out-card state and states 9 to 12. In any other
		// state, diamonds are rechecked only when the pending turn is ours.
		if (mySelf.gameData.PlayerState == (int)PlayerState.kPlayerStateChange) {
			// The phase handlers are called directly with msgId 0 and a null message; neither of
			// them reads the message.
			OnMsgStcChangeCardStart (0, null);
		} else if (mySelf.gameData.PlayerState == (int)PlayerState.kPlayerStateCheck) {
			OnMsgStcCheckCardStart (0, null);
		} else if (mySelf.gameData.PlayerState == (int)PlayerState.kPlayerStateOutCardOn || 
		           (mySelf.gameData.PlayerState > 8 && mySelf.gameData.PlayerState < 13)) {


			CheckMenuHuBtn (0);
		} else {
			if(roomConfig.ReconnectCurrentBetSeatId == roomConfig.SelfInServerSeatId){
				CheckDiamonds();
			}
		}
	
		
		// Restores a pending dissolve vote: the window opens with the remaining countdown, then
		// every seat that already agreed is marked.
		if (data.VoteInfo != null && data.VoteInfo.CountDown > 0) {
			RoomPanelUIManager.instance.ShowJieSanWindow (data.VoteInfo.FireUid, data.VoteInfo.CountDown);

			for(int i=0; i < data.VoteInfo.voteList.Count; i++){
				if(data.VoteInfo.voteList[i].Agree > 0){
					int seatId = Tools.ConvertServerSeatToClientSeat(data.VoteInfo.voteList[i].SeatId, roomConfig.SelfInServerSeatId);
					RoomPanelUIManager.instance.OnJieSanResponse(seatId, true);
				}
			}
		}
	}

	/// <summary>
	/// Copies the enter-table snapshot into roomConfig and sets up the timer, the dice, the
	/// buy-horse button and the broadcast bar. Timer callbacks are skipped in playback mode, so a
	/// replay plays no think-time voice.
	/// </summary>
	public void InitRoomInfo (protobean.ProStcEnterTableSuccess data)
	{	
		if (!PlaybackManager.Ins.isPlaybackMode) {
			TimerClock.instance.OnTimerClockEnd = OnTimerClockEnd;
			TimerClock.instance.OnTimerHalf = OnTimerClockHalf;
		}
		
		roomConfig.OtherInfo = data.TableOther;
		roomConfig.TableId = data.TableId;
		roomConfig.SelfInServerSeatId = data.SeatId;
		roomConfig.TableState = data.TableState;
		// A card count of 0 is stored as the full 108, so a table that has not been dealt shows a
		// full wall.
		roomConfig.RemainCards = data.CardCount == 0?108:data.CardCount;
		// BankSeat is kept in client-seat terms, while the dice seat and index fields keep the raw
		// server values.
		roomConfig.BankSeat = Tools.ConvertServerSeatToClientSeat(data.DealSeatId, roomConfig.SelfInServerSeatId);
		roomConfig.TouZi1SeatNum = data.CardStartSeatId;
		roomConfig.TouZi2SeatNum = data.CardStartIndex;
		roomConfig.TouZi1Num = data.PointOne;
		roomConfig.TouZi2Num = data.PointTwo;
		roomConfig.OtherInfo = data.TableOther;
		roomConfig.CurrentRound = data.CurrentGameCount;
	
		// Clears any message left by an earlier room-destroy broadcast, which
		// OnMsgStcBroadRoomIsDestroy sets.
		LobbyDataLogic.Instance.roomDestroyMsg = "";

		// 东方位置
		int clientSelfSeatId = Tools.ConvertServerSeatToClientSeat(0, roomConfig.SelfInServerSeatId);
		// The direction marker is anchored on the client seat that server seat 0 maps to, and the
		// dealer light on BankSeat.
		TimerClock.instance.SetEastDirection ((SeatType)clientSelfSeatId);
		TimerClock.instance.SetZhuanBtnLight((SeatType)roomConfig.BankSeat);
		// 显示计时器
		if (roomConfig.RemainCards > 107) {
			// A count above 107 can only be the full 108, so no card has been drawn yet and no
			// turn timer is shown.
			TimerClock.instance.HideTimerClock();
		} else {
			// Some cards are already drawn, so the out-card countdown restarts from the full
			// OutTime on the current turn seat. That seat is saved for the diamond check in
			// InitRoomPlayerGameData, and the dice are removed.
			TimerClock.instance.ShowTimerClock ();
			TimerClock.instance.StartTimerClock (roomConfig.OutTime, TimerType.kTimerOutCard, (SeatType)Tools.ConvertServerSeatToClientSeat (data.CurrentBetSeatId, roomConfig.SelfInServerSeatId));
			roomConfig.ReconnectCurrentBetSeatId = data.CurrentBetSeatId;
			DestroySaiZi();
		}

		// A buy-horse window still open on the server brings the button back with the seconds it
		// has left.
		if (roomConfig.RemianTimeOfMaiMa > 0) {
			ShowMaiMaBtn (roomConfig.RemianTimeOfMaiMa);
		}

		App2UnityController.instance.onAndroidRecordVoiceCallback = OnAndroidStopRecordVoiceCallback;

		// The AlarmTipController is added on first use. The broadcastbg child must exist under the
		// canvas, because Find returning null would stop this step.
		AlarmTipController alarmController = RoomGameController.instance.canvas.transform.Find ("broadcastbg").GetComponent<AlarmTipController> ();
		if (alarmController == null) {
			alarmController = RoomGameController.instance.canvas.transform.Find ("broadcastbg").gameObject.AddComponent<AlarmTipController> ();
		}
		alarmController.isRoom = true;

	}
	
	/// <summary>
	/// Does nothing until a game port is known. Handlers are cleared and registered before Connect,
	/// so they are in place when the login reply arrives.
	/// </summary>
	public void StartGameServer ()
	{
		if (RoleManager.ins.gamePort != null) {	
			SocketMgr.room.ClearHander ();
			AddGameSocketHandler ();		
			SocketMgr.room.Connect (RoleManager.ins.gamePort.ip, RoleManager.ins.gamePort.port, OnConnectServer);
		}
	}

	/// <summary>
	/// A failed connect is ignored here. On success the login request goes out, and only then is
	/// the disconnect handler installed.
	/// </summary>
	public void OnConnectServer(bool succeed){
		if (succeed) {
			Debug.Log ("链接服务器成功咯，开始请求进入房间");
			mySelf.RequestLoginRoom ();
			SocketMgr.room.OnDisConn = OnServerDisconnect;			
		}
	}

	/// <summary>
	/// Binds mySelf to the Seat_1 slot and gives it the logged-in role data.
	/// </summary>
	void InitMySelf ()
	{
		mySelf = players [(int)SeatType.Seat_1];
		mySelf.userData = RoleManager.ins.roleInfo;
	}
	
	public void InitPlayer (SeatType seat)
	{
		// The first player created becomes mySelf, through Seat_1. mySelf is static and shared
		// until Dtor or leaving the room scene (RoomGameController.OnDestroy) clears it.
		players [(int)seat] = new Player (seat, this);
		if (mySelf == null) {
			InitMySelf ();
		}
	}
	
	/// <summary>
	/// Returns the table to the pre-game state and shows the local ready view; IsPlaying ends up
	/// false either way.
	/// </summary>
	public void OnEnterRoomSuccess ()
	{
		if (roomConfig.IsPlaying) {
			roomConfig.IsPlaying = false;
		}
		
		ResetGameTable ();
		
		if (mySelf != null) {
			mySelf.ShowReadyView();
		}
	}
	
	/// <summary>
	/// Clears every seated player's cards, puts out fresh random dice, resets the wall and the
	/// table animation, hides the change-three cards and sets the count back to 108. The seat slots
	/// themselves are kept.
	/// </summary>
	public void ResetGameTable ()
	{
		for (int i = 0; i < players.Length; i++) {
			if (players [i] != null) {
				players [i].ResetGameTable ();
			}
		}
		InitSaiZi();
		paiQiangController.ResetToBegin ();
		RoomGameController.instance.zhuoZi.GetComponent<Animator> ().SetTrigger ("toDefault");
		Huan3ZhangController.HideHuan3ZhangCardsOnTable ();
		roomConfig.RemainCards = 108;
		TimerClock.instance.HideTimerClock ();
	}

	/// <summary>
	/// Destroys any earlier dice and then creates two new ones showing num1 and num2 (random faces when 0).
	/// </summary>
	public void InitSaiZi(int num1 =0, int unm2 =0){

		// Old dice objects are destroyed before the array slots are overwritten.
		if (saiZis != null) {
			for (int i=0; i<saiZis.Length; i++) {
				UnityEngine.Object.Destroy(saiZis[i]);
			}
		}

		// The two-slot array is allocated once and then reused.
		if (saiZis == null) {
			saiZis = new GameObject[2];
		}

		// Random.Range with int bounds excludes the upper bound, so a face is 1..6. A face of 3
		// loads the prefab "Prefabs/Room/SaiZi/sz_003".
		int random1 = num1 > 0 ? num1 : UnityEngine.Random.Range(1, 7);
		int random2 = unm2 > 0 ? unm2 : UnityEngine.Random.Range(1, 7);

		saiZis[0] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Room/SaiZi/sz_00"+random1, typeof(GameObject))
		                       ,RoomGameController.instance.zhuoZi.transform.Find("SaiZi")) as GameObject;	

		saiZis[1] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Room/SaiZi/sz_00"+random2, typeof(GameObject))
		                                           ,RoomGameController.instance.zhuoZi.transform.Find("SaiZi")) as GameObject;	
		

		// The fixed offsets put the dice diagonally apart on the table's SaiZi node, and each gets
		// a random yaw so throws look different.
		saiZis[0].transform.localPosition = new Vector3(0.21f,0,0.2f);
		saiZis[1].transform.localPosition = new Vector3(-0.21f,0,-0.2f);

		saiZis[0].transform.localRotation = Quaternion.Euler(0,UnityEngine.Random.Range(0f,360f),0);
		saiZis[1].transform.localRotation = Quaternion.Euler(0,UnityEngine.Random.Range(0f,360f),0);
	}

	/// <summary>
	/// Uses the server dice values from roomConfig. If a value is 0, InitSaiZi picks a random face
	/// for it. Each die's Animation then plays, together with the dice sound.
	/// </summary>
	public void PlayerSaiZiAnim(){		
		InitSaiZi (roomConfig.TouZi1Num, roomConfig.TouZi2Num);
		for (int i=0; i<saiZis.Length; i++) {
			saiZis[i].GetComponent<Animation>().Play();
		}
		AudioManager.ins.PlayCommon ("touzi");
	}	

	/// <summary>
	/// Destroys the dice and nulls each slot, so a repeat call has nothing to destroy.
	/// </summary>
	public void DestroySaiZi(){
		if (saiZis !=null){
			for (int i=0; i<saiZis.Length; i++) {
				if (saiZis [i] != null) {
					UnityEngine.Object.Destroy (saiZis [i]);
					saiZis[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// When the out-card timer runs out, the think voice plays, prefixed with the current player's
	/// sex, for example "1letmethink". Until a turn broadcast sets currentOutcardSex, the prefix is
	/// 2.
	/// </summary>
	public void OnTimerClockEnd (TimerType type)
	{
		if (type == TimerType.kTimerOutCard) {
			AudioManager.ins.PlayCommon (currentOutcardSex + "letmethink");	
		}
	}

	/// <summary>
	/// Plays the same voice at the timer's halfway point, so a slow turn can hear it twice.
	/// </summary>
	public void OnTimerClockHalf (TimerType type)
	{
		if (type == TimerType.kTimerOutCard) {
			AudioManager.ins.PlayCommon (currentOutcardSex + "letmethink");
		}
	}
	
	/// <summary>
	/// Each dealt batch is taken from both the count and the wall. For example, a 4-card batch
	/// moves RemainCards from 108 to 104 and removes 4 wall cards. An empty seat changes neither.
	/// </summary>
	public void OnDealCardStep (int[] cards, SeatType seat)
	{	
		Player player = players [(int)seat];
		if (player != null) {
			
			player.OnDealCardStep (cards);	
			roomConfig.RemainCards -= cards.Length;
			paiQiangController.RemoveCardFromBegin (cards.Length);
		}
	}

	/// <summary>
	/// Hands the local hand to RoomGameController, which runs the dealing sequence.
	/// </summary>
	public void OnDealCard (List<int> cards, SeatType seat)
	{
		RoomGameController.instance.StartDealCards (cards, seat);
	}
	
	/// <summary>
	/// Routes a discard to the seat's player, with the ting and AI flags; an empty seat is skipped.
	/// </summary>
	public void OnOutCard (int cardValue, bool isTing, bool isAi, SeatType seat)
	{
		Player player = players [(int)seat];
		if (player != null) {
			player.OnOutCard (cardValue, isTing, isAi);
		}
	}
	
	
	/// <summary>
	/// Puts the discarded card on the seat's table area only.
	/// </summary>
	public void OnOutCardAddToTable (int cardValue, SeatType seat)
	{
		Player player = players [(int)seat];
		if (player != null) {

			player.OutCardAddToTable (cardValue);
		}		
	}
	
	/// <summary>
	/// Passes a meld operation to the player at that seat.
	/// </summary>
	public void OnOperateCard (ExtraOperateData opData, SeatType seat)
	{	
		Player player = players [(int)seat];
		if (player != null) {
			player.OnOperateCard (opData);
		}
	}
	
	/// <summary>
	/// Gives each listed player their own result by converted seat, then ends the shared out-card
	/// marker and the timer.
	/// </summary>
	public void OnGameOver (protobean.ProStcGameEnd data)
	{		
		for (int i = 0; i < data.PlayerInfoList.Count; i++) {
			int originalSeat = Tools.ConvertServerSeatToClientSeat (data.PlayerInfoList [i].SeatId, roomConfig.SelfInServerSeatId);
			if (players [originalSeat] != null) {
				players [originalSeat].OnGameOver (data.PlayerInfoList [i]);
			}
		}
		OutCardBigTip.instance.OnGameOver ();
		TimerClock.instance.OnGameOver ();
	}
	
	/// <summary>
	/// The loop starts at index 1, so the player at index 0 is not translated.
	/// </summary>
	public void TranslateHandCardsOnGameOver ()
	{
		for (int i = 1; i < players.Length; i++) {
			if (players [i] != null) {
				players [i].TranslateHandCardsOnGameOver ();
			}
		}
	}
	/// <summary>
	/// Also starts at index 1, matching TranslateHandCardsOnGameOver.
	/// </summary>
	public void RotateHandCardsOnGameOver ()
	{
		for (int i = 1; i < players.Length; i++) {
			if (players [i] != null) {
				players [i].cardManager.RotateHandCardsOnGameOver ();
			}
		}
	}
	
	/// <summary>
	/// Takes the last discarded card back off its owner's table area after another player claims
	/// it, but only when that card is still the newest entry. Both the value and the object lists
	/// lose their last item, and the object is destroyed. lastOutCardValue then becomes -1, a value
	/// no card uses, so a second call removes nothing.
	/// </summary>
	public void DeleteTableCardAfterOpetrate ()
	{	
		Player player = players [(int)CardManager.lastOutCardSeat];
		if (player != null) {
			int value = player.cardManager.outCardsValueList [player.cardManager.outCardsValueList.Count - 1];
			if (value == CardManager.lastOutCardValue) {
				player.cardManager.outCardsValueList.RemoveAt (player.cardManager.outCardsValueList.Count - 1);
				UnityEngine.Object.Destroy (player.cardManager.outCardsObjectList [player.cardManager.outCardsObjectList.Count - 1]);
				player.cardManager.outCardsObjectList.RemoveAt (player.cardManager.outCardsObjectList.Count - 1);
			}
			CardManager.lastOutCardValue = -1;
		}
	}
	
	/// <summary>
	/// Shows the failure text only when it is non-empty and ActionId is not 10. ActionId 1 keeps
	/// the tip for 4 seconds and other ids for 1 second.
	/// </summary>
	public void OnMsgStcActionFailed (int msgId, NetMessage msg)
	{	
		ProStcActionFailed data = msg.ParseData<ProStcActionFailed> ();
		Debug.Log ("OnMsgStcActionFailed>>>>>>> id" + data.ActionId + data.FailedStr);
		if (data.FailedStr != null && data.ActionId != 10 &&  data.FailedStr.Length > 0) {
			if(data.ActionId  == 1){
				RoomPanelUIManager.instance.ShowMsgTip (data.FailedStr, 4.0f);
			}
			else{
				RoomPanelUIManager.instance.ShowMsgTip (data.FailedStr, 1.0f);
			}
		}
		
	}
	
	/// <summary>
	/// Settings from the login reply are stored before the ready request goes out.
	/// </summary>
	public void OnMsgStcLoginSuccess (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcLoginSuccess");
		ProStcLoginSuccess data = msg.ParseData<ProStcLoginSuccess> ();
		Debug.Log (JsonMapper.ToJson (data));
		InitRoomConfig (data);
		mySelf.RequestReady ();
	}
	

	/// <summary>
	/// Tears the room down with Dtor, then loads the lobby. ShowCreateRoomPanel is subscribed to
	/// sceneLoaded first and removes itself when it runs, so it fires only once.
	/// </summary>
	public void OnMsgStcLogoutSuccess (int msgId, NetMessage msg)
	{
		
		Debug.Log ("OnMsgStcLogoutSuccess");
		
		Dtor ();

		SceneManager.sceneLoaded += ShowCreateRoomPanel;
		SceneManager.LoadScene ("lobby");
	}
	
	public void OnMsgStcLoginConflict (int msgId, NetMessage msg)
	{
		// The tip stays up for 6 seconds.
		RoomPanelUIManager.instance.ShowMsgTip ("异地登录！", 6.0f);
		Debug.Log ("OnMsgStcLoginConflict");
		// After a login conflict, the room socket is shut down (its disconnect path dropped first, so
		// the tip stays) and the table stops counting as playing.
		SocketMgr.room.OnDisConn = null;
		SocketMgr.room.OnDestroy();
		roomConfig.IsPlaying = false;
		
	}
	
	public void OnMsgStcUpdateUserInfo (int msgId, NetMessage msg)
	{
	}
	
	/// <summary>
	/// Resets the socket's heartbeat counter and reports latency. DateTime ticks are 100 ns, so
	/// dividing the tick difference by 10000 gives milliseconds; a difference of 1,500,000 ticks
	/// reports 150.
	/// </summary>
	public void OnMsgStcHeart (int msgId, NetMessage msg)
	{
		ProStcHeart data = msg.ParseData<ProStcHeart> ();
		SocketMgr.room.heatTimes = 0;
		EC.dispatch (EventList.SET_WIFI_RATE, (DateTime.Now.Ticks - data.TimeStamp)/10000);		
	}

	/// <summary>
	/// Stores the timeouts used by the phase timers and the chip settings. OutTime, HuanTime,
	/// DingQueTime and OpTime are read when the timers start later.
	/// </summary>
	public void InitRoomConfig (ProStcLoginSuccess data)
	{	
		roomConfig.HuanTime = data.changeCardTimeOut;
		roomConfig.DingQueTime = data.checkCardTimeOut;
		roomConfig.OutTime = data.outCardTimeOut;
		roomConfig.OpTime = data.waitCardTimeOut;
		roomConfig.ReadyTime = data.readyTimeOut;
		roomConfig.DiZhu = data.baseChip;
		roomConfig.TaiFei = data.takeChip;
		roomConfig.ReadyNeedMoney = data.readyChip;
		roomConfig.OtherInfo = data.tableOther;
		roomConfig.TableType = data.tableType;
	}
	
	/// <summary>
	/// ResetGameTable runs before the snapshot is applied, so the rebuild starts from an empty
	/// table. InitRoomInfo sets our server seat and the card count, which InitRoomPlayerGameData
	/// then needs.
	/// </summary>
	public void OnMsgStcEnterTableSuccess (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcEnterTableSuccess");
		
		
		ResetGameTable ();
		
		ProStcEnterTableSuccess data = msg.ParseData<ProStcEnterTableSuccess> ();
		Debug.Log (JsonMapper.ToJson (data));
		InitRoomInfo (data);
		InitRoomPlayerGameData (data);
		CheckPlayerCountAndShowWeChatInviteBtn ();

		// Resets the pending room id to -1 once the table is entered.
		App2UnityController.instance.roomId = -1;
	}
	
	/// <summary>
	/// Creates the seat's Player and gameData when missing and then copies the entry fields one by
	/// one. Fields this message does not carry, such as the card count, keep their earlier values.
	/// </summary>
	public void OnMsgStcUserEnter (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcUserEnter");
		
		ProStcUserEnter data = msg.ParseData<ProStcUserEnter> ();
		
		ProPlayerEnterInfo info = data.PlayerInfo;
		
		int originalSeatId = Tools.ConvertServerSeatToClientSeat (info.SeatId, roomConfig.SelfInServerSeatId);
		
		Player player = players [originalSeatId];
		if (player == null) {
			player = new Player ((SeatType)originalSeatId, this);
			players [originalSeatId] = player;			
		}
		if(player.gameData == null){
			player.gameData = new ProTablePlayerInfo();
		}
		player.gameData.Coin = info.Coin;
		player.gameData.Extend = info.Extend;
		player.gameData.Gem = info.Gem;
		player.gameData.Name = info.Name;
		player.gameData.PicUrl = info.PicUrl;
		player.gameData.PlayerState = info.PlayerState;
		player.gameData.SeatId = info.SeatId;
		player.gameData.Sex = info.Sex;
		player.gameData.Uid = info.Uid;
		player.gameData.VLevel = info.VLevel;
		player.gameData.VType = info.VType;
		
		player.OnEnterRoom (info.PlayerState);
		CheckPlayerCountAndShowWeChatInviteBtn ();
	}
	
	/// <summary>
	/// Matches by uid, not by seat, and clears every slot holding that uid. The invite button is
	/// rechecked afterwards.
	/// </summary>
	public void OnMsgStcUserOut (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcUserOut");
		
		ProStcUserOut data = msg.ParseData<ProStcUserOut> ();
		
		for (int i = 0; i < players.Length; i++) {
			
			if (players [i] != null && players [i].gameData != null && players [i].gameData.Uid == data.Uid) {
				
				players [i].OnUserExit ();
				players [i] = null;				
			}
		}
		CheckPlayerCountAndShowWeChatInviteBtn ();
	}

	/// <summary>
	/// Counts seats whose player reports isOnSeat. The invite button shows while fewer than 4 are
	/// seated and rounds remain. For example, 3 seated at round 0 of 8 shows it, and 4 seated hides
	/// it.
	/// </summary>
	public void CheckPlayerCountAndShowWeChatInviteBtn(){
		int playerCountInRoom = 0;
		for (int i = 0; i < players.Length; i++) {
			if(players[i]!=null && players[i].isOnSeat){
				playerCountInRoom++;
			}
		}

		if (playerCountInRoom < PLAYERCOUNT && roomConfig.CurrentRound < roomConfig.WheelMax) {
			RoomPanelUIManager.instance.ShowWeChatInviteBtn ();
		} else {
			RoomPanelUIManager.instance.HideWeChatInviteBtn();
		}
	}
	
	public void OnMsgStcMatchRoundStart (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcMatchRoundStart");
	}
	
	public void OnMsgStcGameReadyStart (int msgId, NetMessage msg)
	{
	}
	
	/// <summary>
	/// Marks the seat ready; an unknown seat is ignored.
	/// </summary>
	public void OnMsgStcUserReady (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcUserReady");
		
		ProStcUserReady data = msg.ParseData<ProStcUserReady> ();
		
		int seatId = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [seatId];
		if (player != null) {
			player.OnUserReady ();
		}
	}
	
	/// <summary>
	/// Starts a new game. The round counter is raised here on the client, so OnCurrentCountChanged
	/// shows it before any end message. All four slots get OnGameStart, so every seat must hold a
	/// Player, and the local cards are sorted before dealing.
	/// </summary>
	public void OnMsgStcDealCardStart (int msgId, NetMessage msg)
	{
		roomConfig.IsPlaying = true;

		RoomPanelUIManager.instance.HideWeChatInviteBtn ();	

		Debug.Log ("OnMsgStcDealCardStart");
		roomConfig.CurrentRound += 1;
		protobean.ProStcGameDealCardStart data = msg.ParseData<protobean.ProStcGameDealCardStart> ();					
		roomConfig.BankSeat = Tools.ConvertServerSeatToClientSeat (data.DealSeatId, roomConfig.SelfInServerSeatId);
		TimerClock.instance.SetZhuanBtnLight ((SeatType)roomConfig.BankSeat);
		roomConfig.TouZi1SeatNum = data.CardStartSeatId;
		roomConfig.TouZi2SeatNum = data.CardStartIndex;
		roomConfig.TouZi1Num = data.Point;
		roomConfig.TouZi2Num = data.Point2;
		for (int i=0; i<players.Length; i++) {
			players[i].OnGameStart();
		}

		data.MyCards.Sort ();
		OnDealCard (data.MyCards, SeatType.Seat_1);
	}
	
	/// <summary>
	/// Opens the change-three phase with a seatless countdown of HuanTime and removes the dice.
	/// </summary>
	public void OnMsgStcChangeCardStart (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcChangeCardStart");
		
		roomConfig.IsHuang3Zhang = true;
		RoomPanelUIManager.instance.ShowHuan3ZhangPanel ();
		TimerClock.instance.ShowTimerClock ();
		TimerClock.instance.StartTimerClock (roomConfig.HuanTime, TimerType.kTimerChangeCard, SeatType.None);	
		DestroySaiZi();
	}
	
	/// <summary>
	/// For the local seat this also ends the change-three flag and hides the panel. Every other
	/// seat only updates its hand, and the sound plays in both cases.
	/// </summary>
	public void OnMsgStcChangeCardSuccess (int msgId, NetMessage msg)
	{
		ProStcChangeCardSuccess data = msg.ParseData<ProStcChangeCardSuccess> ();		
		int seatId = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		if (seatId == (int)SeatType.Seat_1) {
			roomConfig.IsHuang3Zhang = false;
			mySelf.OnChangeCardsSuccess (data.Card);
			RoomPanelUIManager.instance.HideHuan3ZhangPanel ();
		} else {		
			Player player = players [seatId];
			if (player != null) {			
				player.OnChangeCardsSuccess (data.Card);
			}
		}

		AudioManager.ins.PlayCommon ("105_huansanzhang");
	}
	
	/// <summary>
	/// Ends the phase for everyone and passes the new cards, the old cards and Tune to
	/// RoomGameController for the swap.
	/// </summary>
	public void OnMsgStcChangeCardEnd (int msgId, NetMessage msg)
	{
		ProStcGameChangeCardEnd data = msg.ParseData<ProStcGameChangeCardEnd> ();
		
		roomConfig.IsHuang3Zhang = false;
		RoomPanelUIManager.instance.HideHuan3ZhangPanel ();
		RoomGameController.instance.Huan3ZhangEnd (data.NewCard, data.OldCard, data.Tune);
	}
	
	/// <summary>
	/// Opens the lack-suit panel with a seatless DingQueTime countdown, after removing the dice.
	/// </summary>
	public void OnMsgStcCheckCardStart (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcCheckCardStart");
		RoomPanelUIManager.instance.ShowDingQuePanel ();
		DestroySaiZi();
		TimerClock.instance.ShowTimerClock ();
		TimerClock.instance.StartTimerClock (roomConfig.DingQueTime, TimerType.kTimerDingQue, SeatType.None);	
	}
	
	/// <summary>
	/// Marks on the panel that the seat has chosen.
	/// </summary>
	public void OnMsgStcCheckCardSuccess (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcCheckCardSuccess");
		ProStcCheckCardSuccess data = msg.ParseData<ProStcCheckCardSuccess> ();	
		SeatType seat = (SeatType)Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);		
		RoomPanelUIManager.instance.OnDingQueSuccess (seat);
	}
	

	
	/// <summary>
	/// SeatId and CardType are read as parallel lists, with index i of one belonging to index i of
	/// the other.
	/// </summary>
	public void OnMsgStcCheckCardEnd (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcCheckCardEnd");
		roomConfig.IsHuang3Zhang = false;
		protobean.ProStcGameCheckCardEnd data = msg.ParseData<protobean.ProStcGameCheckCardEnd> ();	
		for (int i = 0; i < data.SeatId.Count; i++) {
		
			int originalSeat = Tools.ConvertServerSeatToClientSeat (data.SeatId [i], roomConfig.SelfInServerSeatId);
			Player player = players [originalSeat];
			if (player != null) {
				player.ShowXuanQueType (data.CardType [i]);
			}
		}
		RoomPanelUIManager.instance.HideDingQuePanel ();
	}
	
	/// <summary>
	/// A draw: the operate panel closes, the player takes the card, and the wall and count each
	/// lose one. A local draw before winning also recomputes the discard diamonds.
	/// </summary>
	public void OnMsgStcNotifyUserTouchCard (int msgId, NetMessage msg)
	{
	
		RoomPanelUIManager.instance.HideOperatePanel ();
		Debug.Log ("OnMsgStcNotifyUserTouchCard");
		ProStcNotifyUserTouchCard data = msg.ParseData<ProStcNotifyUserTouchCard> ();
		Debug.Log (JsonMapper.ToJson (data));
		int originalSeat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [originalSeat];
		if (player != null) {
			player.OnAddCard (data);
			
			paiQiangController.RemoveCardFromBegin (1);
			roomConfig.RemainCards--;
		}
		
		
		if (originalSeat == (int)SeatType.Seat_1 && !mySelf.isWinCard) {
			CheckDiamonds ();
		}			
	}
	
	/// <summary>
	/// Clears all turn highlights, then highlights only the seat whose turn starts. That player's
	/// sex chooses the think voice, and the out-card timer restarts on their seat.
	/// </summary>
	public void OnMsgStcBroadUserStartOutCard (int msgId, NetMessage msg)
	{
		HidePlayerUserPanelOutcardEffect ();
		
		roomConfig.IsHuang3Zhang = false;
		Debug.Log ("OnMsgStcBroadUserStartOutCard");
		ProStcBroadUserStartOutCard data = msg.ParseData<ProStcBroadUserStartOutCard> ();
		int originalSeat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [originalSeat];
		if (player != null) {
			player.OnMyTurn ();
			currentOutcardSex = player.gameData.Sex;
			TimerClock.instance.StartTimerClock (roomConfig.OutTime, TimerType.kTimerOutCard, player.seatType);	
			player.userPanel.ShowIconEffect();
		}
	}
	
	/// <summary>
	/// Our own discard goes through OnOutCardSuccess and is followed by a hu-button recheck and the
	/// hiding of diamonds and the hu tip; other seats animate the discard. Both then add the card
	/// to the table. When the count is 0, every hand is stood up, which needs all four slots
	/// filled.
	/// </summary>
	public void OnMsgStcBroadUserOutCard (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserOutCard");
		ProStcBroadUserOutCard data = msg.ParseData<ProStcBroadUserOutCard> ();	
		int originalSeat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [originalSeat];
		if (player != null) {
			RoomPanelUIManager.instance.HideOperatePanel ();
			if (player.seatType == SeatType.Seat_1) {
				player.OnOutCardSuccess (data.Card, false, false);	
				CheckMenuHuBtn (data.Card);
				player.cardManager.HideAllCardDiamond ();
				EC.dispatch(EventList.ROOM_HIDE_HU_PAI_TI_SHI);
			}else {
				player.OnOutCard (data.Card, false, false);
			}
			player.OutCardAddToTable (data.Card);
			if (roomConfig.RemainCards == 0) {
				for (int i = 0; i < players.Length; i++) {
					players [i].cardManager.StandHandCardsOnGameOver ();
				}
			}
		}
	}
	
	/// <summary>
	/// MustWin 1 sends the hu request at once and returns without a timer. Otherwise the operate
	/// panel opens only when actions are offered, while the operate timer starts in both cases.
	/// </summary>
	public void OnMsgStcBroadWaitCard (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadWaitCard");
		ProStcBroadWaitCard data = msg.ParseData<ProStcBroadWaitCard> ();
		Debug.Log (JsonMapper.ToJson (data));
		if (data.MustWin == 1) {
			mySelf.RequestOperateHu ();
			return;
		}
		if (data.ActionList.Count > 0) {
			mySelf.ShowOperatePanel (data.ActionList);
		}
		TimerClock.instance.StartTimerClock (roomConfig.OpTime, TimerType.kTimerOperate, SeatType.None);		
	}
	
	/// <summary>
	/// seatOther is the client seat that gave up the card. After a local peng the diamonds are
	/// recomputed for the discard that follows.
	/// </summary>
	public void OnMsgStcBroadUserDoubleCard (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserDoubleCard");
		ProStcBroadUserDoubleCard data = msg.ParseData<ProStcBroadUserDoubleCard> ();
		int seat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [seat];
		int seatOther = Tools.ConvertServerSeatToClientSeat (data.OtherSeatId, roomConfig.SelfInServerSeatId);
		if (player != null) {		
			player.OnOperatePeng (data.Card, seatOther);
		}

		if (seat == (int)SeatType.Seat_1) {
			CheckDiamonds ();
		}
	}
	
	/// <summary>
	/// Passes the gang card, its Type and the converted giver seat to the player.
	/// </summary>
	public void OnMsgStcBroadUserThreeCard (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserThreeCard");
		ProStcBroadUserThreeCard data = msg.ParseData<ProStcBroadUserThreeCard> ();
		int seat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		
		int seatOther = Tools.ConvertServerSeatToClientSeat (data.OtherSeatId, roomConfig.SelfInServerSeatId);
		Player player = players [seat];
		if (player != null) {
			player.OnOperateGang (data.Card, data.Type, seatOther);	
		}
	}
	
	/// <summary>
	/// Removes the claimed card through its owner and clears the big marker; the owner is found
	/// from CardManager.lastOutCardSeat.
	/// </summary>
	public void DeleteOutCardAfterOperateCard (bool isShowEffect = false)
	{	
		Player player = players [(int)CardManager.lastOutCardSeat];
		if (player != null) {
			player.DeleteOutCardAfterOperateCard (isShowEffect);
			OutCardBigTip.instance.HideOutCardDiamonds ();
		}
	}
	
	/// <summary>
	/// A robbed gang is turned back into a peng for that seat.
	/// </summary>
	public void OnMsgStcBroadUserThreeCardBeGrab (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserThreeCardBeGrab");
		ProStcBroadUserThreeCardBeGrab data = msg.ParseData<ProStcBroadUserThreeCardBeGrab> ();
		int seat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [seat];
		if (player != null) {
			player.SwitchGangCardToPeng (data.Card);			
		}
	}
	
	/// <summary>
	/// Adds each seat's gang payment to its coins and shows it signed. For example, 5 shows "+5" as
	/// a win, and 0 or -5 show "0" or "-5" as not a win.
	/// </summary>
	public void OnMsgStcBroadUserThreeCardSettle (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserThreeCardSettle");
		ProStcBroadUserThreeCardSettle data = msg.ParseData<ProStcBroadUserThreeCardSettle> ();
		for (int i = 0; i < data.WinLossList.Count; i++) {
			int originalSeat = Tools.ConvertServerSeatToClientSeat (data.WinLossList [i].SeatId, roomConfig.SelfInServerSeatId);
			Player player = players [originalSeat];
			if (player != null) {
				string str = data.WinLossList [i].WinLoss > 0 ? "+" + data.WinLossList [i].WinLoss : data.WinLossList [i].WinLoss.ToString ();

				player.gameData.Coin += data.WinLossList [i].WinLoss;
				player.ShowGangJieSuanText (str, data.WinLossList [i].WinLoss > 0);
			}		
		}
	}
	
	/// <summary>
	/// Only seats with a positive SeatWinLossChip play the hu. The first winner gets false for
	/// hasDisplayFanDongTip and later winners get true, so that tip is passed as unshown only once.
	/// Every listed seat's coins change by the amount.
	/// </summary>
	public void OnMsgStcBroadUserWinCard (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserWinCard");
		ProStcBroadUserWinCard data = msg.ParseData<ProStcBroadUserWinCard> ();
		Debug.Log (JsonMapper.ToJson (data));
		bool hasDisplayFanDongTip = false;
		for (int i = 0; i < data.WinLossList.Count; i++) {
			int originalSeat = Tools.ConvertServerSeatToClientSeat (data.WinLossList [i].SeatId, roomConfig.SelfInServerSeatId);
			Player player = players [originalSeat];			
			if (player != null) {
				if (data.WinLossList [i].SeatWinLossChip > 0) {
					player.OnOperateHu (data.WinLossList [i], hasDisplayFanDongTip);
					hasDisplayFanDongTip = true;
				}
				player.gameData.Coin += data.WinLossList [i].SeatWinLossChip;
				player.userPanel.RefreshCoinNum();
			}
			if (originalSeat == (int)SeatType.Seat_1) {
				player.cardManager.HideAllCardDiamond ();
			}		
		}
	}
	
	/// <summary>
	/// Returns the first seat with that uid, or null when none matches.
	/// </summary>
	public Player GetPlayerByUid (int uid)
	{
		for (int i = 0; i < players.Length; i++) {
			if (players [i] != null && players [i].gameData.Uid == uid) {
				return players [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as InitRoomTypeText, so Gametype must be within 0..7.
	/// </summary>
	public static string GetTableName ()
	{
		return tableTypeName [roomConfig.Gametype];
	}

	public void OnMsgStcBroadWaitPay (int msgId, NetMessage msg)
	{

	}

	public void OnMsgStcBroadUserGiveUp (int msgId, NetMessage msg)
	{
	}

	public void OnMsgStcBroadUserPayEnd (int msgId, NetMessage msg)
	{
	}

	public void OnMsgStcEnterMustLostState (int msgId, NetMessage msg)
	{
	}

	public void OnMsgStcFinishMustLostState (int msgId, NetMessage msg)
	{
	}

	/// <summary>
	/// IsPlaying ends only when the last round finishes. The rest runs only for the end message
	/// addressed to our own server seat. A seat's snapshot entry is replaced only when it is
	/// missing or holds a different uid, so an entry changes only when the player in that seat
	/// changes.
	/// </summary>
	public void OnMsgStcGameEnd (int msgId, NetMessage msg)
	{
		if (roomConfig.CurrentRound == roomConfig.WheelMax) {
			roomConfig.IsPlaying = false;
		}
		protobean.ProStcGameEnd data = msg.ParseData<protobean.ProStcGameEnd> ();	
		if (data.SeatId != roomConfig.SelfInServerSeatId) {
			return;
		}

		Debug.Log ("OnMsgStcGameEnd");
		for (int i=0; i<players.Length; i++) {
			Player player = players[i];
			if(player != null && (!playersUidUserdataDict.ContainsKey(i) || playersUidUserdataDict[i].Uid != player.gameData.Uid)){
				playersUidUserdataDict[i] = new UserData();
				playersUidUserdataDict[i].Uid = player.gameData.Uid;
				playersUidUserdataDict[i].Name = player.gameData.Name;
				playersUidUserdataDict[i].HeadUrl = player.gameData.PicUrl;
				playersUidUserdataDict[i].Sex = player.gameData.Sex;			
				
			}
		}

		Debug.Log (JsonMapper.ToJson (data));
		OnGameOver (data);
		gameOverData = data;
		RoomGameController.instance.StartGameOver (data);			
		HidePlayerUserPanelOutcardEffect ();	
	}

	public void OnMsgStcMatchEnd (int msgId, NetMessage msg)
	{
	}

	/// <summary>
	/// Only a non-zero IsDestroy acts. The tip text is saved for the lobby and the socket is
	/// destroyed before RequestLogoutRoom, which goes straight to the local logout once the socket
	/// no longer reports CONNECTED.
	/// </summary>
	public void OnMsgStcBroadRoomIsDestroy (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadRoomIsDestroy");
		protobean.ProStcBroadRoomIsDestroy data = msg.ParseData<protobean.ProStcBroadRoomIsDestroy> ();
		Debug.Log (JsonMapper.ToJson (data));
		if (data.IsDestroy > 0) {

			roomConfig.IsPlaying = false;
			LobbyDataLogic.Instance.roomDestroyMsg = data.TipStr;
			SocketMgr.room.OnDestroy();
			RequestLogoutRoom();
		}
	}
	
	/// <summary>
	/// An empty history shows a short tip. ui 2 opens the total-result panel, and any other value
	/// opens the history panel.
	/// </summary>
	public void OnMsgStcRespHistoryInfo (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcRespHistoryInfo");
		protobean.ProcStcHistoryInfo data = msg.ParseData<protobean.ProcStcHistoryInfo> ();
		Debug.Log (JsonMapper.ToJson (data));
		if (data.historyInfo.Count > 0) {
			if (data.ui == 2) {
				RoomPanelUIManager.instance.ShowTotalJieSuanPanel (data);
			} else {
				RoomPanelUIManager.instance.ShowLiShiJieSuanPanel (data);
			} 
		} else {
			RoomPanelUIManager.instance.ShowMsgTip ("暂无数据", 1f);
		}
	}

	public void OnMsgStcRespHostingOperator (int msgId, NetMessage msg)
	{
		
	}
	
	/// <summary>
	/// Opens the per-game record panel, passing the table's multiplier cap along with the data.
	/// </summary>
	public void OnMsgStcReqWinLossRecord (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcReqWinLossRecord");
		protobean.ProStcReqWinLossRecord data = msg.ParseData<protobean.ProStcReqWinLossRecord> ();
		Debug.Log (JsonMapper.ToJson (data));
		RoomPanelUIManager.instance.ShowDuiJuLiuShuiPanel (data, roomConfig.MaxMulti);
	}
	
	public void OnMsgStcChatStr (int msgId, NetMessage msg)
	{
		
	}
	
	/// <summary>
	/// The id picks the kind of reaction. 50 and up plays a hand animation. 27 to 49 plays a phrase
	/// sound and text from index id - 27, for example 30 uses index 3. Lower ids set a face icon
	/// when the icon object exists.
	/// </summary>
	public void OnMsgStcChatExp (int msgId, NetMessage msg)
	{
		ProStcChatExp data  = msg.ParseData<ProStcChatExp> ();
		
		Player player = GetPlayerByUid (data.PlayerId);
		if (data.ChatExpId >= 50) {
			player.playerAnim.PlayShouAnim (data.ChatExpId);
		} else if (data.ChatExpId >= 27) {
			AudioManager.ins.PlayCommon (player.gameData.Sex + Common.wordsoundlist [data.ChatExpId - 27]) ;
			player.userPanel.heafFaceIcon.SetText (Common.wordlist [data.ChatExpId - 27]);
		} else {

			if (player.userPanel.heafFaceIcon != null) {
				player.userPanel.heafFaceIcon.SetIcon (data.ChatExpId);
			}
		}
		Loger.Log (data.ChatExpId);
	}
	
	public void OnMsgStcChatCommonStr (int msgId, NetMessage msg)
	{
		
	}
	
	public void OnMsgStcGift (int msgId, NetMessage msg)
	{
		
	}
	
	public void OnMsgStcSysNotify (int msgId, NetMessage msg)
	{
		
	}
	
	/// <summary>
	/// Any positive NetState marks the seat offline, and 0 or below marks it online.
	/// </summary>
	public void OnMsgStcNetBlocking (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcReqDestroyTable");
		protobean.ProStcNetBlocking data = msg.ParseData<protobean.ProStcNetBlocking> ();
		Debug.Log (JsonMapper.ToJson (data));
		int seatId = Tools.ConvertServerSeatToClientSeat (data.seatId, roomConfig.SelfInServerSeatId);
		Player player = players [seatId];
		if (player != null) {
			if (data.NetState > 0) {
				player.userPanel.OnOffline();
			}else{
				player.userPanel.OnOnline();
			}			
		}
	}
	
	/// <summary>
	/// A new dissolve request always opens the vote window with a fixed 120-second countdown.
	/// </summary>
	public void OnMsgStcReqDestroyTable (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcReqDestroyTable");
		protobean.ProStcReqDestroyTable data = msg.ParseData<protobean.ProStcReqDestroyTable> ();
		Debug.Log (JsonMapper.ToJson (data));
		RoomPanelUIManager.instance.ShowJieSanWindow (data.PlayerId, 120);
		
	}
	
	/// <summary>
	/// Matches the voter by uid and passes the slot index i as the seat to the window.
	/// </summary>
	public void OnMsgStcRespDestroyTable (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcRespDestroyTable");
		protobean.ProStcRespDestroyTable data = msg.ParseData<protobean.ProStcRespDestroyTable> ();	
		Debug.Log (JsonMapper.ToJson (data));
		for (int i = 0; i < players.Length; i++) {
			Player player = players [i];
			if (player != null && player.gameData.Uid == data.AgreePlayerId) {
				RoomPanelUIManager.instance.OnJieSanResponse (i, data.Agree > 0);
			}
		}
	}

	public void OnMsgStcBroadOutCardIndex (int msgId, NetMessage msg)
	{
		
	}

	public void OnMsgStcBroadTouchCardInsertIndex (int msgId, NetMessage msg)
	{
		
	}
	
	/// <summary>
	/// The coroutine runs on CoroutineManager because this class is not a MonoBehaviour and cannot
	/// start one itself.
	/// </summary>
	public void OnMsgStcBroadUserOtherWinLoss (int msgId, NetMessage msg)
	{
		ProStcBroadUserOtherWinLoss data = msg.ParseData<ProStcBroadUserOtherWinLoss> ();
		Debug.Log (JsonMapper.ToJson (data));
		
		if (data.WinLossList.Count > 0) {
			CoroutineManager.ins.StartCoroutine (ShowWinLostList (data));
		}
	}
	
	/// <summary>
	/// Waits one second, then looks up each seat at that moment, so a seat emptied during the wait
	/// is skipped.
	/// </summary>
	IEnumerator ShowWinLostList (ProStcBroadUserOtherWinLoss data)
	{
		yield return new WaitForSeconds (1f);
		
		for (int i = 0; i < data.WinLossList.Count; i++) {
			int orgSeat = Tools.ConvertServerSeatToClientSeat (data.WinLossList [i].SeatId, roomConfig.SelfInServerSeatId);
			Player player = players [orgSeat];
			if (player != null) {
				player.ShowEndInfoTip (data.WinLossList [i]);
			}
		}
	}


	/// <summary>
	/// Recounts unseen cards first, so each hu card in the first Bet_pai_vo gets its current
	/// remaining count in inx before the tip opens with pos 2.
	/// </summary>
	void HandleHuPai ()
	{
		ReCalcLeftCard ();
		List<Bet_pai_vo> list = mySelf.CheckShowHuPai();
		if (list != null)
		{
			if (list.Count > 0)
			{
				Bet_pai_vo bet_pai_vo = list[0];
				for (int i = 0; i < bet_pai_vo.ting_pai_vo_arr.Count; ++i)
				{
					bet_pai_vo.ting_pai_vo_arr[i].inx = GetLeftCard(bet_pai_vo.ting_pai_vo_arr[i].hu_pai);
				}
				var data = HuPaiTipVo.CreateVO();
				data.bvo = bet_pai_vo;
				data.pos = 2;
				UIManager.ins.ShowUI(UIConst.HU_PAI_URL, "HuPaiTipCtrl", data);
			}
			else
			{
				Debug.Log("长度为0");
			}
		}
		else
		{
			Debug.Log("l = null");
		}
	}
	

	/// <summary>
	/// Chooses how to leave. With no live connection, or in playback, the room is left locally.
	/// Before the first round the room master can pick between dissolving (true) and keeping the
	/// room (false), while others just leave. During play a dissolve vote is requested instead.
	/// Otherwise the room is left locally.
	/// </summary>
	public void RequestLogoutRoom ()
	{

		if (SocketMgr.room.State () != NetSocket.SOCKET_STATE.CONNECTED || PlaybackManager.Ins.isPlaybackMode) {
			OnMsgStcLogoutSuccess (0, null);
			return;
		}
		
		if (roomConfig.CurrentRound == 0) {
			if (mySelf.gameData.Uid == roomConfig.MasterId) {

				Action okAction = delegate() {
					Debug.Log("okAction");
					mySelf.RequestLogoutRoom (true);
				};
				Action cancelAction = delegate() {
					Debug.Log("cancelAction");
					mySelf.RequestLogoutRoom (false);
				};

				string str = "选择暂时离开会为你保留房间 <color=#D14000FF>" + 12 + "小时</color>！";

				RoomPanelUIManager.instance.ShowPopupWindowSmallPanel (str, okAction, "解散房间", cancelAction, "暂时离开", "提示");
			} else {
				mySelf.RequestLogoutRoom (false);
			}
		} else if (roomConfig.IsPlaying) {
			ProCtsReqDestroyTable data = new ProCtsReqDestroyTable ();
			SocketMgr.room.SendMsg (ROOM_MSG_ID.ETYPE_ROOM_REQ_DESTROY_TABLE, data);
		} else {
			OnMsgStcLogoutSuccess (0, null);
		}
	}

	#region 买马相关功能实现
	/// <summary>
	/// Starts the buy-horse button with its default 30 seconds.
	/// </summary>
	public void OnMsgStcBroadBuyHorseReady (int msgId, NetMessage msg)
	{
		ShowMaiMaBtn();
	}

	/// <summary>
	/// The MaiMaPanel is added to the button on first use and then restarted with remainTime
	/// seconds.
	/// </summary>
	public void ShowMaiMaBtn(int remainTime = 30){
		GameObject btn = RoomGameController.instance.canvas.transform.Find ("TopBar/Button_MaiMa").gameObject;
		btn.SetActive (true);
		MaiMaPanel btnScript = btn.GetComponent<MaiMaPanel> ();
		if (btnScript == null) {
			btnScript = btn.AddComponent<MaiMaPanel>();
		}
		btnScript.StartTimer (remainTime);
	}

	/// <summary>
	/// For the local seat the button hides and a tip shows the card index that was bought. The
	/// seat's label shows for any occupied seat.
	/// </summary>
	public void OnMsgStcBroadBuyHorseSuccess (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcReqWinLossRecord");
		protobean.ProStcBroadBuyHorseSuccess data = msg.ParseData<protobean.ProStcBroadBuyHorseSuccess> ();
		Debug.Log (JsonMapper.ToJson (data));

		int seat = Tools.ConvertServerSeatToClientSeat (data.SeatID, roomConfig.SelfInServerSeatId);
		if (seat == (int)SeatType.Seat_1) {
			RoomGameController.instance.canvas.transform.Find ("TopBar/Button_MaiMa").gameObject.SetActive(false);
			RoomPanelUIManager.instance.ShowMsgTip (string.Format ("买马成功，买中第{0}张牌", data.CardIndex), 2f);
		}

		Player player = players [seat];
		if (player != null) {
			player.ShowMaiMaLabel ();
		}
	}
	#endregion

	/// <summary>
	/// Turn highlights are cleared on every seated player.
	/// </summary>
	public void HidePlayerUserPanelOutcardEffect(){
		for(int i=0;i < players.Length ; i++){
			Player player = players[i];
			if(player != null){
				player.userPanel.HideIconEffect();
			}
		}
	}
	
	/// <summary>
	/// Highlights a single seat; an empty seat is ignored.
	/// </summary>
	public void ShowPlayerUserPanelOutcardEffect(SeatType seat){
		Player player = players[(int)seat];
		if(player != null){
			player.userPanel.ShowIconEffect();
		}

	}
	
	/// <summary>
	/// Hides the buy-horse button whatever state its timer is in.
	/// </summary>
	public void OnMsgStcBroadBuyHorseEnd (int msgId, NetMessage msg)
	{

		RoomGameController.instance.canvas.transform.Find ("TopBar/Button_MaiMa").gameObject.SetActive(false);

	}

	/// <summary>
	/// Returns early for the local seat, so no icon is shown and no download starts. For others, a
	/// url of two characters or fewer is not downloaded.
	/// </summary>
	public void OnMsgStcBroadUserVoice (int msgId, NetMessage msg)
	{
		Debug.Log ("OnMsgStcBroadUserVoice");
		protobean.ProStcBroadUserVoice data = msg.ParseData<protobean.ProStcBroadUserVoice> ();
		Debug.Log (JsonMapper.ToJson (data));
		int seat = Tools.ConvertServerSeatToClientSeat (data.SeatId, roomConfig.SelfInServerSeatId);
		Player player = players [seat];
		if (seat == (int)SeatType.Seat_1) {
			return;
		}
		if (player != null) {
			player.userPanel.ShowYuYingIcon(data.VoiceTime);
		}


		if(data.VoiceUrl.Length > 2){
			CoroutineManager.ins.StartCoroutine(DownloadVoiceFromServer(data.VoiceUrl));
		}

	}

	/// <summary>
	/// Runs once after the lobby scene loads. It activates the lobby root, adds a LobbyController,
	/// unsubscribes itself and closes the room connection.
	/// </summary>
	public void ShowCreateRoomPanel(Scene scence, LoadSceneMode mod){

		GameObject lobbyCanvas = GameObject.Find ("lobbyCanvas");
		GameObject lobbyScene = lobbyCanvas.transform.Find ("lobby").gameObject;
		lobbyScene.SetActive (true);
		LobbyController controller = lobbyScene.AddComponent<LobbyController>();
		SceneManager.sceneLoaded -= ShowCreateRoomPanel;
		SocketMgr.room.CloseConnect ();
	}
	
	/// <summary>
	/// Each step checks that its singleton still exists, because a disconnect can arrive while the
	/// room scene is being torn down.
	/// </summary>
	void OnServerDisconnect ()
	{
		Debug.Log ("OnServerDisConnect");
		if (RoomPanelUIManager.instance != null) {
			RoomPanelUIManager.instance.ShowMsgTip ("网络断开，正在重连中...", 1.0f);
		}
		
		if (RoomGameController.instance != null) {
			RoomGameController.instance.GoToLobby ();
		}
	}

	/// <summary>
	/// Passes the recorded file and its length to the upload coroutine.
	/// </summary>
	public void OnAndroidStopRecordVoiceCallback(string file, string time){
		CoroutineManager.ins.StartCoroutine(SendVoidToServer(file, time));
	}

	/// <summary>
	/// Posts a JSON body with uid, token, room, table type, data and voice time. Because WWW is
	/// given post bytes, it sends a POST. A reply tip appears only when the JSON has both "result"
	/// and "msg" keys, and a network error is only logged.
	/// </summary>
	IEnumerator SendVoidToServer(string file, string time){
		Dictionary<string, string> dataHash = new Dictionary<string, string>();
		dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
		dataHash.Add("token", RoleManager.ins.roleInfo.token);
		dataHash.Add("roomId", roomConfig.Rid.ToString());
		dataHash.Add("tableType", roomConfig.Gametype.ToString());
		dataHash.Add("data", file);
		dataHash.Add("voiceTime", time);
		string json = JsonMapper.ToJson(dataHash);
		byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
		WWW www = new WWW(Common.server_ip + PhpConst.SEND_VOICE_TO_SERVER, postBytes);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Loger.Log(www.text);
			JsonData jd = JsonMapper.ToObject(www.text);
			if (jd.Keys.Contains("result"))
			{
				if (jd.Keys.Contains("msg"))
				{
					RoomPanelUIManager.instance.ShowMsgTip(jd["msg"].ToString(), 1f);
				}
			}
		}
		else
		{
			Loger.Log(www.error);
		}
	}

	/// <summary>
	/// The downloaded body is passed as text to the platform voice player; a failed download is
	/// only logged.
	/// </summary>
	IEnumerator DownloadVoiceFromServer(string voiceUrl){
		WWW www = new WWW(voiceUrl);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			App2UnityController.instance.PlayVoiceString(www.text);
		}
		else
		{
			Loger.Log(www.error);
		}
	}

	/// <summary>
	/// Maps every room message id to its handler. StartGameServer calls it right after ClearHander
	/// and before connecting.
	/// </summary>
	public void AddGameSocketHandler ()
	{
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_ACTION_FAILED, OnMsgStcActionFailed);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_ROOM_LOGIN_SUCCESS, OnMsgStcLoginSuccess);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_ROOM_STC_LOGOUT, OnMsgStcLogoutSuccess);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_USER_CONFLICT, OnMsgStcLoginConflict);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_UPDATE_USER, OnMsgStcUpdateUserInfo);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_ROOM_STC_HEART, OnMsgStcHeart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_ROOM_BIND_TABLE_SUCCESS, OnMsgStcEnterTableSuccess);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_USER_ENTER, OnMsgStcUserEnter);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_USER_OUT, OnMsgStcUserOut);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_MATCH_ROUND_START, OnMsgStcMatchRoundStart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_READY_START, OnMsgStcGameReadyStart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_USER_READY, OnMsgStcUserReady);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_DEAL_CARD_START, OnMsgStcDealCardStart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_CHANGE_CARD_START, OnMsgStcChangeCardStart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_CARD_CHANGE_SUCCESS, OnMsgStcChangeCardSuccess);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_CHANGE_CARD_END, OnMsgStcChangeCardEnd);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_CHECK_CARD_START, OnMsgStcCheckCardStart);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_CHECK_CARD_SUCCESS, OnMsgStcCheckCardSuccess);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_CHECK_CARD_END, OnMsgStcCheckCardEnd);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_NOTIFY_USER_TOUCH_CARD, OnMsgStcNotifyUserTouchCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_START_OUT_CARD, OnMsgStcBroadUserStartOutCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_OUT_CARD, OnMsgStcBroadUserOutCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_WAIT_CARD, OnMsgStcBroadWaitCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_DOUBLE_CARD, OnMsgStcBroadUserDoubleCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_THREE_CARD, OnMsgStcBroadUserThreeCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_THREE_CARD_BE_GRAB, OnMsgStcBroadUserThreeCardBeGrab);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_THREE_CARD_SETTLE, OnMsgStcBroadUserThreeCardSettle);
		
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_WIN_CARD, OnMsgStcBroadUserWinCard);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_WAIT_PAY, OnMsgStcBroadWaitPay);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_GIVE_UP, OnMsgStcBroadUserGiveUp);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_PAY_END, OnMsgStcBroadUserPayEnd);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_ENTER_MUST_LOST_STATE, OnMsgStcEnterMustLostState);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_FINISH_MUST_LOST_STATE, OnMsgStcFinishMustLostState);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GAME_END, OnMsgStcGameEnd);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_MATCH_END, OnMsgStcMatchEnd);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_CHAT_STR, OnMsgStcChatStr);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_CHAT_EXP, OnMsgStcChatExp);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_CHAT_COMMON_STR, OnMsgStcChatCommonStr);		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_GIFT, OnMsgStcGift);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_SYS_NOTIFY, OnMsgStcSysNotify);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_NET_BLOCKING, OnMsgStcNetBlocking);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_REQ_DESTROY_TABLE, OnMsgStcReqDestroyTable);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_RESP_DESTROY_TABLE, OnMsgStcRespDestroyTable);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_OUTCARD_INDEX, OnMsgStcBroadOutCardIndex);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_TOUCH_CARD_INSERT_INDEX, OnMsgStcBroadTouchCardInsertIndex);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_OTHER_WIN_LOSS, OnMsgStcBroadUserOtherWinLoss);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_ROOM_IS_DESTROY, OnMsgStcBroadRoomIsDestroy);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_RESP_HISTORY_INFO, OnMsgStcRespHistoryInfo);		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_RESP_HOSTING_OPERATOR, OnMsgStcRespHostingOperator);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_REQ_WIN_LOSS_RECORD, OnMsgStcReqWinLossRecord);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_BUY_HORSE_READY, OnMsgStcBroadBuyHorseReady);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_BUY_HORSE_SUCCESS, OnMsgStcBroadBuyHorseSuccess);
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_BUY_HORSE_END, OnMsgStcBroadBuyHorseEnd);
		
		SocketMgr.room.AddHander (ROOM_MSG_ID.ETYPE_STC_BRO_USER_VOICE, OnMsgStcBroadUserVoice);
	}
	

	
	
	//还有多少剩余牌
	private Dictionary<int, int> leftCards;
	//后面出牌是什么性别
	private int currentOutcardSex = 2;
	
	/// <summary>
	/// Returns 0 both before the first recount and for a value that has no entry.
	/// </summary>
	public int GetLeftCard (int card)
	{
		if (leftCards == null || !leftCards.ContainsKey (card))
			return 0;
		
		return leftCards [card];
	}
	
	/// <summary>
	/// Three runs of nine values (17..25, 33..41, 49..57), each starting at 4 copies, give 27 × 4 =
	/// 108, the full wall used elsewhere.
	/// </summary>
	private void InitLeftCards ()
	{
		leftCards = new Dictionary<int, int> ();
		for (int i = 17; i <= 25; i++) {
			leftCards [i] = 4;
		}
		for (int i = 33; i <= 41; i++) {
			leftCards [i] = 4;
		}
		for (int i = 49; i <= 57; i++) {
			leftCards [i] = 4;
		}
	}
	
	/// <summary>
	/// Rebuilds the unseen count from scratch each time, so repeated calls do not pile up
	/// deductions. It subtracts every visible card: hand cards other than value 0, melds, table
	/// discards and hu cards. Every slot must hold a Player. For example, value 17 with one in a
	/// hand and a peng elsewhere ends at 4 - 1 - 3 = 0.
	/// </summary>
	public void ReCalcLeftCard ()
	{
		InitLeftCards ();
		StringBuilder sb = new StringBuilder ();
		for (int i = 0; i < players.Length; i++) {
			Player player = players [i];
			List<GameObject> vList = player.cardManager.handCardsObjectList;
			for (int j = 0; j < vList.Count; j++) {			
				if(vList[j].GetComponent<Card>().cardValue == 0){
					continue;
				}
				sb.Append (string.Format ("玩家" + player.gameData.Name + "有一个手牌：0x{0:X2}\n", vList [j].GetComponent<Card> ().cardValue));
				leftCards [vList [j].GetComponent<Card> ().cardValue] -= 1;
				if (leftCards [vList [j].GetComponent<Card> ().cardValue] < 0) {
					Debug.LogError (string.Format (i + "出问题了：0x{0:X2}已经扣到负数", vList [j].GetComponent<Card> ().cardValue));
				}
				
			}
			List<ExtraOperateData> ops = player.cardManager.extraCardsValueList;
			for (int j = 0; j < ops.Count; j++) {
				ExtraOperateData data = ops [j];
				if (data.cardOperateValue == (int)GameLogic.OPERATEVALUE.Peng) {
					sb.Append (string.Format ("玩家" + player.gameData.Name + "有一个碰：0x{0:X2}\n", data.cardValue));
				}
				else if(data.cardOperateValue == (int)GameLogic.OPERATEVALUE.Gang){
					sb.Append (string.Format ("玩家" + player.gameData.Name + "有一个杠：0x{0:X2}\n", data.cardValue));
				}
				// A peng removes three copies. A gang forces the count to 0 instead of
				// subtracting, so all four copies count as seen no matter how many were deducted
				// before.
				if(data.cardOperateValue == (int)GameLogic.OPERATEVALUE.Peng){
					
					leftCards [data.cardValue] -= 3;
					if (leftCards [data.cardValue] < 0) {
						Debug.LogError (string.Format (i + "出问题了：0x{0:X2}已经扣到负数", data.cardValue));
					}
					sb.Append (string.Format ("目前：0x{0:X2}还有：{1}张\n", data.cardValue, leftCards [data.cardValue]));
				}
				else if(data.cardOperateValue == (int)GameLogic.OPERATEVALUE.Gang){
					if (leftCards [data.cardValue] < 0) {
						Debug.LogError (string.Format (i + "出问题了：0x{0:X2}已经扣到负数", data.cardValue));
					}
					leftCards [data.cardValue] = 0;
				}
			}
			//台面上
			List<GameObject> outCardList = player.cardManager.outCardsObjectList;
			for (int j = 0; j < outCardList.Count; j++) {
				Card card = outCardList [j].GetComponent<Card> ();
				sb.Append (string.Format ("玩家" + player.gameData.Name + "台面有一张牌：0x{0:X2}\n", card.cardValue));
				
				if (card != null) {
					leftCards [card.cardValue] -= 1;
					if (leftCards [card.cardValue] < 0) {
						Debug.LogError (string.Format (i + "出问题了：0x{0:X2}已经扣到负数", card.cardValue));
					}
				}
			}
			
			List<GameObject> huCardList = player.cardManager.huCardsObjectList;
			for (int j = 0; j < huCardList.Count; j++) {
				Card card = huCardList [j].GetComponent<Card> ();
				sb.Append (string.Format ("玩家" + player.gameData.Name + "胡了一张牌：0x{0:X2}\n", card.cardValue));
				
				if (card != null) {
					leftCards [card.cardValue] -= 1;
					if (leftCards [card.cardValue] < 0) {
						Debug.LogError (string.Format (i + "出问题了：0x{0:X2}已经扣到负数", card.cardValue));
					}
				}
			}
		}
	}
	
	/********************************************分割线*********************************************/
	private List<Bet_pai_vo> betPaiList = null;
	/// <summary>
	/// Filled through the out parameters of the CheckHu calls in CheckCardsDiamond,
	/// CheckQueCardDiamond and CheckMenuHuBtn, and read by ShowHuPaiTip; it stays null until one of
	/// them runs.
	/// </summary>
	private List<int> outCardList = null;
	/// <summary>
	/// Filled by the same CheckHu calls; its dicHuNeedsCards maps a card to discard to the cards
	/// that would then win.
	/// </summary>
	private HuNeedCardsInfo huNeedCardsInfo = null;
	/// <summary>
	/// Can refresh the list first, then tells the hu button to show when the list has any entry and
	/// to hide otherwise.
	/// </summary>
	private List<Bet_pai_vo> CheckShowHuPaiBtn (bool refresh = false)
	{
		if (refresh) RefreshBetPaiList ();	
		if (betPaiList != null && betPaiList.Count > 0) {								
			EC.dispatch (EventList.SHOW_HU_PAI_BUTTON, true);
		} else {
			EC.dispatch (EventList.SHOW_HU_PAI_BUTTON, false);
		}
		return betPaiList;
	}
	
	/// <summary>
	/// Asks the local player for the discard options.
	/// </summary>
	private void RefreshBetPaiList ()
	{
		betPaiList = mySelf.CheckShowHuPai ();
	}
	
	/// <summary>
	/// After winning nothing is marked. Otherwise each option's type_id gets a diamond, except 0
	/// and -1.
	/// </summary>
	public void CheckShowDiamond ()
	{
		if (!mySelf.isWinCard) {
			RefreshBetPaiList ();	
			if (betPaiList != null && betPaiList.Count > 0) {
				for (int i = 0; i < betPaiList.Count; ++i) {
					Bet_pai_vo pos = betPaiList [i];
					if (pos.type_id != 0 && pos.type_id != -1) {
						mySelf.cardManager.ShowCardDiamond (pos.type_id);	
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// The event payload is the tapped card value. The first option with that type_id gets its
	/// remaining counts filled in and opens the tip with pos 1.
	/// </summary>
	private void HandleClickPaiShowHuPaiTip (object msg)
	{
		int cardValue = (int)msg;
		if (betPaiList != null) {
			for (int i = 0; i < betPaiList.Count; ++i) {
				if (betPaiList [i].type_id == cardValue) {
					for (int j = 0; j < betPaiList [i].ting_pai_vo_arr.Count; ++j) {
						betPaiList [i].ting_pai_vo_arr [j].inx = GetLeftCard (betPaiList [i].ting_pai_vo_arr [j].hu_pai);
					}
					var data = HuPaiTipVo.CreateVO ();
					data.bvo = betPaiList [i];
					data.pos = 1;
					UIManager.ins.ShowUI (UIConst.HU_PAI_URL, "HuPaiTipCtrl", data);
					break;
				}
			}
		}
	}


	
	//胡牌检测
	public void CheckCard ()
	{
		// For each hand card, removes it and tests every value from 17 to 63 as the winning card.
		// Values in the lack suit, above queTypeStartValue and below queTypeStartValue + 10, are
		// skipped; for example a start of 32 skips 33..41. When a value equals the previous one,
		// the tests are skipped and extraV is added again if canHu, the flag left by the previous
		// pass, is true. The result is only logged.
		List<int> mCards = mySelf.cardManager.GetCardsList ();
		mCards.Sort ();
		List<int> huAbleList = new List<int> (); //能打哪些牌能胡牌
		Dictionary<int,List<int>> messageDictionary = new Dictionary<int, List<int>> ();
		int lastI = 0;
		bool canHu = false;
		for (int i = 0; i < mCards.Count; i++) {
			List<int> temp = new List<int> ();
			temp = new List<int> (mCards);
			int extraV = temp [i];
			temp.RemoveAt (i);
			if (lastI == extraV) {
				if (canHu) {
					huAbleList.Add (extraV);	
				}
				continue;
			}
			for (int c = 17; c < 64; c++) {
				
				if (c > mySelf.cardManager.queTypeStartValue && c < mySelf.cardManager.queTypeStartValue + 10) {
					continue; //定缺跳过
				}
				
				canHu = CheckHu.IsCanHU (temp, c);
				
				if (canHu) {
					huAbleList.Add (extraV);	
					if (!messageDictionary.ContainsKey (extraV)) {
						messageDictionary.Add (extraV, new List<int> ());
					}
					messageDictionary [extraV].Add (c);
				}
			}
			lastI = extraV;
		}
		
		Debug.Log (huAbleList);
	}
	
	//胡牌检测
	public void CheckCardsDiamond ()
	{
		// Asks CheckHu for the discards that lead to a ready hand, respecting the lack suit, and
		// puts a diamond on each of them.
		List<int> curCards = mySelf.cardManager.GetCardsList ();
		curCards.Sort ();

		CheckHu.CheckHUInfo (curCards, mySelf.cardManager.queTypeStartValue, out outCardList, out huNeedCardsInfo);

		for (int i = 0; i < outCardList.Count; ++i) {
			mySelf.cardManager.ShowCardDiamond (outCardList [i]);
		}

	}

	public void CheckQueCardDiamond (int cardValue)
	{
		// Same as CheckCardsDiamond, but the check is made for discarding the given lack-suit
		// card.
		List<int> curCards = mySelf.cardManager.GetCardsList ();
		curCards.Sort ();

		CheckHu.CheckHuWhenRemoveAQue(curCards, cardValue, mySelf.cardManager.queTypeStartValue, out outCardList, out huNeedCardsInfo);

		for (int i = 0; i < outCardList.Count; ++i) {
			mySelf.cardManager.ShowCardDiamond (outCardList [i]);
		}

	}

	/// <summary>
	/// Indexed by roomConfig.Gametype; index 0 is empty.
	/// </summary>
	public static string[] tableTypeName = {
		"",
		"血战到底",
		"血流成河",
		"血流成河",
		"血战到底",
		"TableType5",
		"血战到底",
		"血战到底"
	};
	/// <summary>
	/// Always hides the panel first. It shows it again only when the card is one of the discards in
	/// outCardList and huNeedCardsInfo lists the cards that would then win. OnHuTipBtnClicked
	/// passes 100, the same value CheckMenuHuBtn passes to CheckHuWhenRemoveAQue.
	/// </summary>
	public void ShowHuPaiTip (object param)
	{
		
		if (huPaiTip != null) {
			huPaiTip.SetActive (false);
			
			
			HuPaiTipPanel panel = huPaiTip.GetComponent<HuPaiTipPanel> ();
			if (panel != null) {

				int cloneValue =(int)param;
				if (cloneValue > 0 && outCardList.Contains(cloneValue)) {
					List<int> curCards = mySelf.cardManager.GetCardsList ();

					// List.Remove takes out only the first copy, so a pair in hand leaves one copy
					// behind.
					curCards.Remove(cloneValue);

					if (huNeedCardsInfo.dicHuNeedsCards.ContainsKey(cloneValue)) {
						
						List<int> extraCards = mySelf.cardManager.GetExtraCardsList();
						
						List<HuPaiTipItemData> cardList = new List<HuPaiTipItemData>();
						
						// Each winning card is scored on its own hand copy: the hand minus the
						// discard, plus that card, together with the meld cards. Its remaining
						// count comes from CheckCardRemain.
						for (int i = 0; i< huNeedCardsInfo.dicHuNeedsCards[cloneValue].Count; ++i) {
							HuPaiTipItemData itemData = new HuPaiTipItemData();
							List<int> curCardList = new List<int>(curCards);
							curCardList.Add(huNeedCardsInfo.dicHuNeedsCards[cloneValue][i]);
							itemData.cardValue = huNeedCardsInfo.dicHuNeedsCards[cloneValue][i];
							itemData.fan = CheckHu.GetFanShu(curCardList, extraCards);
							itemData.num = CheckCardRemain(itemData.cardValue);
							
							cardList.Add(itemData);
						}

						if (cardList.Count > 0) {
							huPaiTip.SetActive(true);
							panel.RefreshItems(cardList);
						}else{
							huPaiTip.SetActive(false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts the copies visible to the local player: their own hand, every seat's meld cards,
	/// discards, and hu cards that are not dark. The result is 4 minus that count. For example, two
	/// in hand and one on a table give 1, and any result outside 0..4 returns 0.
	/// </summary>
	public int CheckCardRemain(int cardValue){

		List<int> curCards = mySelf.cardManager.GetCardsList ();
		
		//杠碰牌
		for (int i = 0; i < players.Length; i++) {
			Player player = players[i];
			if(player != null){
				for(int j=0;j < player.cardManager.extraCardsValueList.Count; j++){
					curCards.AddRange(player.cardManager.extraCardsValueList[j].cardsValueTable);
				}
				for(int j=0;j < player.cardManager.outCardsObjectList.Count; j++){
					Card card = player.cardManager.outCardsObjectList[j].GetComponent<Card>();
					if(card != null){
						curCards.Add(card.cardValue);
					}
				}
				for(int j=0;j < player.cardManager.huCardsObjectList.Count; j++){
					Card card = player.cardManager.huCardsObjectList[j].GetComponent<Card>();
					if(card != null && !card.isDark){
						curCards.Add(card.cardValue);
					}
				}
				
			}	
		}

		List<int> tempList = curCards.FindAll (delegate(int a){
			return a == cardValue;
		});
		int remainNum = 4 - tempList.Count;
		
		if (remainNum > 4 || remainNum < 0)
			return 0;
		
		return remainNum;
	}
	
	public void HideHuPaiTip ()
	{
		if (huPaiTip != null) {
			huPaiTip.SetActive (false);
		}
		
	}
	

	
	/// <summary>
	/// Skipped in playback. It recomputes outCardList and huNeedCardsInfo with the value 100 and
	/// shows the hu button only when some discard leads to a ready hand.
	/// </summary>
	public void CheckMenuHuBtn (int cardValue)
	{
		if (PlaybackManager.Ins.isPlaybackMode) {
			return;
		}
		List<int> curCards = mySelf.cardManager.GetCardsList ();
		curCards.Sort ();
		CheckHu.CheckHuWhenRemoveAQue (curCards, 100, mySelf.cardManager.queTypeStartValue, out outCardList, out huNeedCardsInfo);

		if (outCardList.Count > 0) {
			EC.dispatch (EventList.SHOW_HU_PAI_BUTTON, true);
		} else {
			EC.dispatch (EventList.SHOW_HU_PAI_BUTTON, false);
		}
	}
	
	/// <summary>
	/// Skipped in playback. With no lack-suit card in hand the general check runs, and with exactly
	/// one the lack-card check runs on it. With two or more, no diamonds are set.
	/// </summary>
	public void CheckDiamonds()
	{
		if (PlaybackManager.Ins.isPlaybackMode) {
			return;
		}
		if (!mySelf.cardManager.HasQueCard ()) {
			CheckCardsDiamond ();
		} else if (mySelf.cardManager.GetQueCardsValue ().Count == 1) {
			CheckQueCardDiamond (mySelf.cardManager.GetQueCardsValue () [0]);
		}
	}
	
	/// <summary>
	/// Acts only while a game is playing and the panel exists. Showing opens the tip for the value
	/// 100, and hiding just deactivates the panel.
	/// </summary>
	public void OnHuTipBtnClicked (object visible)
	{
		bool isVisible = (bool)visible;
		if (huPaiTip != null && roomConfig.IsPlaying) {
			if (isVisible) {
				ShowHuPaiTip (100);
			} else {
				huPaiTip.gameObject.SetActive (false);	
			}
		}
	}
}
