/*
 * Fills a history list from ProcStcHistoryInfo. It starts with a title row for the whole span and
 * four total rows. Each round then adds a title row and one row per player. Each player's chips
 * are summed into the totals by their position in the round's list. Closing destroys the whole
 * panel object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiShiJieSuanPanel : BaseView
{
    public override void Start()
    {
        GetButton("Image_BG/Button_Close", OnBtnClosedClicked, true);
    }

    public void InitDetailInfo(protobean.ProcStcHistoryInfo data)
    {
        #region 区块
        Transform infoContent = transform.Find("Image_BG/Scroll View/Viewport/Content");
        // Clearing first lets InitDetailInfo be called again without duplicate rows.
        Tools.RemoveAndDestroyAllChildren(infoContent);
        GameObject rowTitle = GameObject.Instantiate(Resources.Load("Prefabs/Room/JieSuan/Image_Title_LiShi_Red", typeof(GameObject)), infoContent) as GameObject;
        // historyInfo needs at least one entry, because the title reads the last entry's count
        // position and timestamp.
        rowTitle.transform.Find("Text").GetComponent<Text>().text = ">>总结算-第 1 - " + data.historyInfo.Count + " 局"+
            Tools.GetTime(data.historyInfo[data.historyInfo.Count-1].timeStamp).ToString("yyyy-MM-dd HH:mm")+"<<";

        //头部总计
        GameObject[] totalGo = new GameObject[4];
        // The four total rows are created before any round so they sit right under the title;
        // their scores are written after the loop. Odd rows get a faint white tint.
        for (int i = 0; i < 4; ++i)
        {
            totalGo[i] = GameObject.Instantiate(Resources.Load("Prefabs/Room/JieSuan/Image_Item_LiShi_Gray", typeof(GameObject)), infoContent) as GameObject;
            
            if (i % 2 == 1)
            {
                totalGo[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
            }
        }

        //每局
        int[] total_fen_array = new int[4];
        for (int i = 0; i < data.historyInfo.Count; i++)
        {
            // Rounds are read from the end of historyInfo back to the start, so the last entry is
            // listed first.
            protobean.GameCountInfo countInfo = data.historyInfo[data.historyInfo.Count - i - 1];

            GameObject rowItem = GameObject.Instantiate(Resources.Load("Prefabs/Room/JieSuan/Image_Title_LiShi_Red", typeof(GameObject)), infoContent) as GameObject;
            
            rowItem.transform.Find("Text").GetComponent<Text>().text =
                ">>" + RoomController.GetTableName() + "-第" + countInfo.Count + "局 " + Tools.GetTime(countInfo.timeStamp).ToString("yyyy-MM-dd HH:mm")+"<<";

            for (int j = 0; j < countInfo.infoList.Count; j++)
            {
                // The name comes from the live player if one is found. Otherwise it comes from a
                // playersUidUserdataDict entry with the same Uid, and the last match wins. With no
                // match the prefab's name text stays.
                Player player = RoomGameController.instance.roomController.GetPlayerByUid(countInfo.infoList[j].uid);
                
                GameObject goItem = GameObject.Instantiate(Resources.Load("Prefabs/Room/JieSuan/Image_Item_LiShi_Gray", typeof(GameObject)), infoContent) as GameObject;

                if (player!=null)
                {
                    goItem.transform.Find("Text_Name").GetComponent<Text>().text = player.gameData.Name;
                    totalGo[j].transform.Find("Text_Name").GetComponent<Text>().text = player.gameData.Name;
                }
                else
                {
                    for (int k = 0; k < RoomController.playersUidUserdataDict.Count; k++)
                    {
                        if (RoomController.playersUidUserdataDict[k].Uid == countInfo.infoList[j].uid)
                        {
                            goItem.transform.Find("Text_Name").GetComponent<Text>().text = RoomController.playersUidUserdataDict[k].Name;
                            totalGo[j].transform.Find("Text_Name").GetComponent<Text>().text = RoomController.playersUidUserdataDict[k].Name;
                        }
                    }
                }
                
               
                goItem.transform.Find("Text_Fen").GetComponent<Text>().text = countInfo.infoList[j].WinLossChip.ToString() + "分";
               
                // Position j is the total slot, so each round must list at most four players in
                // the same order. Example: chips 5 and -3 at position 1 in two rounds give a total
                // of 2.
                total_fen_array[j] += countInfo.infoList[j].WinLossChip;

                if (j % 2 == 1)
                {
                    goItem.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                }
            }
        }
       
        //头部总计
        for (int i = 0; i < 4; ++i)
        {
            totalGo[i].transform.Find("Text_Fen").GetComponent<Text>().text = total_fen_array[i].ToString() + "分";
        }
        #endregion
    }

   

    #region 按钮点击事件
    public void OnBtnClosedClicked()
    {
        GameObject.Destroy(this.gameObject);
    }
    #endregion



}
