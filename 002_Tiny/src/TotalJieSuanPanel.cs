/*
 * Builds the end-of-session totals panel. Start looks up its texts and wires the share and close
 * buttons. OnData takes a history message, sums each uid's WinLossChip over every round, and adds
 * one row per uid. Each row takes its name and avatar from the live room player or from the stored
 * user list. The panel also shows the last round's time and the table type name. Share saves a
 * screenshot and hands its path to App2UnityController after a one-second coroutine delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

class TotalJieSuanPanel : BaseView
{
    Text textRoomType;
    Text textTime;
    Button btnShare;

    /// <summary>
    /// OnData indexes this directly with RoomController.roomConfig.Gametype. Index 0 is an empty
    /// string, and several indices repeat the same label.
    /// </summary>
    public static string[] tableTypeName = { "", "血战到底", "血流成河", "血流成河", "血战到底", "TableType5", "血战到底", "血战到底" };

    public override void Start()
    {
        textRoomType = GetText("Image_BG/Text_Type");
        textTime = GetText("Image_BG/Text_Time");
        btnShare = GetButton("Image_BG/Button_Share", OnBtnShareClicked);
        GetButton("Image_BG/Button_Close", OnBtnCloseClicked);

    }

    public override void OnData(object data1)
    {
        protobean.ProcStcHistoryInfo data = data1 as protobean.ProcStcHistoryInfo;
        if (data == null)
            return;
        // Running total per uid across all rounds. For example, a uid with WinLossChip 5, -3 and
        // 10 in three rounds ends at 12.
        Dictionary<int, int> dict = new Dictionary<int, int>();
        //每一局结算
        for (int i = 0; i < data.historyInfo.Count; i++)
        {
            var gameCountInfo = data.historyInfo[i];
            //玩家信息
            for (int j = 0; j < gameCountInfo.infoList.Count; j++)
            {
                // The first time a uid appears it is seeded with 0, so the += below works.
                if (!dict.ContainsKey(gameCountInfo.infoList[j].uid))
                    dict.Add(gameCountInfo.infoList[j].uid, 0);

                dict[gameCountInfo.infoList[j].uid] += gameCountInfo.infoList[j].WinLossChip;
            }
        }

		Transform UserItemContentPrefab = this.transform.Find("Image_BG/Scroll View/Viewport/Content");
		GameObject UserItemPrefab = Resources.Load<GameObject>("Prefabs/Room/totaljisuanpanel/Image_Item_Total");
        // One row is added per distinct uid, in dictionary enumeration order rather than seat
        // order.
        foreach (var pair in dict)
        {
            GameObject go = GameObject.Instantiate(UserItemPrefab, UserItemContentPrefab);
            // Data from a player still in the room controller is used first. Null sends the row to
            // the stored-user fallback below.
            Player player = RoomGameController.instance.roomController.GetPlayerByUid(pair.Key);
            Text text_Num = go.transform.Find("Text_Num").GetComponent<Text>();
            if (player != null)
            {
                go.transform.Find("Text_Name").GetComponent<Text>().text = player.gameData.Name;
                text_Num.text = pair.Value.ToString();

                if (player.gameData.PicUrl.Length > 0)
                    AsyncImageDownload.Instance.SetAsyncImage(player.gameData.PicUrl, go.transform.Find("Image_HeadIcon").GetComponent<Image>());

                // The local player's row gets a different background sprite.
                if (player.gameData.Uid == RoomController.mySelf.gameData.Uid)
                {
                    go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Room/totaljisuanpanel/img_item_myself");
                }
            }
            else
            {
                // Every stored entry whose Uid matches fills the row. If none matches, the row
                // keeps the prefab's default name and number.
                int index = 0;
                for (; index < RoomController.playersUidUserdataDict.Count; index++)
                {
                    if (RoomController.playersUidUserdataDict[index].Uid == pair.Key)
                    {
                        go.transform.Find("Text_Name").GetComponent<Text>().text = RoomController.playersUidUserdataDict[index].Name;
                        text_Num.text = pair.Value.ToString();
                        if (RoomController.playersUidUserdataDict[index].HeadUrl.Length > 0)
                            AsyncImageDownload.Instance.SetAsyncImage(RoomController.playersUidUserdataDict[index].HeadUrl, go.transform.Find("Image_HeadIcon").GetComponent<Image>());
                    }
                }
            }
            // Negative totals switch the number to the jiesuan_1_1 font from the font bundle. Zero
            // and positive totals keep the prefab font.
            if (pair.Value < 0)
            {
                text_Num.font = ABManager.ins.LoadPrefab(UIConst.FONTS_URL, "jiesuan_1_1") as Font;
            }
        }

        // The time shown is the last round's timeStamp, formatted as year-month-day hour:minute.
        GetText("Image_BG/Text_Time").text = Tools.GetTime(data.historyInfo[data.historyInfo.Count - 1].timeStamp).ToString("yyyy-MM-dd HH:mm");
        GetText("Image_BG/Text_Type").text = tableTypeName[RoomController.roomConfig.Gametype];

    }


    void OnBtnShareClicked()
    {
        string path = Tools.CaptureScreenPng("screenShotPng.png");
        AudioManager.ins.PlayCommon("103_screenshot");

        StartCoroutine(ShareImageToWechat(path));
    }

    /// <summary>
    /// The coroutine runs on this panel, so it stops if the panel's GameObject is destroyed or
    /// deactivated during the wait.
    /// </summary>
    IEnumerator ShareImageToWechat(string path)
    {
        yield return new WaitForSeconds(1.0f);
        App2UnityController.instance.SendWechatShareImage(path);
    }

    public void OnBtnCloseClicked()
    {
        // Closing goes through OnDestroy, which only calls BaseView's OnDestroy.
        OnDestroy();
    }

    public void OnDestroy()
    {
        base.OnDestroy();
    }
}
