using protobean;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene controller for the room: resolves the table anchors, attaches the per-room components and
/// runs the timed sequences for dealing, the three-card swap and game over.
/// </summary>
public class RoomGameController : MonoBehaviour
{
    public RoomController roomController;
    

    /// <summary>
    /// Set in Awake, so other scripts can reach it from their Start; the last room created
    /// overwrites it.
    /// </summary>
    public static RoomGameController instance;

    public Transform[] handCardTransformSeats;

    public Transform[] outCardTransformSeats;

    public Transform[] extraCardTransformSeats;

    public Transform[] paiQiangCardTransformSeats;

    public Transform[] huCardTransformSeats;

    public Transform maJiangPos;

    public GameObject canvas;

    [HideInInspector]
    public GameObject zhuoZi;

    [HideInInspector]
    public GameObject playersShou;

    DateTime pauseTime;

    /// <summary>
    /// Every anchor below is found by scene path, so renaming a node in the scene leaves a null
    /// entry that only fails when it is used.
    /// </summary>
    private void Awake()
    {
        instance = this;
        handCardTransformSeats = new Transform[4];
        // Seat 1 hand anchor sits under "Orth", not under MaJiangPos like the other seats, and its
        // parent also holds OutCardTipPos used in Start.
        handCardTransformSeats[0] = GameObject.Find("Orth/HandCardPosSeat_1").transform;

        var MaJiangPos = GameObject.Find("MaJiangPos");
        maJiangPos = MaJiangPos.transform;
        handCardTransformSeats[1] = MaJiangPos.transform.Find("HandCardPosSeat_2");
        handCardTransformSeats[2] = MaJiangPos.transform.Find("HandCardPosSeat_3");
        handCardTransformSeats[3] = MaJiangPos.transform.Find("HandCardPosSeat_4");


        outCardTransformSeats = new Transform[4];
        outCardTransformSeats[0] = MaJiangPos.transform.Find("OutCardPos/OutCardPosSeat_1");
        outCardTransformSeats[1] = MaJiangPos.transform.Find("OutCardPos/OutCardPosSeat_2");
        outCardTransformSeats[2] = MaJiangPos.transform.Find("OutCardPos/OutCardPosSeat_3");
        outCardTransformSeats[3] = MaJiangPos.transform.Find("OutCardPos/OutCardPosSeat_4");

        extraCardTransformSeats = new Transform[4];
        extraCardTransformSeats[0] = MaJiangPos.transform.Find("ExtraCardPos/ExtraCardPosSeat_1");
        extraCardTransformSeats[1] = MaJiangPos.transform.Find("ExtraCardPos/ExtraCardPosSeat_2");
        extraCardTransformSeats[2] = MaJiangPos.transform.Find("ExtraCardPos/ExtraCardPosSeat_3");
        extraCardTransformSeats[3] = MaJiangPos.transform.Find("ExtraCardPos/ExtraCardPosSeat_4");

        zhuoZi = GameObject.Find("Zhuo");
        paiQiangCardTransformSeats = new Transform[4];
        paiQiangCardTransformSeats[0] = zhuoZi.transform.Find("Dummy001/PaiQiangPosSeat_1");
        paiQiangCardTransformSeats[1] = zhuoZi.transform.Find("Dummy002/PaiQiangPosSeat_2");
        paiQiangCardTransformSeats[2] = zhuoZi.transform.Find("Dummy003/PaiQiangPosSeat_3");
        paiQiangCardTransformSeats[3] = zhuoZi.transform.Find("Dummy004/PaiQiangPosSeat_4");

        huCardTransformSeats = new Transform[4];
        huCardTransformSeats[0] = MaJiangPos.transform.Find("HuCardPos/HuCardPosSeat_1");
        huCardTransformSeats[1] = MaJiangPos.transform.Find("HuCardPos/HuCardPosSeat_2");
        huCardTransformSeats[2] = MaJiangPos.transform.Find("HuCardPos/HuCardPosSeat_3");
        huCardTransformSeats[3] = MaJiangPos.transform.Find("HuCardPos/HuCardPosSeat_4");

        canvas = GameObject.Find("UI/Canvas");
    }


