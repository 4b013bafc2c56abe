/*
 * Builds the round-settlement screen. Start wires the buttons and lays out the continue and total
 * buttons for three cases: the last round, playback, or an ordinary round. InitInfo then fills
 * each seat's name, score, bought card and avatar, adds one list row per scoring record, and fills
 * the MaiMa detail panel from BuyHorseInfo. Card sprites are cached in mjSprites by InitMJSprites.
 * Start and InitInfo both call it, so the cache is filled whichever runs first. The MaiMa panel is
 * opened and closed by its own buttons, and continue and the history button also close it.
 * Button_Hide flips isShowDesk to switch between the settlement info and the table view.
 */
using protobean;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class JieSuanPanel : BaseView
{
    /// <summary>
    /// Card sprites keyed by asset name, such as ui_mjs_0x14; null until InitMJSprites first runs,
    /// and being non-null is what marks them as loaded.
    /// </summary>
    private Dictionary<string, Sprite> mjSprites;

    /// <summary>
    /// Set in Start and used by OnBtnShowDeskClicked, so that handler needs Start to have run
    /// first.
    /// </summary>
    private GameObject infoNodeGo;
    /// <summary>
    /// True while the table is shown and the settlement info hidden; only OnBtnShowDeskClicked
    /// changes it.
    /// </summary>
    private bool isShowDesk = false;
    private Button btnHide;

    public override void Start()
    {
        Button btnContinue = GetButton("InfoNode/Button_Continue", OnBtnContinueClicked, true);

        GetButton("InfoNode/Image_Seat_0/MaiMa/Button", OnBtnWoDeMaiMaClicked, true);
        GetButton("InfoNode/WoDeMaiMaPanel/Button_Close", OnBtnClosedClicked, true);

        //历史
        GetButton("InfoNode/Button_LiShiJieSuan", OnBtnLiShiJieSuanClicked, true);
        btnHide = GetButton("Button_Hide", OnBtnShowDeskClicked, true);

        infoNodeGo = GetGameObject("InfoNode");

        #region 最后局显示
        // Last round outside playback shows the total button and moves continue to x 250 with the
        // btn_returnlobby sprite. Playback centres continue with that sprite but leaves the total
        // button as the prefab has it. Any other round hides the total button and centres continue
        // with its own sprite. Example: CurrentRound 8 with WheelMax 8 takes the first branch,
        // while 0 with WheelMax 0 does not because of the > 0 test.
        if (RoomController.roomConfig.CurrentRound > 0 && RoomController.roomConfig.CurrentRound == RoomController.roomConfig.WheelMax && !PlaybackManager.Ins.isPlaybackMode)
        {
            Button btnTotal = GetButton("InfoNode/Button_TotalJieSuan", OnBtnTotalJieSuanCliclked, true);
            btnTotal.gameObject.SetActive(true);
            btnContinue.GetComponent<RectTransform>().anchoredPosition = new Vector2(250f, 140f);
            btnContinue.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/JieSuan/btn_returnlobby");
        }
        else if (PlaybackManager.Ins.isPlaybackMode)
        {
            btnContinue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 140f);
            btnContinue.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/JieSuan/btn_returnlobby");
        }
        else
        {
            GetGameObject("InfoNode/Button_TotalJieSuan").SetActive(false);
            btnContinue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 140f);
        }
        #endregion

        // Returns at once if InitInfo already filled the sprite cache.
        InitMJSprites();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Sends the same history request as the history button, but with ui 2 instead of 1; in
    /// playback it only shows a message and sends nothing.
    /// </summary>
    public void OnBtnTotalJieSuanCliclked()
    {
        if (PlaybackManager.Ins.isPlaybackMode)
        {
            EC.dispatch(EventList.ROOM_SHOW_MSG, "回放模式无法使用！");
        }
        else
        {
            ProcCtsReqHistoryInfo msg = new global::protobean.ProcCtsReqHistoryInfo();
            msg.ui = 2;
            SocketMgr.room.SendMsg(ROOM_MSG_ID.ROOM_REQ_HISTORY_INFO, msg);
        }
    }

    public void OnBtnContinueClicked()
    {
        // Closes the MaiMa detail first so it is not left open. Outside play or in playback a room
        // logout is requested. Otherwise the player readies for the next round, the panel is
        // hidden and SHOW_HU_PAI_BUTTON is sent with false.
        OnBtnClosedClicked();
        if (!RoomController.roomConfig.IsPlaying || PlaybackManager.Ins.isPlaybackMode)
        {
            EC.dispatch(EventList.REQUESTLOGOUTROOM);
        }
        else
        {
            RoomController.mySelf.RequestReady();
            RoomPanelUIManager.instance.HideJieSuanPanel();
            EC.dispatch(EventList.SHOW_HU_PAI_BUTTON, false);
        }
    }

    /// <summary>
    /// 小结算 data.WheelMax - data.Count == 0 主结算
    /// </summary>
    /// <param name="data"></param>
    public void InitInfo(protobean.ProStcGameEnd data)
    {
        // Loads the card sprites here too, so the lookups below work even if InitInfo is called
        // before Start; the null check in InitMJSprites keeps the load to one time.
        InitMJSprites();

        for (int i = 0; i < data.PlayerInfoList.Count; i++)
        {
            var place = data.PlayerInfoList[i];
            int clientSeatId = Tools.ConvertServerSeatToClientSeat(place.SeatId, RoomController.roomConfig.SelfInServerSeatId);
            // Only client seats 0 to 3 are drawn; any other converted seat skips that player
            // entirely.
            if (clientSeatId < 0 || clientSeatId > 3)
            {
                continue;
            }

            //得分
            transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Text_Name").GetComponent<Text>().text = RoomController.playersUidUserdataDict[clientSeatId].Name;
            // Positive scores get a leading plus, zero shows 0 and negatives keep their minus
            // sign. The font follows: jiesuan_1_1 for negatives, jiesuan_2_1 for zero and above.
            transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Text_Total_Num").GetComponent<Text>().text = (place.WinLossChip > 0 ? "+" + place.WinLossChip : place.WinLossChip.ToString());
            if (place.WinLossChip < 0)
            {
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Text_Total_Num").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
            }
            else
            {
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Text_Total_Num").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
            }

            //买马
            if (place.BuyHorseCard > 0)
            {
                // The key is the card value as two uppercase hex digits, so 17 gives ui_mjs_0x11.
                // The Dictionary indexer throws if no sprite has that name.
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_Pai_BG/Image_MJ").GetComponent<Image>().sprite = mjSprites[string.Format("ui_mjs_0x{0:X2}", place.BuyHorseCard)];
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_Pai_BG/Image_MJ").GetComponent<Image>().SetNativeSize();
                // BuyHorseIndex counts from zero, so index 0 shows as 第1张.
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_Pai_BG/Text").GetComponent<Text>().text = "第" + (place.BuyHorseIndex + 1) + "张";
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_Pai_BG").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_Pai_BG").gameObject.SetActive(false);
            }

            //头像
            if (RoomController.playersUidUserdataDict[clientSeatId].HeadUrl.Length > 2)
            {
                AsyncImageDownload.Instance.SetAsyncImage(RoomController.playersUidUserdataDict[clientSeatId].HeadUrl, transform.Find("InfoNode/Image_Seat_" + clientSeatId + "/Image_TouXiang_Kuang/Image_Mask/Image_TouXiang").GetComponent<Image>());
            }
        }

        // Every record row goes under seat 0's list, which is emptied first so rows from an
        // earlier InitInfo call do not pile up.
        Transform infoContent = transform.Find("InfoNode/Image_Seat_0/Scroll View/Viewport/Content");
        Tools.RemoveAndDestroyAllChildren(infoContent);

        long totalWinLossChip = 0;//一局的胜利总分
        long maimaWinLossChip = 0;//买马部分的总分
        // Each record adds one row and its WinLossChip to totalWinLossChip; only records with
        // buyers also add to maimaWinLossChip.
        for (int i = 0; i < data.Records.Count; ++i)
        {
            GameObject goItem = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Room/JieSuan/Item_JieSuan"), infoContent);

            string str1 = null;
            totalWinLossChip += data.Records[i].WinLossChip; //小局总分

            //胡，点炮，自摸，下雨，刮风                                
            #region  加加减
            if (data.Records[i].WinType == 1 && data.Records[i].WinLossChip > 0)
            {
                str1 = "胡";
            }
            else if (data.Records[i].WinType == 1)
            {
                str1 = "点炮";
            }
            else if (data.Records[i].WinType == 2 && data.Records[i].WinLossChip > 0)
            {
                str1 = "自摸";
            }
            else if (data.Records[i].WinType == 2)
            {
                str1 = "被自摸";
            }
            else if (data.Records[i].WinType == 3)
            {
                if (data.Records[i].WinLossChip > 0)
                {
                    str1 = "下雨";
                }
                else
                {
                    str1 = "被下雨";
                }
            }
            else if (data.Records[i].WinType == 4 || data.Records[i].WinType == 5)
            {
                if (data.Records[i].WinLossChip > 0)
                {
                    str1 = "刮风";
                }
                else
                {
                    str1 = "被刮风";
                }
            }
            else if (data.Records[i].WinType == 6)
            {
                str1 = "退税";
            }
            else if (data.Records[i].WinType == 7)
            {
                str1 = "查花猪";
            }
            else if (data.Records[i].WinType == 8)
            {
                str1 = "查大叫";
            }
            #endregion

            // These flags override the WinType label in turn, so IsGangHu beats IsEarthWin, which
            // beats IsSkyWin.
            if (data.Records[i].IsSkyWin)
            {
                str1 = "天胡";
            }
            if (data.Records[i].IsEarthWin)
            {
                str1 = "地胡";
            }
            if (data.Records[i].IsGangHu)
            {
                str1 = "杠胡";
            }

            // The detail text starts from the card type name and gains suffixes; IsAfterThree adds
            // 杠上开花 for WinType 2 and 呼叫转移 for any other type.
            StringBuilder sb = new StringBuilder(Tools.CardTypeName(data.Records[i].CardType));
            if (data.Records[i].IsGrabThree)
            {
                sb.Append(" 抢杠胡");
            }
            if (data.Records[i].IsAfterThree)
            {
                if (data.Records[i].WinType == 2)
                {
                    sb.Append(" 杠上开花");
                }
                else
                {
                    sb.Append(" 呼叫转移");
                }
            }

            if (data.Records[i].GangCount > 0)
            {
                sb.Append(" " + data.Records[i].GangCount + "根");
            }
            // The detail is bracketed only when non-empty, so label 自摸 with detail X shows as
            // 自摸(X).
            goItem.transform.Find("Text_1").GetComponent<Text>().text = sb.Length > 0 ? str1 + "(" + sb + ")" : str1;
            goItem.transform.Find("Text_2").GetComponent<Text>().text = data.Records[i].WinLossMulti + "番";
            goItem.transform.Find("Text_3").GetComponent<Text>().text = data.Records[i].WinLossChip + "分";

            string otherStr = "";
            // Three opponents, or a negative first id, mean "all three others". An empty
            // OtherSeatId list names no one.
            if (data.Records[i].OtherSeatId.Count == 3 || data.Records[i].OtherSeatId.Count > 0 && data.Records[i].OtherSeatId[0] < 0)
            {
                otherStr = "三家";
            }
            else if (data.Records[i].OtherSeatId.Count > 1)
            {
                // Each opponent's relative seat name is appended with no separator; any seat not
                // converted to Seat_2, Seat_3 or Seat_4 is written as 自己.
                for (int otherI = 0; otherI < data.Records[i].OtherSeatId.Count; otherI++)
                {
                    SeatType clientSeat = (SeatType)Tools.ConvertServerSeatToClientSeat(data.Records[i].OtherSeatId[otherI], RoomController.roomConfig.SelfInServerSeatId);

                    if (clientSeat == SeatType.Seat_2)
                    {
                        otherStr += "下家";
                    }
                    else if (clientSeat == SeatType.Seat_3)
                    {
                        otherStr += "对家";
                    }
                    else if (clientSeat == SeatType.Seat_4)
                    {
                        otherStr += "上家";
                    }
                    else
                    {
                        otherStr += "自己";
                    }
                }
            }
            else if (data.Records[i].OtherSeatId.Count == 1)
            {
                // A single opponent uses the same mapping, but assigns the name instead of
                // appending it.
                SeatType clientSeat = (SeatType)Tools.ConvertServerSeatToClientSeat(data.Records[i].OtherSeatId[0], RoomController.roomConfig.SelfInServerSeatId);

                if (clientSeat == SeatType.Seat_2)
                {
                    otherStr = "下家";
                }
                else if (clientSeat == SeatType.Seat_3)
                {
                    otherStr = "对家";
                }
                else if (clientSeat == SeatType.Seat_4)
                {
                    otherStr = "上家";
                }
                else
                {
                    otherStr = "自己";
                }
            }

            goItem.transform.Find("Text_4").GetComponent<Text>().text = otherStr;

            // The buyers' share starts as WinLossChip times the buyer count. A lone -1 opponent
            // divides by 3 first, and any other non-empty opponent list divides by its size first.
            // Example: 12 chips, two opponents and one buyer give 12 / 2 * 1 = 6. Integer division
            // truncates toward zero, so 10 chips against -1 with one buyer give 3.
            if (data.Records[i].BuyHorseSeatId != null && data.Records[i].BuyHorseSeatId.Count > 0)
            {
                long chip_buyhorse = data.Records[i].WinLossChip * data.Records[i].BuyHorseSeatId.Count; //买马部分的分数
                if (data.Records[i].OtherSeatId.Count == 1 && data.Records[i].OtherSeatId[0] == -1)
                {
                    chip_buyhorse = data.Records[i].WinLossChip / 3 * data.Records[i].BuyHorseSeatId.Count;
                }
                else if (data.Records[i].OtherSeatId.Count > 0)
                {
                    chip_buyhorse = data.Records[i].WinLossChip / data.Records[i].OtherSeatId.Count * data.Records[i].BuyHorseSeatId.Count;
                }

                maimaWinLossChip += chip_buyhorse;
                goItem.transform.Find("Text_5").GetComponent<Text>().text = (chip_buyhorse > 0 ? "+" + chip_buyhorse : chip_buyhorse.ToString());

                StringBuilder sbMaiZhong = new StringBuilder();
                // More than two buyers show as 三家. Otherwise each buyer's relative seat is
                // appended, and a seat that converts to none of Seat_1 to Seat_4 adds nothing.
                if (data.Records[i].BuyHorseSeatId.Count > 2)
                {
                    sbMaiZhong.Append("三家");
                }
                else
                {
                    for (int mm = 0; mm < data.Records[i].BuyHorseSeatId.Count; mm++)
                    {
                        SeatType clientSeat = (SeatType)Tools.ConvertServerSeatToClientSeat(data.Records[i].BuyHorseSeatId[mm], RoomController.roomConfig.SelfInServerSeatId);

                        if (clientSeat == SeatType.Seat_2)
                        {
                            sbMaiZhong.Append("下家");
                        }
                        else if (clientSeat == SeatType.Seat_3)
                        {
                            sbMaiZhong.Append("对家");
                        }
                        else if (clientSeat == SeatType.Seat_4)
                        {
                            sbMaiZhong.Append("上家");
                        }
                        else if (clientSeat == SeatType.Seat_1)
                        {
                            sbMaiZhong.Append("自己");
                        }
                    }
                }
                goItem.transform.Find("Text_6").GetComponent<Text>().text = sbMaiZhong + "买中";
            }
        }
        // This is the sum over all records, not the seat's WinLossChip from PlayerInfoList; both
        // totals use the same plus-sign rule.
        transform.Find("InfoNode/Image_Seat_0/Text_Myself_Num").GetComponent<Text>().text = (totalWinLossChip > 0 ? "+" + totalWinLossChip : totalWinLossChip.ToString());
        transform.Find("InfoNode/Image_Seat_0/MaiMa/Text_MaiMa_Num").GetComponent<Text>().text = (maimaWinLossChip > 0 ? "+" + maimaWinLossChip : maimaWinLossChip.ToString()); //一局买马部分的总分            

        // With no BuyHorseInfo the MaiMa node and detail panel keep whatever state they had. With
        // BuyHorseInfo but null Records the MaiMa node is hidden.
        if (data.BuyHorseInfo != null)
        {
            //买马结算舒心 
            string strMaiZhong = "";
            // The buyer seat is mapped like the opponents, defaulting to 自己; the name is only
            // shown when BuyHorseSeatId is 0 or more.
            SeatType clientSeat = (SeatType)Tools.ConvertServerSeatToClientSeat(data.BuyHorseInfo.BuyHorseSeatId, RoomController.roomConfig.SelfInServerSeatId);

            if (clientSeat == SeatType.Seat_2)
            {
                strMaiZhong = "下家";
            }
            else if (clientSeat == SeatType.Seat_3)
            {
                strMaiZhong = "对家";
            }
            else if (clientSeat == SeatType.Seat_4)
            {
                strMaiZhong = "上家";
            }
            else
            {
                strMaiZhong = "自己";
            }

            var records = data.BuyHorseInfo.Records;
            if (records != null)
            {
                // Cleared before adding, as the main list is, so no rows of an earlier round remain.
                Transform buyHorseContent = transform.Find("InfoNode/WoDeMaiMaPanel/Scroll View/Viewport/Content");
                Tools.RemoveAndDestroyAllChildren(buyHorseContent);

                long total_win_loss_chip = 0;
                // Rows repeat the main list's label, multiplier, score and opponent logic but
                // carry no buyer share; their chips sum into total_win_loss_chip.
                for (int j = 0; j < records.Count; j++)
                {
                    GameObject goItem = GameObject.Instantiate(Resources.Load("Prefabs/Room/jieSuan/Item_WoDeMaiMa", typeof(GameObject)), buyHorseContent) as GameObject;

                    string str1 = null;

                    if (records[j].WinType == 1 && records[j].WinLossChip > 0)
                    {
                        str1 = "胡";
                    }
                    else if (records[j].WinType == 1)
                    {
                        str1 = "点炮";
                    }
                    else if (records[j].WinType == 2 && records[j].WinLossChip > 0)
                    {
                        str1 = "自摸";
                    }
                    else if (records[j].WinType == 2)
                    {
                        str1 = "被自摸";
                    }
                    else if (records[j].WinType == 3)
                    {
                        if (records[j].WinLossChip > 0)
                        {
                            str1 = "下雨";
                        }
                        else
                        {
                            str1 = "被下雨";
                        }
                    }
                    else if (records[j].WinType == 4 || records[j].WinType == 5)
                    {
                        if (records[j].WinLossChip > 0)
                        {
                            str1 = "刮风";
                        }
                        else
                        {
                            str1 = "被刮风";
                        }
                    }
                    else if (records[j].WinType == 6)
                    {
                        str1 = "退税";
                    }
                    else if (records[j].WinType == 7)
                    {
                        str1 = "查花猪";
                    }
                    else if (records[j].WinType == 8)
                    {
                        str1 = "查大叫";
                    }


                    if (records[j].IsSkyWin)
                    {
                        str1 = "天胡";
                    }
                    if (records[j].IsEarthWin)
                    {
                        str1 = "地胡";
                    }
                    if (records[j].IsGangHu)
                    {
                        str1 = "杠胡";
                    }

                    StringBuilder sb = new StringBuilder(Tools.CardTypeName(records[j].CardType));
                    if (records[j].IsGrabThree)
                    {
                        sb.Append(" 抢杠胡");
                    }
                    if (records[j].IsAfterThree)
                    {
                        if (records[j].WinType == 2)
                        {
                            sb.Append(" 杠上开花");
                        }
                        else
                        {
                            sb.Append(" 呼叫转移");
                        }
                    }

                    if (records[j].GangCount > 0)
                    {
                        sb.Append(" " + records[j].GangCount + "根");
                    }
                    goItem.transform.Find("Text_1").GetComponent<Text>().text = sb.Length > 0 ? str1 + "(" + sb + ")" : str1;
                    goItem.transform.Find("Text_2").GetComponent<Text>().text = records[j].WinLossMulti + "番";
                    goItem.transform.Find("Text_3").GetComponent<Text>().text = records[j].WinLossChip + "分";
                    total_win_loss_chip += records[j].WinLossChip;


                    string otherStr = "";

                    // Same rule as the main list: an empty OtherSeatId names no one.
                    if (records[j].OtherSeatId.Count == 3 || records[j].OtherSeatId.Count > 0 && records[j].OtherSeatId[0] < 0)
                    {
                        otherStr = "三家";

                    }
                    else if (records[j].OtherSeatId.Count > 1)
                    {
                        for (int otherI = 0; otherI < records[j].OtherSeatId.Count; otherI++)
                        {
                            SeatType clientSeat1 = (SeatType)Tools.ConvertServerSeatToClientSeat(records[j].OtherSeatId[otherI], RoomController.roomConfig.SelfInServerSeatId);

                            if (clientSeat1 == SeatType.Seat_2)
                            {
                                otherStr += "下家";
                            }
                            else if (clientSeat1 == SeatType.Seat_3)
                            {
                                otherStr += "对家";
                            }
                            else if (clientSeat1 == SeatType.Seat_4)
                            {
                                otherStr += "上家";
                            }
                            else
                            {
                                otherStr += "自己";
                            }
                        }


                    }
                    else if (records[j].OtherSeatId.Count == 1)
                    {
                        SeatType clientSeat2 = (SeatType)Tools.ConvertServerSeatToClientSeat(records[j].OtherSeatId[0], RoomController.roomConfig.SelfInServerSeatId);

                        if (clientSeat2 == SeatType.Seat_2)
                        {
                            otherStr = "下家";
                        }
                        else if (clientSeat2 == SeatType.Seat_3)
                        {
                            otherStr = "对家";

                        }
                        else if (clientSeat2 == SeatType.Seat_4)
                        {
                            otherStr = "上家";
                        }
                        else
                        {
                            otherStr = "自己";
                        }

                    }

                    goItem.transform.Find("Text_4").GetComponent<Text>().text = otherStr;

                }

                // The same signed total is written here and on the text of seat 0's MaiMa button.
                transform.Find("InfoNode/WoDeMaiMaPanel/Text_TotalNum").GetComponent<Text>().text = total_win_loss_chip > 0 ? "+" + (total_win_loss_chip).ToString() : (total_win_loss_chip).ToString();

                // A negative total uses jiesuan_1_1, any other jiesuan_2_1, as the seats' totals do.
                if (total_win_loss_chip < 0)
                {
                    transform.Find("InfoNode/WoDeMaiMaPanel/Text_TotalNum").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
                }
                else
                {
                    transform.Find("InfoNode/WoDeMaiMaPanel/Text_TotalNum").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
                }

                transform.Find("InfoNode/Image_Seat_0/MaiMa/Button/Text").GetComponent<Text>().text = total_win_loss_chip > 0 ? "+" + (total_win_loss_chip).ToString() : (total_win_loss_chip).ToString();


                // A negative buyer seat hides the 买中 line instead of naming a seat.
                if (data.BuyHorseInfo.BuyHorseSeatId < 0)
                {
                    transform.Find("InfoNode/WoDeMaiMaPanel/Text_MaiZhong").gameObject.SetActive(false);
                }
                else
                {
                    transform.Find("InfoNode/WoDeMaiMaPanel/Text_MaiZhong").gameObject.SetActive(true);
                    transform.Find("InfoNode/WoDeMaiMaPanel/Text_MaiZhong").GetComponent<Text>().text = "买中 " + strMaiZhong;
                }

                transform.Find("InfoNode/Image_Seat_0/MaiMa").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("InfoNode/Image_Seat_0/MaiMa").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only shows the panel; its rows come from the latest InitInfo call.
    /// </summary>
    public void OnBtnWoDeMaiMaClicked()
    {
        transform.Find("InfoNode/WoDeMaiMaPanel").gameObject.SetActive(true);
    }

    public void OnBtnClosedClicked()
    {
        transform.Find("InfoNode/WoDeMaiMaPanel").gameObject.SetActive(false);
    }

    public void OnBtnLiShiJieSuanClicked()
    {
        // Closes the MaiMa detail before requesting history with ui 1.
        transform.Find("InfoNode/WoDeMaiMaPanel").gameObject.SetActive(false);
        ProcCtsReqHistoryInfo msg = new global::protobean.ProcCtsReqHistoryInfo();
        msg.ui = 1;
        SocketMgr.room.SendMsg(ROOM_MSG_ID.ROOM_REQ_HISTORY_INFO, msg);
    }

    /// <summary>
    /// 显示隐藏牌桌
    /// </summary>
    public void OnBtnShowDeskClicked()
    {
        // When isShowDesk becomes true, InfoNode is hidden, the panel's own Image is turned off,
        // the camera Animator's blur bool is set false and the hide button shows
        // btn_returnjiesuan. The next click restores each of these. Camera.main must carry an
        // Animator.
        isShowDesk = !isShowDesk;
        infoNodeGo.SetActive(!isShowDesk);

        //血战换摄像机遮罩
        this.GetComponent<Image>().enabled = !isShowDesk;
        //模糊效果
        Camera.main.GetComponent<Animator>().SetBool("blur", !isShowDesk);

        btnHide.GetComponent<Image>().sprite = isShowDesk ? Resources.Load<Sprite>("Textures/Room/JieSuan/btn_returnjiesuan") : Resources.Load<Sprite>("Textures/Room/JieSuan/btn_returndesk");
    }

    /// <summary>
    /// Loads the assets under Textures/Room/ui_mjs once; later calls return at once because
    /// mjSprites is already set. Sprite names must be unique, since Dictionary.Add throws on a
    /// duplicate key.
    /// </summary>
    public void InitMJSprites()
    {
        if (mjSprites != null)
        {
            return;
        }

        mjSprites = new Dictionary<string, Sprite>();

        var sprites = Resources.LoadAll("Textures/Room/ui_mjs");
        for (int i = 1; i < sprites.Length; i++)
        {
            Sprite sprite = sprites[i] as Sprite;
            mjSprites.Add(sprite.name, sprite);
        }

        //测试牌值
        transform.Find("InfoNode/Image_Seat_" + 0 + "/Image_Pai_BG/Image_MJ").GetComponent<Image>().sprite = mjSprites[string.Format("ui_mjs_0x{0:X2}", 0x14)];
    }

    /// <summary>
    /// Hides the panel through RoomPanelUIManager without sending a ready or a leave request.
    /// </summary>
    public void OnBtnExitClicked()
    {
        RoomPanelUIManager.instance.HideJieSuanPanel();
    }
}
