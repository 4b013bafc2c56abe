/*
 * Builds the per-round score table. OnData receives a list of rounds, each a list of per-player
 * entries. Start then finds the scroll content and calls InitData, so if no list has arrived by
 * then, nothing is built. InitData adds a totals row first, then one row per round with one player
 * cell each. While doing so it sums every player's score by column into totalList, and it fills
 * the totals row last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LiuShuiCtrl : BaseView
{
    GameObject container;
    Button close;

    List<List<S2CLiuShui>> liushuiList = null;

    public override void Start()
    {
        base.Start();

        close = GetButton("bg/close", OnClose);

        container = GetGameObject("ScrollView/Viewport/Content","");

        InitData();
    }

    void InitData()
    {
        if (liushuiList != null)
        {
            RectTransform itemTran = null;
            int countAll = liushuiList.Count;//总共一行
            int tran2Zero = countAll * 110 / 2 - 50;//将到0点那一排
            int tran2ZeroLin = -500;


            //生成的是1到0点一排的分数
            GameObject prefabTongJi = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "liushuiitem");
            prefabTongJi.transform.SetParent(container.transform);
            // Swapping these two sprites marks this row as the totals row instead of a numbered
            // round.
            ABManager.ins.SetModuleIcon(prefabTongJi.transform.Find("xuhao").GetComponent<Image>(), uiData.shortAssetbundle, "img_zongjiesuan");

            ABManager.ins.SetModuleIcon(prefabTongJi.transform.Find("itembg").GetComponent<Image>(), uiData.shortAssetbundle, "img_zongjiesuan_di");

            List<S2CLiuShui> totalList = new List<S2CLiuShui>();


            for (int i = 0; i < liushuiList.Count; i++)
            {
                //第X盘
                GameObject prefab = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "liushuiitem");
                LiuShuiItem control = prefab.AddComponent<LiuShuiItem>();
                control.SetNum((i + 1).ToString());
                // A round with no entries gets no recordId, so its replay button does nothing.
                if (liushuiList[i].Count > 0)
                {
                    control.recordId = liushuiList[i][0].recordId;
                }
                prefab.transform.SetParent(container.transform);

                //浮窗查看按钮
                prefab.transform.Find("btn_replay").gameObject.SetActive(true);

                List<S2CLiuShui> tempLSList = liushuiList[i];
                for (int j = 0; j < tempLSList.Count; j++)
                {
                    GameObject prefab2 = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "liushuiheaditem");
                    LiuShuiHeadItem control2 = prefab2.AddComponent<LiuShuiHeadItem>();
                    prefab2.transform.SetParent(prefab.transform);
                    itemTran = prefab2.GetComponent<RectTransform>();
                    // Cells are spaced 280 apart from -500, e.g. j = 2 gives x = 60.
                    itemTran.anchoredPosition = new Vector2(tran2ZeroLin + j * 280, 0);
                    control2.SetHeadData(tempLSList[j]);

                    // The first round decides the players and their order in the totals. Later
                    // rounds are added by index, so they must list the same players in the same
                    // order and no more of them.
                    if (i == 0)
                    {

                        // Only identity fields are copied, so the first round's score is added
                        // once below rather than also carried over as the starting value.
                        S2CLiuShui lls = new S2CLiuShui();
                        lls.nick = tempLSList[j].nick;
                        lls.uid = tempLSList[j].uid;
                        lls.icon = tempLSList[j].icon;
                        totalList.Add(lls);

                    }
                    // For example, scores of 10, -4 and 6 across three rounds give a total of 12.
                    totalList[j].num += tempLSList[j].num;
                }


            }

            for (int i = 0; i < totalList.Count; i++)
            {
                GameObject prefab = ABManager.ins.LoadInstantiatePrefab(uiData.shortAssetbundle, "liushuiheaditem");
                LiuShuiHeadItem control = prefab.AddComponent<LiuShuiHeadItem>();
                prefab.transform.SetParent(prefabTongJi.transform);
                itemTran = prefab.GetComponent<RectTransform>();
                itemTran.anchoredPosition = new Vector2(tran2ZeroLin + i * 280, 0);
                control.SetHeadData(totalList[i]);
            }
        }

    }

    public override void OnData(object data)
    {
        base.OnData(data);
        // Data of any other type leaves the list null, and InitData then builds nothing.
        liushuiList = data as List<List<S2CLiuShui>>;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnClose()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
}

public class LiuShuiDataLogic
{
    public LiuShuiDataLogic()
    {

    }
}