    /// <summary>
    /// Runs after every Awake, so the anchors and zhuoZi are already set when components are
    /// attached here.
    /// </summary>
    void Start()
    {
        UIManager.ins.ShowUI(UIConst.ROOM_MENT_RES_URL, "RoomMenuCtrl");

        playersShou= GameObject.Find("Shou");

        // In playback mode OutCards is not added, so no component of that type exists on this
        // object during a replay.
        if (PlaybackManager.Ins.isPlaybackMode == false)
        {
            gameObject.AddComponent<OutCards>();
        }

        canvas.AddComponent<RoomPanelUIManager>();
        zhuoZi.transform.Find("Timer").gameObject.AddComponent<TimerClock>();
        
        handCardTransformSeats[0].transform.parent.Find("OutCardTipPos").gameObject.AddComponent<OutCardBigTip>();

        // The controller must exist before the socket coroutine runs and before huPaiTip is
        // assigned on it below.
        roomController = new ScmjRoomController();  
        // The coroutine waits a frame before touching the socket, so the components added above
        // have run their own Start first.
        StartCoroutine(InitRoomGameSocket());

        EC.dispatch(EventList.SET_ROOM_NUM, RoomController.roomConfig.TableId);

        var obj = ABManager.ins.LoadPrefab(UIConst.HU_PAI_URL + UIConst.ASSETBUNDLE_SUFFIX, "hupaitip") as GameObject;
        roomController.huPaiTip = GameObject.Instantiate(obj, canvas.transform);
        roomController.huPaiTip.AddComponent<HuPaiTipPanel>();
        roomController.huPaiTip.SetActive(false);
    }

