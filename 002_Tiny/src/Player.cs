/*
 * Keeps the client-side state and visuals for one seat at a mahjong table, including tiles,
 * claims, win display and ready state. It holds the seat's server snapshot (gameData), a
 * CardManager that owns the tile objects, a UserPanel for the seat's UI and an animated hand model
 * driven by PlayerAnim. Server notifications arrive through the On* methods, which hand tile work
 * to cardManager and then play sounds, effects and animations. The Request* methods build protobuf
 * messages and send them over SocketMgr.room. Seat_1 is treated as the local seat: only it shows
 * the operate panel, the ready view and automatic win and discard requests. OnEnterRoom must run
 * before anything that touches userPanel, shouObject or playerAnim.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using protobean;
using UnityEngine.UI;

//玩家信息类 存放手牌 桌牌，特殊技能牌， 起手补花牌， 
public class Player
{
    /// <summary>
    /// Cast to int, it indexes effectPos, uiOperatePos and handCardTransformSeats, so its values
    /// must stay within the four entries of those tables.
    /// </summary>
    public SeatType seatType;
    /// <summary>
    /// Created once in the constructor with this seat and this player, and never replaced; it holds
    /// the hand, discard and meld lists read below.
    /// </summary>
    public CardManager cardManager;
    /// <summary>
    /// Server snapshot of the seat (uid, sex, coins, hand, discards, melds, pending actions);
    /// OnUserExit sets it to null and ShowXuanQueType recreates it if null.
    /// </summary>
    public protobean.ProTablePlayerInfo gameData;
    public UserPanel userPanel;

    /// <summary>
    /// Read only by RequestLoginRoom, for the uid and token it sends.
    /// </summary>
    public S2CLogin userData;
    private RoomController roomController;

    public bool isOnSeat = false;
    /// <summary>
    /// Set by a win, or by a reconnect snapshot with a win or MustWin. While true, draws and
    /// discards skip ResetCardsColor and a drawn tile may be discarded automatically.
    /// ResetGameTable clears it.
    /// </summary>
    public bool isWinCard = false;
    /// <summary>
    /// Resources path of the hand model; OnEnterRoom overwrites it from gameData.Sex before
    /// loading.
    /// </summary>
    public string modelName = "Model/shou/nvshou01";

    /// <summary>
    /// World positions, one per seat index, where PlayGangEffects places the wind effect.
    /// </summary>
    public static Vector3[] effectPos = new Vector3[] { new Vector3(0, 1f, 6), new Vector3(-6, 1f, 0), new Vector3(0, 1f, -6), new Vector3(6, 1f, 0) };
    /// <summary>
    /// Anchored positions under the canvas child "OperateEffect", one per seat index, for the peng,
    /// gang and hu UI effects.
    /// </summary>
    public static Vector2[] uiOperatePos = new Vector2[] { new Vector2(0, -120), new Vector2(220, 60), new Vector2(0, 200), new Vector2(-220, 60) };

    /// <summary>
    /// Looked up lazily from the canvas by ShowReadyView or HideReadyView and then cached.
    /// </summary>
    private GameObject readyPanel;

    public GameObject shouObject;
    public PlayerAnim playerAnim;
    /// <summary>
    /// Builds only the card manager and an empty snapshot; the user panel and the hand model wait
    /// for OnEnterRoom.
    /// </summary>
    public Player(SeatType seat, RoomController _rc)
    {
        seatType = seat;
        roomController = _rc;
        cardManager = new CardManager(seat, this);
        gameData = new ProTablePlayerInfo();
        if (seatType == SeatType.Seat_1)
        {
        }
    }

    /// <summary>
    /// The UserPanel is made once per entry and reused on later calls. It is bound to the gameData
    /// instance current at its creation, so a snapshot object assigned later is not seen by an
    /// existing panel.
    /// </summary>
    public void OnEnterRoom(int state)
    {
        if (userPanel == null)
        {
            userPanel = new UserPanel(seatType, gameData);
        }
        userPanel.OnEnterRoom();
        isOnSeat = true;

        // Any seat whose state matches sends a ready request at once, without waiting for a click.
        if (state == (int)PlayerState.kPlayerStateWaitReady)
        {
            RequestReady();
        }

        // Sex values below 2 use the male hand model; all others the female model.
        if (gameData.Sex< 2)
        {
            modelName = "Model/shou/nanshou01";
        }
        else
        {
            modelName = "Model/shou/nvshou01";
        }

        // A seat entered again (a second snapshot, a replay restarted) keeps one hand model.
        if (shouObject != null) GameObject.Destroy(shouObject);
            // Resources.Load returns an untyped Object, so the clone is cast back to GameObject
            // under the shared playersShou parent.
            shouObject = GameObject.Instantiate(Resources.Load(modelName, typeof(GameObject)), RoomGameController.instance.playersShou.transform)as GameObject;
        shouObject.name = string.Format("Shou" + seatType);
        shouObject.transform.localPosition = Vector3.zero;
        // Each seat index turns the hand by a further -90 degrees around Y; an enum value of 2
        // gives 90 - 180 = -90 degrees.
        shouObject.transform.localRotation = Quaternion.Euler(0, (90 - (int)seatType * 90), 0);

        // The component is added to the fresh clone each time, because any earlier model and its
        // PlayerAnim were destroyed above.
        playerAnim = shouObject.AddComponent<PlayerAnim>();
        playerAnim.SetPlayer(this);
    }


    /// <summary>
    /// After this, userPanel and gameData are null. Calls that read them (OnGameStart, OnGameOver,
    /// the audio calls that pass gameData.Sex) need them assigned again first.
    /// </summary>
    public void OnUserExit()
    {
        userPanel.OnUserExit();
        userPanel = null;
        gameData = null;
        GameObject.Destroy(shouObject);
        playerAnim = null;
        isOnSeat = false;

    }

    /// <summary>
    /// For the local seat, a ready also closes the settlement panel and the ready button; every
    /// seat shows its ready label.
    /// </summary>
    public void OnUserReady()
    {
        if (seatType == SeatType.Seat_1)
        {
            RoomPanelUIManager.instance.HideJieSuanPanel();
            HideReadyView();
        }
        userPanel.ShowReadyLabel();
    }
    /// <summary>
    /// Other seats have no ready view, so the call does nothing for them.
    /// </summary>
    public void ShowReadyView()
    {
        if (seatType == SeatType.Seat_1)
        {
            if (readyPanel == null)
            {
                readyPanel = RoomGameController.instance.canvas.transform.Find("ReadyPanel").gameObject;
            }
            readyPanel.SetActive(true);
        }
    }
    public void HideReadyView()
    {
        if (seatType == SeatType.Seat_1)
        {
            if (readyPanel == null)
            {
                readyPanel = RoomGameController.instance.canvas.transform.Find("ReadyPanel").gameObject;
            }
            readyPanel.SetActive(false);
        }
    }

    public void OnGameReadyStart()
    {

    }

    public void OnDealCard(int[] handCards, int[] buhuaCards)
    {
        cardManager.OnDealCard(handCards, buhuaCards);
    }

    public void OnDealCardStep(int startIndex, int endIndex)
    {
        cardManager.OnDealCardStep(startIndex, endIndex);
    }
    public void OnDealCardStep(int[] cards)
    {
        cardManager.OnDealCardStep(cards, true);
    }

    public void OnDealCardOver(bool isNormal)
    {

    }

    public void OnGameStart()
    {
        userPanel.HideReadyLabel();
    }

    /// <summary>
    /// A draw: the tile is added first, so ResetCardsColor and the claim check both see the hand
    /// that includes it.
    /// </summary>
    public void OnAddCard(ProStcNotifyUserTouchCard data)
    {
        cardManager.OnAddCard(data.Card);
        if (seatType== SeatType.Seat_1 && !isWinCard)
        {
            cardManager.ResetCardsColor();
        }
        DealOperateAfterAddCard(data);
    }

    /// <summary>
    /// Checks run in priority order: a forced win is requested with no panel shown; otherwise
    /// offered actions open the panel; otherwise, after a win, the drawn tile may be discarded.
    /// </summary>
    public void DealOperateAfterAddCard(ProStcNotifyUserTouchCard data)
    {
        if (seatType != SeatType.Seat_1)
        {
            return;
        }

        if (data.MustWin > 0)
        {
            RequestOperateHu();
        }
        else if (data.ActionList.Count > 0)
        {
            ShowOperatePanel(data.ActionList);
        }
        else if (isWinCard)
        {
            // lastGrabCardObject is static, shared by all seats' card managers. The automatic
            // discard fires only if it still shows the tile value just drawn, and never in
            // playback mode.
            if (CardManager.lastGrabCardObject.GetComponent<Card>().cardValue == data.Card)
            {
                if (!PlaybackManager.Ins.isPlaybackMode)
                    cardManager.RequestOutCard(CardManager.lastGrabCardObject.GetComponent<Card>(), true, true);
            }
        }

    }

    public void OnOutCard(int iCard, bool isTing, bool isAi)
    {
        cardManager.OnOutCard(iCard);

    }

    /// <summary>
    /// Discard confirmed by the server; the ting and AI flags reach the card manager, and the local
    /// hand is recoloured unless this seat has already won.
    /// </summary>
    public void OnOutCardSuccess(int cardValue, bool isTing, bool isAi)
    {
        cardManager.OnOutCardSuccess(cardValue, isTing, isAi);

        if (seatType == SeatType.Seat_1 && !isWinCard)
        {
            cardManager.ResetCardsColor();
        }

    }

    /// <summary>
    /// The new table tile is created inactive and its transform is handed to playerAnim. The
    /// discard sound is chosen from the tile value and the seat's sex.
    /// </summary>
    public void OutCardAddToTable(int cardValue)
    {
        GameObject obj = cardManager.OutCardAddToTable(cardValue);
        obj.SetActive(false);
        playerAnim.OutCardAddToTableAnim(obj.transform, cardValue);
        AudioManager.ins.PlayRoom(cardValue, gameData.Sex, 0);

    }

    /// <summary>
    /// Returns the tile object that the caller animates, or null when the card manager gives none.
    /// </summary>
    public GameObject OnOperateCard(ExtraOperateData opData)
    {
        return cardManager.OnOperateCard(opData);

    }
    /// <summary>
    /// otherSeat is the seat whose discard was claimed; it becomes the meld's operateSeat. The UI
    /// effect removes itself after 2 seconds.
    /// </summary>
    public void OnOperatePeng(int cardValue, int otherSeat)
    {
        ExtraOperateData opData = new ExtraOperateData(cardValue, (int)GameLogic.OPERATEVALUE.Peng, false);
        opData.operateSeat = (SeatType)otherSeat;
        GameObject showGrabCard = OnOperateCard(opData);
        if (seatType == SeatType.Seat_1)
        {
            RoomPanelUIManager.instance.HideOperatePanel();
        }
        AudioManager.ins.PlayRoom("peng", gameData.Sex, 0);

        GameObject effPeng = GameObject.Instantiate(Resources.Load("Effects/Prefabs/ui_effect_peng", typeof(GameObject)), RoomGameController.instance.canvas.transform.Find("OperateEffect")) as GameObject;
        effPeng.GetComponent<RectTransform>().anchoredPosition = uiOperatePos[((int)seatType)];

        GameObject.Destroy(effPeng, 2);

        if (showGrabCard != null)
        {
            // iTween.MoveFrom slides the claimed tile in from local x=4, z=-1 to where it was
            // placed, over 0.1 s after a 0.1 s delay.
            iTween.MoveFrom(showGrabCard, iTween.Hash("x", 4, "z", -1f, "islocal", true, "time", 0.1f, "delay", 0.1f));
            playerAnim.PengGangCardAddToTable(showGrabCard.transform);
        }

        // Cleared so a later automatic discard in DealOperateAfterAddCard cannot match a tile that
        // has now gone into a meld.
        CardManager.lastGrabCardObject = null;

    }
    /// <summary>
    /// gangType picks the path. 3 marks the meld as a grabbed tile and later plays the rain effect.
    /// 2 records otherSeat as the meld's source. 1 turns an existing peng into a gang; every other
    /// value uses OnOperateCardGang. For example, gangType 2 with otherSeat 3 sets operateSeat to
    /// (SeatType)3 and goes through OnOperateCardGang.
    /// </summary>
    public GameObject OnOperateGang(int cardValue, int gangType, int otherSeat)
    {
        GameObject showGrabCard = null;

        bool isGrapCard = false;
        if (gangType == 3)
        {
            isGrapCard = true;
        }
        ExtraOperateData opData = new ExtraOperateData(cardValue, (int)GameLogic.OPERATEVALUE.Gang, isGrapCard);
        opData.gangType = gangType;
        if (gangType == 2)
            opData.operateSeat = (SeatType)otherSeat;
        if (gangType == 1)
        {
            showGrabCard = cardManager.OnOperateCardPengToGang(opData);
        }
        else
        {
            showGrabCard = cardManager.OnOperateCardGang(opData);
        }

        if (seatType == SeatType.Seat_1)
        {
            RoomPanelUIManager.instance.HideOperatePanel();
        }

        AudioManager.ins.PlayRoom("gang", gameData.Sex, 0);

        PlayGangEffects(gangType);

        if (showGrabCard != null)
        {
            iTween.MoveFrom(showGrabCard, iTween.Hash("x", 4, "z", -1f, "islocal", true, "time", 0.1f, "delay", 0.1f));
            playerAnim.PengGangCardAddToTable(showGrabCard.transform);
        }

        return showGrabCard;
    }

    public void SwitchGangCardToPeng(int cardValue)
    {
        cardManager.SwitchGangCardToPeng(cardValue);
    }

    /// <summary>
    /// Removes the most recent discard after another seat has claimed it. The object lingers for 1
    /// s with a spark effect, or for 0.5 s without. Both lists are updated at once, so list reads
    /// made during that delay no longer include it.
    /// </summary>
    public void DeleteOutCardAfterOperateCard(bool isPlayEffect)
    {
        if (isPlayEffect)
        {
            GameObject objCardDian = GameObject.Instantiate(Resources.Load("Effects/Prefabs/eff_dian_001", typeof(GameObject))) as GameObject;
            objCardDian.transform.position = CardManager.lastOutCardObject.transform.position;
            GameObject.Destroy(CardManager.lastOutCardObject, 1f);
            GameObject.Destroy(objCardDian, 1f);
        }
        else
        {
            GameObject.Destroy(CardManager.lastOutCardObject, 0.5f);
        }

        cardManager.outCardsObjectList.Remove(CardManager.lastOutCardObject);
        cardManager.outCardsValueList.Remove(CardManager.lastOutCardValue);
        // Cleared so a later call does not refer to the object scheduled for destruction.
        CardManager.lastOutCardObject = null;

    }

    /// <summary>
    /// A win counts as self-drawn only when GiveWinCardUid is positive and equals this seat's uid.
    /// Then the drawn tile is removed and the zimo or kaihua effect plays. Otherwise the winning
    /// discard is removed and the hu or hujiaozhuanyi effect plays, with IsAfterThree choosing the
    /// second effect in each branch.
    /// </summary>
    public void OnOperateHu(ProWinLoss data, bool isYiPaoDuoXiang)
    {
        isWinCard = true;

        GameObject showGrabCard;
        if (data.GiveWinCardUid > 0 && data.GiveWinCardUid == gameData.Uid)
        {
            cardManager.DeleteGrabCard(data.WinCard);
            string path = "Effects/Prefabs/ui_effect_zimo";
            if (data.IsAfterThree)
            {
                path = "Effects/Prefabs/ui_effect_kaihua";
            }
            GameObject effHu = GameObject.Instantiate(Resources.Load(path, typeof(GameObject)), RoomGameController.instance.canvas.transform.Find("OperateEffect")) as GameObject;
            effHu.GetComponent<RectTransform>().anchoredPosition = uiOperatePos[(int)seatType];
            GameObject.Destroy(effHu, 2);
            AudioManager.ins.PlayRoom("zimo", gameData.Sex, 0);
        }
        else
        {
            cardManager.DeleteOutCardHu(data.WinCard);
            string path = "Effects/Prefabs/ui_effect_hu";
            if (data.IsAfterThree)
            {
                path = "Effects/Prefabs/ui_effect_hujiaozhuanyi";
            }
            GameObject effHu = GameObject.Instantiate(Resources.Load(path, typeof(GameObject)), RoomGameController.instance.canvas.transform.Find("OperateEffect")) as GameObject;
            effHu.GetComponent<RectTransform>().anchoredPosition = uiOperatePos[(int)seatType];
            GameObject.Destroy(effHu, 2);
            AudioManager.ins.PlayRoom("hu", gameData.Sex, 0);
        }
        if (seatType == SeatType.Seat_1)
        {
            RoomPanelUIManager.instance.HideOperatePanel();
        }
        // The hand is covered before the win tile is created, and playerAnim then moves that tile
        // onto the table.
        cardManager.CoverHandCardsAfterWinCard();
        showGrabCard = cardManager.CreateHuCardOnTable(data.WinCard, isYiPaoDuoXiang);
        playerAnim.HuCardAddToTable(showGrabCard.transform, data.WinCard, data.IsAfterThree);


    }

    public void OnOperateBeHu(ProWinLoss data)
    {

    }

    /// <summary>
    /// Reveals the hand from the end-of-game tiles and replaces the coin count with TotalChip
    /// before the panel redraws it.
    /// </summary>
    public void OnGameOver(ProGameEndPlayerInfo data)
    {
        cardManager.GameOverToLiangPai(data.Card);
        gameData.Coin = data.TotalChip;
        userPanel.RefreshCoinNum();
    }

    /// <summary>
    /// Other seats pass their last and first hand tiles to playerAnim; an empty hand is skipped, so
    /// no index is read from an empty list.
    /// </summary>
    public void TranslateHandCardsOnGameOver()
    {
        cardManager.TranslateHandCardsOnGameOver();
        if (seatType != SeatType.Seat_1)
        {
            if (cardManager.handCardsObjectList.Count > 0)
            {
                playerAnim.TranslateHandCardsOnGameOver(cardManager.handCardsObjectList[cardManager.handCardsObjectList.Count - 1].transform,
				                                        cardManager.handCardsObjectList[0].transform);
            }
        }

    }

    public void RedrawExtraHandCards(int[] cards)
    {
    }

    public void RedrawHandCards(int cards)
    {
    }


    public void RequestOutCard()
    {
    }

    public void OnTimerClockOver()
    {

    }

    //请求取消操作
    public void RequestCancelOperate()
    {
        ProCtsLostCard ctsMsg = new ProCtsLostCard();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_LOST_CTS, ctsMsg);
        AudioManager.ins.PlayCommon(gameData.Sex + "pass");
        RoomPanelUIManager.instance.HideOperatePanel();
    }



    //请求进行操作
    public void RequestTakeOperate(OperateValue ov, int cardValue = 0)
    {
        // Each claim goes out as its own request; cardValue is the kong's tile (0: none chosen).
        if (ov == OperateValue.kOpeHu)
            RequestOperateHu();
        else if (ov == OperateValue.kOpeGang)
            RequestOperateGang(cardValue);
        else if (ov == OperateValue.kOpePeng)
            RequestOperatePeng();

    }

    //请求进行操作 胡
    public void RequestOperateHu()
    {
        // No field is set on the request; only the message id carries the claim.
        ProCtsWinCard ctsMsg = new ProCtsWinCard();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_WIN_CTS, ctsMsg);
    }

    //请求进行操作 碰
    public void RequestOperatePeng()
    {
        ProCtsDoubleCard ctsMsg = new ProCtsDoubleCard();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_DOUBLE_CTS, ctsMsg);
    }
    //请求进行操作 杠
    public void RequestOperateGang(int card = 0)
    {
        ProCtsThreeCard ctsMsg = new ProCtsThreeCard();
        ctsMsg.Card = card;

        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_THREE_CTS, ctsMsg);
    }

    /// <summary>
    /// Offered actions are shown only on the local seat; calls for other seats do nothing.
    /// </summary>
    public void ShowOperatePanel(List<ProWaitActionBean> operateValues)
    {
        if (seatType == SeatType.Seat_1)
        {
            RoomPanelUIManager.instance.ShowOperateBtns(operateValues);
        }
    }

    /// <summary>
    /// Other seats also get a gang settlement text of "d" with isAbove0 true.
    /// </summary>
    public void ShowMaiMaLabel()
    {
        userPanel.ShowMaiMaLabel();

        if (seatType != SeatType.Seat_1)
        {
            ShowGangJieSuanText("d", true);
        }
    }


    public void HideMaiMaLabel()
    {

        userPanel.HideMaiMaLabel();
    }

    /// <summary>
    /// Rebuilds the seat from the gameData snapshot in this order: missing suit, hand, discards,
    /// gangs, pengs, wins, forced win, pending actions. When isBegin is false it does nothing and
    /// returns null. Otherwise it returns the object of the last restored discard, or null when
    /// there are none.
    /// </summary>
    public GameObject OnReconnectSuccess(bool isBegin)
    {
        if (!isBegin)
            return null;
        GameObject showGrabCard = null;

        if (gameData.CheckType > 0)
        {
            userPanel.ShowXuanQueType(gameData.CheckType);
            cardManager.SetQueTypeStartValue(gameData.CheckType);
        }

        // Other seats get their hand rebuilt as hidden tiles when the list length differs from
        // CardsCount outside playback; CardsCount 13 with an empty list gives thirteen zeros.
        gameData.CardHands.Sort();
        if (seatType != SeatType.Seat_1 && gameData.CardHands.Count != (gameData.CardsCount) && !PlaybackManager.Ins.isPlaybackMode)
        {
            gameData.CardHands.Clear();
            for (int i = 0; i < gameData.CardsCount; i++)
            {
                gameData.CardHands.Add(0);
            }
        }
        cardManager.OnDealCardOnReconnect(gameData.CardHands.ToArray());

        for (int i = 0; i < gameData.CardOut.Count; i++)
        {
            showGrabCard = cardManager.OutCardAddToTable(gameData.CardOut[i]);
        }

        for (int i = 0; i < gameData.SelfGangInfoList.Count; i++)
        {
            ProSelfGangInfo gangInfo = gameData.SelfGangInfoList[i];
            // Type 1 is rewritten to 2 in the snapshot itself, so a restored peng-turned-gang is
            // laid out as a gang with a source seat.
            if (gangInfo.Type == 1)
            {
                gangInfo.Type = 2;
            }

            int gangSeat = Tools.GetSeatIdByUid(gangInfo.Uid);

            ExtraOperateData opData = new ExtraOperateData(gangInfo.Card, (int)GameLogic.OPERATEVALUE.Gang, gangInfo.Type == 3);
            opData.gangType = gangInfo.Type;

            if (gangInfo.Type == 2) opData.operateSeat = (SeatType)gangSeat;
            // Emptied before the restore call, since the hand above was already laid out from the
            // snapshot's CardHands.
            opData.handCardsToDeleteTable.Clear();
            cardManager.OnOperateCardGang(opData);
        }

        for (int i = 0; i < gameData.SelfDuiInfoList.Count; i++)
        {
            ProSelfDuiInfo duiInfo = gameData.SelfDuiInfoList[i];
            // The restored peng is turned toward the seat that gave the card (PengInfoList holds the giver's uid).
            ProPengInfo pengInfo = gameData.PengInfoList.Find(p => p.Card == duiInfo.Card);
            // With no PengInfoList entry for the tile, seat id 1 is used.
            int outCardSeat = pengInfo != null ? Tools.GetSeatIdByUid(pengInfo.Uid) : 1;
            ExtraOperateData opData = new ExtraOperateData(duiInfo.Card, (int)GameLogic.OPERATEVALUE.Peng, false);
            opData.operateSeat = (SeatType)outCardSeat;
            opData.handCardsToDeleteTable.Clear();
            OnOperateCard(opData);
        }
        // Each win entry covers the hand and places its tile; IsVirtual > 0 fills the flag that
        // OnOperateHu fills from isYiPaoDuoXiang.
        for (int i = 0; i < gameData.SelfHuInfoList.Count; i++)
        {
            ProSelfHuInfo huInfo = gameData.SelfHuInfoList[i];
            cardManager.CoverHandCardsAfterWinCard();
            GameObject obj = cardManager.CreateHuCardOnTable(huInfo.Card, huInfo.IsVirtual > 0);
            isWinCard = true;
        }

        // Restores isWinCard, so later draws skip recolouring and take the automatic-discard path
        // in DealOperateAfterAddCard.
        if (gameData.MustWin > 0)
        {
            isWinCard = true;

        }
        if (gameData.WaitActionList.Count > 0)
        {
            ShowOperatePanel(gameData.WaitActionList);
        }
        return showGrabCard;
    }

    /// <summary>
    /// Clears the table for a new round while keeping the seat occupied. The hand model gets the
    /// "toDefault" trigger and moves back to zero. Only Seat_1 and Seat_3 have the x of their
    /// hand-card root reset to 0, with y and z kept.
    /// </summary>
    public void ResetGameTable()
    {
        cardManager.ResetGameTable();
        if (shouObject != null)
        {
            shouObject.GetComponent<Animator>().SetTrigger("toDefault");
            shouObject.transform.localPosition = Vector3.zero;
            playerAnim.ResetGameTable();
        }
        isWinCard = false;
        if (userPanel != null)
        {
            userPanel.ResetGameTable();
        }
        if (seatType == SeatType.Seat_1)
        {
            Vector3 pos = RoomGameController.instance.handCardTransformSeats[(int)seatType].localPosition;
            RoomGameController.instance.handCardTransformSeats[(int)seatType].localPosition = new Vector3(0, pos.y, pos.z);
        }
        else if (seatType == SeatType.Seat_3)
        {
            Vector3 pos = RoomGameController.instance.handCardTransformSeats[(int)seatType].localPosition;
            RoomGameController.instance.handCardTransformSeats[(int)seatType].localPosition = new Vector3(0, pos.y, pos.z);
        }
    }


    #region 请求操作
    //进入房间
    public void RequestLoginRoom()
    {
        // Needs userData and RoleManager.ins.createRoominfo set first; tableType 1 and an empty
        // password are sent as fixed values.
        ProCtsLogin ctsMsg = new ProCtsLogin();
        ctsMsg.uid = userData.uid;
        ctsMsg.tableId = RoleManager.ins.createRoominfo.rid;
        ctsMsg.token = userData.token;
        ctsMsg.tableType = 1;
        ctsMsg.tablePassword = "";
        Debug.Log("请求进入房间" + ctsMsg.tableId);
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_LOGIN_CTS, ctsMsg);
    }


    //发送进入房间准备
    public void RequestReady()
    {
        ProCtsReady ctsMsg = new ProCtsReady();
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_READY_CTS, ctsMsg);
    }

    //退出房间
    public void RequestLogoutRoom(bool isDestroyRoom = true)
    {
        // Defaults to asking for the room to be destroyed.
        ProCtsLogout ctsMsg = new ProCtsLogout();
        ctsMsg.isDestroy = isDestroyRoom;
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_LOGOUT_CTS, ctsMsg);
    }

    //玩家选择缺牌后发送服务器
    public void RequestXuanQue(int queType)
    {
        ProCtsCheckCard ctsMsg = new ProCtsCheckCard();
        ctsMsg.CardType = queType;
        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_CHECKTYPE_CTS, ctsMsg);
    }

    //请求换三张
    public void RequestHuan3Zhang(List<int> cards)
    {
        // Each chosen tile is copied in order into the message's repeated Card field.
        ProCtsChangeCard ctsMsg = new ProCtsChangeCard();

        for (int i = 0; i < cards.Count; i++)
        {
            ctsMsg.Card.Add(cards[i]);
        }

        SocketMgr.room.SendMsg(ROOM_MSG_ID.MSG_CHANGECARD_CTS, ctsMsg);
    }

    #endregion

    /// <summary>
    /// The only method here that recreates gameData when it is null. On the local seat a positive
    /// type also re-sorts the hand positions and recolours the tiles.
    /// </summary>
    public void ShowXuanQueType(int type)
    {
        if (gameData == null) gameData = new ProTablePlayerInfo();
        gameData.CheckType = type;
        if (userPanel != null)
        {
            userPanel.ShowXuanQueType(type);
            userPanel.PlayXuanQueAnim();
        }

        if (seatType == SeatType.Seat_1 && type > 0)
        {
            cardManager.RecaculateCardsPosAfterQuxanQue(type);
            cardManager.ResetCardsColor();
        }
    }

    //处理轮到自己的出牌时间操作
    public void OnMyTurn()
    {
        // A hand of 3n+2 tiles holds a tile to discard. For example, 14 tiles, or 11 after one
        // meld, gives 2 and sets the out-card state; 13 gives 1 and changes nothing.
        if (seatType == SeatType.Seat_1)
        {
            if (cardManager.handCardsObjectList.Count % 3 == 2)
            {
                gameData.PlayerState = (int)PlayerState.kPlayerStateOutCardOn;

            }

        }
    }

    /// <summary>
    /// The gang UI effect lasts 2 s. Type 3 adds the rain effect at its prefab's default position
    /// for 4 s; any other type places the wind effect at this seat's effectPos for 2 s.
    /// </summary>
    public void PlayGangEffects(int gangType)
    {
        GameObject effGang = GameObject.Instantiate(Resources.Load("Effects/Prefabs/ui_effect_gang", typeof(GameObject)), RoomGameController.instance.canvas.transform.Find("OperateEffect")) as GameObject;
        effGang.GetComponent<RectTransform>().anchoredPosition = uiOperatePos[(int)seatType];
        GameObject.Destroy(effGang, 2);
        if (gangType == 3)
        {
            GameObject effGang2 = GameObject.Instantiate(Resources.Load("Effects/Prefabs/eff_yu_001", typeof(GameObject))) as GameObject;
            AudioManager.ins.PlayCommon("107_xiayu");
            GameObject.Destroy(effGang2, 4);
        }
        else
        {
            GameObject effGangFeng = GameObject.Instantiate(Resources.Load("Effects/Prefabs/eff_feng_001", typeof(GameObject))) as GameObject;
            AudioManager.ins.PlayCommon("106_guafeng");
            effGangFeng.transform.position = effectPos[(int)seatType];
            GameObject.Destroy(effGangFeng, 2);
        }
    }

    public void PlayShouAnSaiZiAnim()
    {
        // Needs shouObject from OnEnterRoom; before that, or after OnUserExit has destroyed it,
        // there is no model to trigger.
        shouObject.GetComponent<Animator>().SetTrigger("yaoSaiZi");
    }
    #region 换三张

    public void OnChangeCardsSuccess(List<int> cards)
    {
        // The card manager updates the hand first, and then the exchanged tiles are shown on the
        // table for this seat.
        cardManager.OnChangeCardsSuccess(cards);
        Huan3ZhangController.ShowHuan3ZhangCardsOnTable(seatType);
    }

    public void OnChangeCardsEndSeat1(List<int> newCards, List<int> oldCards)
    {
        cardManager.OnChangeCardsEndSeat1(newCards, oldCards);
    }

    public void OnChangeCardsEndSeat234()
    {
        cardManager.OnChangeCardsEndSeat234();
    }
    #endregion

    public void ShowEndInfoTip(ProOtherWinLoss data)
    {
        userPanel.ShowEndInfoTip(data);
    }

    public void ShowGangJieSuanText(string num, bool isAbove0 = true)
    {
        userPanel.ShowGangJieSuanText(num, isAbove0);
    }



    /// <summary>
    /// Builds the input for the ting check. Hand values come from the live tile objects, each gang
    /// expands to four copies and counts toward gangNum, each peng expands to three copies, and any
    /// other meld adds an empty list. For example, a gang of 5 and a peng of 7 give
    /// [[5,5,5,5],[7,7,7]] with gangNum 1.
    /// </summary>
    public List<Bet_pai_vo> CheckShowHuPai()
    {
        List<GameObject> handCards = cardManager.handCardsObjectList;
        List<int> handCardValues = new List<int>();
        for (int i = 0; i < handCards.Count; i++)
        {
            handCardValues.Add(handCards[i].GetComponent<Card>().cardValue);
        }
        List<ExtraOperateData> extraCards = cardManager.extraCardsValueList;
        List<List<int>> cardList = new List<List<int>>();
        int gangNum = 0;

        for (int i = 0; i < extraCards.Count; i++)
        {
            ExtraOperateData opData = extraCards[i];
            List<int> items = new List<int>();
            if (opData.cardOperateValue == (int)GameLogic.OPERATEVALUE.Gang)
            {
                gangNum++;
                items.Add(opData.cardValue);
                items.Add(opData.cardValue);
                items.Add(opData.cardValue);
                items.Add(opData.cardValue);
            }
            else if (opData.cardOperateValue == (int)GameLogic.OPERATEVALUE.Peng)
            {
                items.Add(opData.cardValue);
                items.Add(opData.cardValue);
                items.Add(opData.cardValue);
            }
            cardList.Add(items);
        }

        // CheckType is passed reduced by one, so a CheckType of 2 arrives as 1.
        return Main_maJiang_ting_pai.instance.TestData(handCardValues, cardList, gameData.CheckType - 1, gangNum);

    }

}
