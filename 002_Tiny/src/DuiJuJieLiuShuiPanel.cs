/*
 * Fills a scrolling list with one row for each seat win/loss record in a ProStcReqWinLossRecord,
 * and shows the net total in the header. Start wires the close and history buttons. InitDetailInfo
 * rebuilds the whole list each call. For each record it builds a label from WinType, the sign of
 * WinLossChip and the bonus flags, adds the multiplier and the chips, and names the other seats
 * relative to this player's own server seat. The history button sends a request and then closes
 * the panel, as close does.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using protobean;
using System.Text;

public class DuiJuJieLiuShuiPanel : BaseView
{
    public override void Start()
    {
        GetButton("Image_BG/Button_Close",OnBtnCloseClicked);
        GetButton("Image_BG/TopLabel/Button_LiShiJieSuan",OnBtnLiShiJieSuanClicked);
    }

    /// <summary>
    /// Existing rows are destroyed first, so calling this again replaces the list instead of adding
    /// to it.
    /// </summary>
    public void InitDetailInfo(ProStcReqWinLossRecord data, int maxFengDing)
    {
        Transform content = transform.Find("Image_BG/Scroll View/Viewport/Content");
        Tools.RemoveAndDestroyAllChildren(content);

        long sum = 0;
        for (int i = 0; i < data.Records.Count; i++)
        {
            // Walks the records from the end. With 3 records, i = 0 reads index 2, so the last
            // record is shown at the top.
            ProSeatWinLossRecord record = data.Records[data.Records.Count - i - 1];
            GameObject item = Instantiate(Resources.Load("Prefabs/Room/jieSuan/Image_Item", typeof(GameObject)), content) as GameObject;
            // The total covers every record. After the loop it sets the header's sign and font.
            sum += record.WinLossChip;
            string winLossTypeName = null;
            // WinType picks the family of label, and a positive WinLossChip picks the winning
            // side. For example, WinType 1 with chip -8 gives "点炮". A zero chip counts as losing.
            // A WinType outside 1–8 leaves the label null, which string concatenation later treats
            // as empty.
            if(record.WinType == 1 && record.WinLossChip > 0)
            {
                winLossTypeName = "胡";
            }
            else if (record.WinType == 1)
            {
                winLossTypeName = "点炮";
            }
            else if (record.WinType == 2 && record.WinLossChip > 0)
            {
                winLossTypeName = "自摸";
            }
            else if (record.WinType == 2)
            {
                winLossTypeName = "被自摸";
            }
            else if (record.WinType == 3)
            {
                if (record.WinLossChip > 0)
                {
                    winLossTypeName = "下雨";
                }
                else
                {
                    winLossTypeName = "被下雨";
                }
            }
            else if (record.WinType == 4 || record.WinType == 5)
            {
                if (record.WinLossChip > 0)
                {
                    winLossTypeName = "刮风";
                }
                else
                {
                    winLossTypeName = "被刮风";
                }
            }
            else if (record.WinType == 6)
            {
                winLossTypeName = "退税";
            }
            else if (record.WinType == 7)
            {
                winLossTypeName = "查花猪";
            }
            else if (record.WinType == 8)
            {
                winLossTypeName = "查大叫";
            }

            // These flags override the label in order, so when several are set, IsGangHu wins over
            // IsEarthWin, and IsEarthWin wins over IsSkyWin.
            if (record.IsSkyWin)
            {
                winLossTypeName = "天胡";
            }
            if (record.IsEarthWin)
            {
                winLossTypeName = "地胡";
            }
            if(record.IsGangHu)
            {
                winLossTypeName = "杠胡";
            }

            // Starts from the card type name. Each extra is appended with a leading space.
            StringBuilder sb = new StringBuilder(Tools.CardTypeName(record.CardType));
            if(record.IsGrabThree)
            {
                sb.Append(" 抢杠胡");
            }
            if (record.IsAfterThree)
            {
                // The same IsAfterThree flag reads as 杠上开花 on a self-draw (WinType 2) and as 呼叫转移
                // otherwise.
                if(record.WinType == 2)
                {
                    sb.Append(" 杠上开花");
                }
                else
                {
                    sb.Append(" 呼叫转移");
                }
            }

            if(record.GangCount > 0)
            {
                sb.Append(" " + record.GangCount + "根");
            }

            // Parentheses are added only when there is detail text. For example, "自摸" with detail
            // "X 2根" becomes "自摸(X 2根)".
            item.transform.Find("Text_1").GetComponent<Text>().text = sb.Length > 0 ? winLossTypeName + "(" + sb + ")" : winLossTypeName;
            item.transform.Find("Text_2").GetComponent<Text>().text = record.WinLossMulti + "番";
            item.transform.Find("Text_3").GetComponent<Text>().text = record.WinLossChip + "分";
            string otherEDesc = "";
            // Three opponents, or a negative first seat id, is shown as all three others; an
            // empty OtherSeatId names no one.
            if(record.OtherSeatId.Count == 3 || record.OtherSeatId.Count > 0 && record.OtherSeatId[0] < 0)
            {
                otherEDesc = "三家";
            }
            else if (record.OtherSeatId.Count > 1)
            {
                // With two seat ids the names are joined with no separator, for example "下家对家".
                for (int j = 0; j < record.OtherSeatId.Count; j++)
                {
                    // The server seat is converted relative to this player's seat. Any result
                    // other than Seat_2, Seat_3 or Seat_4 is labelled 自己.
                    SeatType otherType = (SeatType)Tools.ConvertServerSeatToClientSeat(record.OtherSeatId[j], RoomController.roomConfig.SelfInServerSeatId);
                    if (otherType == SeatType.Seat_2)
                    {
                        otherEDesc += "下家";
                    }
                    else if (otherType == SeatType.Seat_3)
                    {
                        otherEDesc += "对家";
                    }
                    else if (otherType == SeatType.Seat_4)
                    {
                        otherEDesc += "上家";
                    }
                    else
                    {
                        otherEDesc += "自己";
                    }
                }
            }
            else if (record.OtherSeatId.Count == 1)
            {
                SeatType otherType = (SeatType)Tools.ConvertServerSeatToClientSeat(record.OtherSeatId[0], RoomController.roomConfig.SelfInServerSeatId);
                if (otherType == SeatType.Seat_2)
                {
                    otherEDesc = "下家";
                }
                else if (otherType == SeatType.Seat_3)
                {
                    otherEDesc = "对家";
                }
                else if (otherType == SeatType.Seat_4)
                {
                    otherEDesc = "上家";
                }
                else
                {
                    otherEDesc = "自己";
                }
            }
            item.transform.Find("Text_4").GetComponent<Text>().text = otherEDesc;
        }

        transform.Find("Image_BG/TopLabel/Text_FenDing").GetComponent<Text>().text = maxFengDing + "番封顶";

        // Zero takes the non-negative branch and shows "+0" in the jiesuan_2_1 font. A negative
        // sum already carries its minus sign.
        if (sum < 0)
        {
            transform.Find("Image_BG/TopLabel/Text_DanQianShuYin").GetComponent<Text>().text = sum + "";
            transform.Find("Image_BG/TopLabel/Text_DanQianShuYin").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
        }
        else
        {
            transform.Find("Image_BG/TopLabel/Text_DanQianShuYin").GetComponent<Text>().text = "+" + sum;
            transform.Find("Image_BG/TopLabel/Text_DanQianShuYin").GetComponent<Text>().font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_2_1") as Font;
        }
    }

    public void OnBtnCloseClicked()
    {
        Destroy(this.gameObject);
    }

    public void OnBtnLiShiJieSuanClicked()
    {
        ProcCtsReqHistoryInfo data = new ProcCtsReqHistoryInfo();
        data.ui = 1;
        // The panel closes right after sending, without waiting for the reply.
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_REQ_HISTORY_INFO, data);
        Destroy(this.gameObject);
    }
}