    /// <summary>
    /// Debug keys below fire test scenarios against live room state; they assume all four players
    /// already exist, so they are built into the editor only.
    /// </summary>
    int i = 0;
    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.L))
        {
            List<int> a = new List<int>();
            a.Add(20);
            a.Add(23);
            a.Add(23);
            roomController.players[0].cardManager.OnChangeCardsSuccess(a);
            roomController.players[1].cardManager.OnChangeCardsSuccess(a);
            roomController.players[2].cardManager.OnChangeCardsSuccess(a);
            roomController.players[3].cardManager.OnChangeCardsSuccess(a);
        }

        //胡
        if (Input.GetKeyDown(KeyCode.U))
        {
            List<int> cards = new List<int>();
            cards.Add(20);
            cards.Add(23);
            cards.Add(23);
            Debug.Log("CheckHu  "+CheckHu.IsCanHU(cards, 20));

            Debug.Log(Application.platform);
        }


        //十三不烺,听牌，胡
        if (Input.GetKeyDown(KeyCode.P))
        {
            RoomController.roomConfig.RemainCards = 108;

            int[] dingQueOptions =    {0x11, 0x12, 0x13, 0x14 };
            List<int> cards = new List<int>();

            //筒
            cards.Add(0x22);
            cards.Add(0x22);
            cards.Add(0x22);
            cards.Add(0x22);
            cards.Add(0x24);
            cards.Add(0x24);

            cards.Add(0x27);
            cards.Add(0x27);

            cards.Add(0x28);
            cards.Add(0x28);
            cards.Add(0x28);
            cards.Add(0x28);

            cards.Add(0x35);
            cards.Add(0x35);

            int fanShu = CheckHu.GetFanShu(cards);
            List< HuWay> huPais = new List<HuWay>();
            int huPaiFanShu = CheckHu.GetFanShu(cards, null);
            List<int> tingCards = null;
            HuNeedCardsInfo huInfo = null;

            CheckHu.CheckHuWhenRemoveAQue(cards, 0x37, 0x20, out tingCards, out huInfo);

            CheckHu.CheckHUInfo(cards, 0x20,out tingCards, out huInfo);


            int aaa = 0;
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            int card = UnityEngine.Random.Range(33, 41);
            roomController.CheckCardsDiamond();
            RoomController.roomConfig.IsPlaying = true;
        }
            

        if (Input.GetKeyDown(KeyCode.I))
        {
            roomController.players[0].OutCardAddToTable(0x22);
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            roomController.OnOutCardAddToTable(17, SeatType.Seat_1);
            roomController.OnOutCardAddToTable(18, SeatType.Seat_2);
            roomController.OnOutCardAddToTable(19, SeatType.Seat_3);
            roomController.OnOutCardAddToTable(21, SeatType.Seat_4);
        }
        

        if (Input.GetKeyDown(KeyCode.E))
        {
            ExtraOperateData data = new ExtraOperateData(17, OperateFlag.FlagAnGang);
            data.cardValue = 17;
            data.cardOperateValue = OperateFlag.FlagAnGang;
            data.operateSeat = SeatType.Seat_2;
            roomController.players[1].OnOperateGang(17,OperateFlag.FlagZhiGang, (int)data.operateSeat);
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            roomController.ResetGameTable();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            List<int> cards17 = new List<int>();
            cards17.Add(17);
            cards17.Add(17);
            cards17.Add(17);
            cards17.Add(18);
            cards17.Add(18);
            cards17.Add(18);
            cards17.Add(18);
            cards17.Add(19);
            cards17.Add(20);
            cards17.Add(21);

            roomController.players[1].cardManager.GameOverToLiangPai(cards17);
            roomController.players[2].cardManager.GameOverToLiangPai(cards17);
            roomController.players[3].cardManager.GameOverToLiangPai(cards17);

            ProStcGameEnd msg = new ProStcGameEnd();
            ProGameEndPlayerInfo player;

            player = new ProGameEndPlayerInfo();
            player.SeatId = 0;
            player.Card.Add(25);
            player.Card.Add(23);
            player.Card.Add(21);
            player.Card.Add(23);
            player.Card.Add(55);
            player.Card.Add(17);
            player.Card.Add(56);
            msg.PlayerInfoList.Add(player);

            player = new ProGameEndPlayerInfo();
            player.SeatId = 1;
            player.Card.Add(56);
            player.Card.Add(19);
            player.Card.Add(19);
            player.Card.Add(23);
            player.Card.Add(56);
            player.Card.Add(24);
            player.Card.Add(22);
            msg.PlayerInfoList.Add(player);

            player = new ProGameEndPlayerInfo();
            player.SeatId = 2;
            player.Card.Add(22);
            player.Card.Add(24);
            player.Card.Add(55);
            player.Card.Add(52);
            player.Card.Add(57);
            player.Card.Add(19);
            player.Card.Add(25);
            player.Card.Add(23);
            player.Card.Add(52);
            player.Card.Add(57);
            player.Card.Add(56);
            player.Card.Add(54);
            player.Card.Add(21);
            msg.PlayerInfoList.Add(player);

            player = new ProGameEndPlayerInfo();
            player.SeatId = 3;
            player.Card.Add(55);
            player.Card.Add(57);
            player.Card.Add(55);
            player.Card.Add(53);
            player.Card.Add(52);
            player.Card.Add(51);
            player.Card.Add(49);
            msg.PlayerInfoList.Add(player);


            RoomPanelUIManager.instance.ShowJieSuanPanel(msg);
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            roomController.players[1].ShowXuanQueType((int)DingQueType.kDingQueTong);
            List<int> cards = new List<int>();
            cards.Add(17);
            cards.Add(17);
            cards.Add(17);
            cards.Add(18);
            cards.Add(18);
            cards.Add(19);
            cards.Add(20);
            cards.Add(21);
            Debug.Log("-------" + LitJson.JsonMapper.ToJson(cards));
            TimerClock.instance.SetEastDirection(SeatType.Seat_2);
            RoomController.mySelf.ShowXuanQueType((int)DingQueType.kDingQueWan);
            RoomController.mySelf.ShowMaiMaLabel();
        }

        if (Input.GetKeyUp(KeyCode.H))
        {
            ProStcBroadUserThreeCardSettle msgInfo = new ProStcBroadUserThreeCardSettle();
            msgInfo.Type = 1;

            Action okAction = () => {
                Debug.Log("okAction");
            };
            Action cancelAction = () => {
                Debug.Log("cancelAction.....");
            };

            ProOtherWinLoss msg = new ProOtherWinLoss();
            msg.WinLossTypeList.Add(6);
            msg.WinLossChipList.Add(-100);
            msg.WinLossTypeList.Add(7);
            msg.WinLossChipList.Add(-100);
            msg.WinLossTypeList.Add(8);
            msg.WinLossChipList.Add(-100);

            RoomPanelUIManager.instance.ShowMsgTip("网络断开，12132132132131正在重连中...",0.8f);
            RoomPanelUIManager.instance.ShowMsgTip("",1);
         }
        

#endif
    }

    /// <summary>
    /// Live games start the server connection when a port is known; otherwise, only in playback
    /// mode, room handlers are cleared and re-registered before PlaybackBehaviour drives the
    /// messages. With neither, nothing connects.
    /// </summary>
    IEnumerator InitRoomGameSocket()
    {
        yield return new WaitForEndOfFrame();
        if (RoleManager.ins.gamePort != null)
        {
            roomController.StartGameServer();
        }
        else if (PlaybackManager.Ins.isPlaybackMode)
        {
            SocketMgr.room.ClearHander();
            roomController.AddGameSocketHandler();
            gameObject.AddComponent<PlaybackBehaviour>();
        }
        
    }

    /// <summary>
    /// cards must hold at least 13 values for the local seat, or the indexing in DealCardsStep
    /// throws partway through the animation.
    /// </summary>
    public void StartDealCards(List<int> cards, SeatType seat)
    {
        StartCoroutine(DealCardsStep(cards, seat));
    }


    /// <summary>
    /// Deal runs in fixed order: wall reset, table animation, banker dice throw, dice roll, then
    /// three rounds of four cards and a final single card, 13 in all per seat.
    /// </summary>
    IEnumerator DealCardsStep(List<int> cards, SeatType seat)
    {
        RoomController.paiQiangController.ResetToBegin();
        RoomController.paiQiangController.InitPlayerPaiQiang();
        Animator anim = zhuoZi.GetComponent<Animator>();
        anim.SetTrigger("start");
        yield return new WaitForSeconds(0.1f);
        // BankSeat is used straight as an index into players, so it must be 0 to 3.
        roomController.players[RoomController.roomConfig.BankSeat].PlayShouAnSaiZiAnim();

        yield return new WaitForSeconds(0.5f);
        roomController.PlayerSaiZiAnim();

        yield return new WaitForSeconds(2.0f);
        AudioManager.ins.PlayCommon("fapai");
        // Only the seat passed in gets real values; the other three seats are dealt zeros as
        // face-down placeholders, so each deal step shows four cards per seat.
        int[] dealCards4 = new int[4]{ cards[0], cards[1], cards[2], cards[3] };
        int[] dealCards4_0 = new int[4] { 0, 0, 0, 0 };
        roomController.OnDealCardStep(dealCards4, seat);
        // Seats 2 to 4 are always the face-down ones, so the seat passed in is expected to be
        // Seat_1.
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_2);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_3);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_4);
        yield return new WaitForSeconds(0.3f);

        dealCards4 = new int[4] { cards[4], cards[5], cards[6], cards[7] };
        roomController.OnDealCardStep(dealCards4, seat);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_2);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_3);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_4);
        yield return new WaitForSeconds(0.3f);

        dealCards4 = new int[4] { cards[8], cards[9], cards[10], cards[11] };
        roomController.OnDealCardStep(dealCards4, seat);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_2);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_3);
        roomController.OnDealCardStep(dealCards4_0, SeatType.Seat_4);
        yield return new WaitForSeconds(0.3f);

        int[] dealCards = new int[1] { cards[12] };
        int[] dealCards0 = new int[1] { 0 };
        roomController.OnDealCardStep(dealCards, seat);
        roomController.OnDealCardStep(dealCards0, SeatType.Seat_2);
        roomController.OnDealCardStep(dealCards0, SeatType.Seat_3);
        roomController.OnDealCardStep(dealCards0, SeatType.Seat_4);
    }


    public void StartGameOver(ProStcGameEnd data)
    {
        StartCoroutine(GameOver(data));
    }


    /// <summary>
    /// Waits 0.5 s, then in live play 1.0 s to slide hand cards and 0.7 s to flip them; replays
    /// skip both moves, then the effect plays and the settlement panel opens 3 s later.
    /// </summary>
    IEnumerator GameOver(ProStcGameEnd data)
    {
        yield return new WaitForSeconds(0.5f);

        if (PlaybackManager.Ins.isPlaybackMode == false)
        {
            yield return new WaitForSeconds(1.0f);
            roomController.TranslateHandCardsOnGameOver();
            yield return new WaitForSeconds(0.7f);
            roomController.RotateHandCardsOnGameOver();
        }

        GameObject prefab1 = Resources.Load<GameObject>("Effects/Prefabs/ui_effect_jiesu");
        var go = GameObject.Instantiate<GameObject>(prefab1, canvas.transform);
        // The effect is destroyed after 2 s, ahead of the 3 s wait, so it is gone before the panel
        // appears.
        GameObject.Destroy(go, 2);

        yield return new WaitForSeconds(3.0f);
        RoomPanelUIManager.instance.ShowJieSuanPanel(data);
        AudioManager.ins.PlayCommon("109_xipai");
    }

    public void OnGameOverLiangCards()
    {
    }

    

    /// <summary>
    /// 换牌结束
    /// </summary>
    /// <param name="newCards"></param>
    public void Huan3ZhangEnd(List<int> newCards,List<int> oldCards, int turn)
    {
        StartCoroutine(Huan3ZhangEndCo(newCards,oldCards,turn));
    }

    /// <summary>
    /// After 0.4 s the swapped cards show on the table, the swap anchor turns 90 degrees over 0.5
    /// s, and only once the turn ends are hands updated.
    /// </summary>
    IEnumerator Huan3ZhangEndCo(List<int> newCards, List<int> oldCards, int turn)
    {
        yield return new WaitForSeconds(0.4f);
        Huan3ZhangController.ShowHuan3ZhangCardsOnTable(SeatType.Seat_1);
        Huan3ZhangController.ShowHuan3ZhangCardsOnTable(SeatType.Seat_2);
        Huan3ZhangController.ShowHuan3ZhangCardsOnTable(SeatType.Seat_3);
        Huan3ZhangController.ShowHuan3ZhangCardsOnTable(SeatType.Seat_4);

        // A positive turn rotates by -90 degrees; zero or negative rotates by +90.
        int dir = 1;
        if (turn > 0)
        {
            dir = -1;
        }

        iTween.RotateTo(maJiangPos.Find("Huan3ZhangPos").gameObject, iTween.Hash(
                "y", dir * 90f,
                "easetype", iTween.EaseType.easeOutSine,
                "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        Huan3ZhangController.HideHuan3ZhangCardsOnTable();
        RoomController.mySelf.OnChangeCardsEndSeat1(newCards,oldCards);
        // Index 0 is the local player, handled by the call above with the real cards; the rest
        // only run the generic end step.
        for (int i = 1; i < roomController.players.Length; i++)
        {
            roomController.players[i].OnChangeCardsEndSeat234();
        }
    }
    /// <summary>
    /// back to lobby
    /// </summary>
    public void GoToLobby()
    {
        StartCoroutine(GoToLobbyCo());
    }
    /// <summary>
    /// The 1 s delay lets feedback finish before logout handling leaves the room.
    /// </summary>
    IEnumerator GoToLobbyCo()
    {
        yield return new WaitForSeconds(1.0f);
        roomController.OnMsgStcLogoutSuccess(0, null);
    }

    void OnDestroy()
    {
        SocketMgr.room.CloseConnect();
        // Leaving the room by any way (the login scene after a kick too) leaves no old player for the next room.
        RoomController.mySelf = null;
    }

    /// <summary>
    /// If the app stays paused more than 110 seconds, the room socket is closed on resume.
    /// pauseTime is only set on pause, so a resume with no prior pause closes nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause--------" + pauseStatus);
        if (pauseStatus == false)
        {
            if (pauseTime != default(DateTime) && (DateTime.Now - pauseTime).TotalSeconds > 110)
            {
                SocketMgr.room.CloseConnect();
            }
        }
        else
        {
            pauseTime = DateTime.Now;
        }
    }

    void OnApplicationQuit()
    {
        SocketMgr.room.CloseConnect();
    }
}
