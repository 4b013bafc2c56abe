/*
 * Owns the room screen's panels and is reached through the static instance. Start finds the fixed
 * child panels, attaches their controller components and subscribes to the ROOM_SHOW_MSG event, so
 * show and hide calls made before Start would find null fields. Panels for results, records,
 * history, total results, dissolve votes and popups are instead found by child name, or
 * instantiated from Resources under this transform and renamed so that the next Find reuses them.
 * A missing controller is added at that point. The playback bar is loaded once from an asset
 * bundle and drives Time.timeScale for speed changes, pausing and resuming.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoomPanelUIManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static RoomPanelUIManager instance;
    private GameObject operatePanel;
    private GameObject jieSuanPanel;
    private GameObject dingQuePanel;
    private GameObject huan3ZhangPanel;
    private Transform topBarPanel;
    private GameObject readyPanel;

    private GameObject playBackUI;
    private Button btnAddSpeed, btnReduceSpeed, btnPause, btnUnPause, btnRestore;
    private Transform imgSpeed;

    /// <summary>
    /// Speed to return to after Pause; SetSpeedImage updates it on every speed change, but Pause
    /// itself never does.
    /// </summary>
    private float lastTimeScale = 1;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        operatePanel = transform.Find("OperatePanel").gameObject;
        // The added components' Start does not run within this call, which is why OperatePanel
        // also initialises its buttons on demand.
        operatePanel.AddComponent<OperatePanel>();
        dingQuePanel = transform.Find("DingQuePanel").gameObject;
        dingQuePanel.AddComponent<DingQuePanel>();
        huan3ZhangPanel = transform.Find("Huan3ZhangPanel").gameObject;
        huan3ZhangPanel.AddComponent<Huan3ZhangController>();
        topBarPanel = transform.Find("TopBar");
        topBarPanel.gameObject.AddComponent<TopBarPanel>();
        readyPanel = transform.Find("ReadyPanel").gameObject;
        readyPanel.AddComponent<ReadyPanel>();
        
        EC.AddListener(EventList.ROOM_SHOW_MSG, ShowMsgAction);

    }

    void OnDestroy()
    {
        // Unsubscribes so the event no longer reaches this destroyed object.
        EC.RemoveListener(EventList.ROOM_SHOW_MSG);
    }

    #region Function

    /// <summary>
    /// 显示操作按钮
    /// </summary>
    /// <param name="operateValues"></param>
    public void ShowOperateBtns(List<protobean.ProWaitActionBean> operateValues)
    {
        // Activated first because OperatePanel.HideOperatePanel deactivates this same object after
        // each claim.
        operatePanel.SetActive(true);
        operatePanel.GetComponent<OperatePanel>().ShowOperateBtns(operateValues);
    }

    public void HideOperatePanel()
    {
        operatePanel.SetActive(false);
    }

    public void ShowJieSuanPanel(protobean.ProStcGameEnd data)
    {
        // Blurs the scene through the main camera Animator's "blur" flag; HideJieSuanPanel clears
        // the flag again.
        Camera.main.GetComponent<Animator>().SetBool("blur", true);
        Transform jieSuanTran = this.transform.Find("JieSuanPanel");
        GameObject jieSuanGo = null;
        if (jieSuanTran != null)
        {
            jieSuanGo = jieSuanTran.gameObject;
        }
        if (jieSuanGo == null)
        {
            // Created only when no child named JieSuanPanel exists; the rename drops Unity's
            // "(Clone)" suffix so that later Find calls match.
            jieSuanGo = Instantiate(Resources.Load("Prefabs/Room/JieSuan/JieSuanPanel", typeof(GameObject)), this.transform) as GameObject;
            jieSuanGo.name = "JieSuanPanel";
        }
        jieSuanGo.GetComponent<Animator>().SetTrigger("Shake");
        var jieSuanPanel = jieSuanGo.GetComponent<JieSuanPanel>();
        if (jieSuanPanel == null)
        {
            jieSuanPanel = jieSuanGo.AddComponent<JieSuanPanel>();
        }
        // InitInfo runs on every call, so showing results again refills the same panel object
        // while it still exists.
        jieSuanPanel.InitInfo(data);
        jieSuanGo.SetActive(true);
    }

    public void HideJieSuanPanel()
    {
        Transform jieSuanTran = this.transform.Find("JieSuanPanel");
        if (jieSuanTran != null)
        {
            // Destroyed rather than hidden, so each result screen starts again from the prefab.
            Destroy(jieSuanTran.gameObject);
        }

        Camera.main.GetComponent<Animator>().SetBool("blur", false);
        // Closing the result screen also resets the game table through RoomGameController.
        RoomGameController.instance.roomController.ResetGameTable();
    }

    public void ShowDingQuePanel()
    {
        dingQuePanel.SetActive(true);
        dingQuePanel.GetComponent<DingQuePanel>().ShowDingQuePanel();
    }

    public void HideDingQuePanel()
    {
        dingQuePanel.SetActive(false);
    }

    public void OnDingQueSuccess(SeatType seat)
    {
        // Seat_1 hides the whole bottom view, while any other seat hides only that seat's image.
        if (seat == SeatType.Seat_1)
        {
            dingQuePanel.GetComponent<DingQuePanel>().HideBottomView();
        }
        else
        {
            dingQuePanel.GetComponent<DingQuePanel>().HideImageSeat(seat);
        }
    }


    public void ShowHuan3ZhangPanel()
    {
        huan3ZhangPanel.SetActive(true);
        // The controller is enabled together with the panel and disabled again in
        // HideHuan3ZhangPanel; suggestions are then requested through its static instance.
        huan3ZhangPanel.GetComponent<Huan3ZhangController>().enabled = true;
        Huan3ZhangController.instance.SuggestHuan3ZhangCards();
    }

    public void HideHuan3ZhangPanel()
    {
        huan3ZhangPanel.SetActive(false);
        huan3ZhangPanel.GetComponent<Huan3ZhangController>().enabled = false;
    }


    public void ShowWeChatInviteBtn()
    {
        topBarPanel.Find("Button_WeChatInvite").gameObject.SetActive(true);
    }

    public void HideWeChatInviteBtn()
    {
        topBarPanel.Find("Button_WeChatInvite").gameObject.SetActive(false);
    }

    /// <summary>
    /// 对局流水
    /// </summary>
    /// <param name="data"></param>
    public void ShowDuiJuLiuShuiPanel(protobean.ProStcReqWinLossRecord data, int maxFenDing)
    {
        // Found by name, or instantiated and renamed to DuiJuPanel; no SetActive call is made
        // here.
        Transform duijuTran = this.transform.Find("DuiJuPanel");
        GameObject jieSuanGo = null;
        if (duijuTran != null)
        {
            jieSuanGo = duijuTran.gameObject;
        }
        if (jieSuanGo == null)
        {
            jieSuanGo = Instantiate(Resources.Load("Prefabs/Room/JieSuan/DuiJuPanel", typeof(GameObject)), this.transform) as GameObject;
            jieSuanGo.name = "DuiJuPanel";
        }
        var jieSuanPanel = jieSuanGo.GetComponent<DuiJuJieLiuShuiPanel>();
        if (jieSuanPanel == null)
        {
            jieSuanPanel = jieSuanGo.AddComponent<DuiJuJieLiuShuiPanel>();
        }
        jieSuanPanel.InitDetailInfo(data, maxFenDing);
    }

    /// <summary>
    /// 历史结算
    /// </summary>
    /// <param name="data"></param>
    public void ShowLiShiJieSuanPanel(protobean.ProcStcHistoryInfo data)
    {
        Transform lishiTran = this.transform.Find("LiShiJieSuanPanel");
        GameObject lishiGo = null;
        if (lishiTran != null)
        {
            lishiGo = lishiTran.gameObject;
        }
        else
        {
            lishiGo = Instantiate(Resources.Load("Prefabs/Room/JieSuan/LiShiJieSuanPanel", typeof(GameObject)), this.transform) as GameObject;
            lishiGo.name = "LiShiJieSuanPanel";
        }
        var lishiPanel = lishiGo.GetComponent<LiShiJieSuanPanel>();
        if (lishiPanel == null)
        {
            lishiPanel = lishiGo.AddComponent<LiShiJieSuanPanel>();
        }
        lishiPanel.InitDetailInfo(data);
    }

    /// <summary>
    /// 总结算
    /// </summary>
    /// <param name="data"></param>
    public void ShowTotalJieSuanPanel(protobean.ProcStcHistoryInfo data)
    {
        // The lookup name and the name given on creation are both the lowercase
        // "totaljisuanpanel", so they match each other.
        Transform totalTran = this.transform.Find("totaljisuanpanel");
        GameObject totalGo = null;
        if (totalTran != null)
        {
            totalGo = totalTran.gameObject;
        }
        else
        {
            totalGo = Instantiate(Resources.Load("Prefabs/Room/totaljisuanpanel/totaljisuanpanel", typeof(GameObject)), this.transform) as GameObject;
            totalGo.name = "totaljisuanpanel";
        }
        var totalPanel = totalGo.GetComponent<TotalJieSuanPanel>();
        if (totalPanel == null)
        {
            totalPanel = totalGo.AddComponent<TotalJieSuanPanel>();
        }
        totalPanel.OnData(data);
    }

    /// <summary>
    /// Each call makes a new popup, given a PopWindowSmallPanel when the prefab has none of its own.
    /// </summary>
    public void ShowPopupWindowSmallPanel(string content, System.Action okAction, string okBtnString, System.Action cancelAction = null, string cancelBtnString = null, string title = "提示")
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/Room/PopWindowSmallPanel", typeof(GameObject)), this.transform) as GameObject;
        var popup = go.GetComponent<PopWindowSmallPanel>();
        if (popup == null)
        {
            popup = go.AddComponent<PopWindowSmallPanel>();
        }
        popup.OnInitInfo(content, okAction, okBtnString, cancelAction, cancelBtnString, title);
    }

    public void ShowJieSanWindow(int uid, int remainTime = 120)
    {
        // Keeps at most one dissolve window: an existing JieSanPanel child is reactivated and
        // re-initialised with the new uid and time rather than adding a second one.
        Transform jiesanTran = this.transform.Find("JieSanPanel");
        GameObject jieSanGo = null;
        if (jiesanTran == null)
        {
            jieSanGo = Instantiate(Resources.Load("Prefabs/Room/JieSanPanel", typeof(GameObject)), this.transform) as GameObject;
            jieSanGo.name = "JieSanPanel";
        }
        else
        {
            jieSanGo = jiesanTran.gameObject;
        }
        jieSanGo.SetActive(true);

        var jiesanPanel = jieSanGo.GetComponent<JieSanPanel>();
        if (jiesanPanel == null)
        {
            jiesanPanel = jieSanGo.AddComponent<JieSanPanel>();
        }
        jiesanPanel.InitInfo(uid, remainTime);
    }

    public void OnJieSanResponse(int seatId, bool isAgree)
    {
        // A vote that arrives when there is no JieSanPanel child, or when that child lacks the
        // component, is dropped.
        Transform jieSanGo = this.transform.Find("JieSanPanel");
        if (jieSanGo != null)
        {
            JieSanPanel jieSan = jieSanGo.GetComponent<JieSanPanel>();
            if (jieSan != null)
            {
                jieSan.OnPlayerResponse(seatId, isAgree);
            }
        }
    }

    public void ShowMsgAction(object o)
    {
        // A payload that is not a string becomes null here and, like an empty string, shows
        // nothing.
        string content = o as string;
        if (string.IsNullOrEmpty(content))
            return;
        ShowMsgTip(content);
    }

    /// <summary>
    /// The tip panel is reused by name, but it is destroyed after time seconds of scaled game
    /// time. A new tip inside that window changes the text, and the earlier Destroy
    /// still ends it on schedule.
    /// </summary>
    public void ShowMsgTip(string content, float time = 1f)
    {
        if (string.IsNullOrEmpty(content))
            return;
        Transform tipTran = this.transform.Find("TipMsgPanel");
        GameObject tipGo = null;
        if (tipTran == null)
        {
            tipGo = Instantiate(Resources.Load("Prefabs/Room/TipMsgPanel", typeof(GameObject)), this.transform) as GameObject;
            // Also assigned in this branch so that the text lookup below works on a new object as
            // well as on a reused one.
            tipTran = tipGo.transform;
            tipGo.name = "TipMsgPanel";
        }
        else
        {
            tipGo = tipTran.gameObject;
        }

        tipTran.Find("Text").GetComponent<Text>().text = content;
        Destroy(tipGo, time);
    }

    public void ShowPlayBackUI()
    {
        // Reuses the bar made by an earlier call; only the first call that finds the prefab
        // creates and wires it.
        if (playBackUI)
        {
            playBackUI.SetActive(true);
        }
        else
        {
            // The bundle is registered in ABManager under its relative name, so later calls take
            // it from there instead of reading the file again.
            if (!ABManager.ins.ContainKey(UIConst.ROOT_URL + "playback.assetbundle"))
            {
                //User assetBundle 
                string path = "";
                // Mobile platforms read from persistentDataPath and other platforms from
                // streamingAssetsPath, each followed by UIConst.ROOT_URL and the bundle file name.
                if (Application.isMobilePlatform)
                {
                    path = Application.persistentDataPath + "/" + UIConst.ROOT_URL + "playback.assetbundle";
                }
                else
                {
                    path = Application.streamingAssetsPath + "/" + UIConst.ROOT_URL + "playback.assetbundle";
                }
                Debug.Log("加载路径=" + path);
                AssetBundle ab = AssetBundle.LoadFromFile(path);
                ABManager.ins.AddAssetBundle(UIConst.ROOT_URL + "playback.assetbundle", ab);

            }
            Object playUIPrefab =  ABManager.ins.LoadPrefab(UIConst.ROOT_URL + "playback.assetbundle", "playBackPanel");
            if (playUIPrefab)
            {
                playBackUI = Instantiate(playUIPrefab, this.transform) as GameObject;
                btnAddSpeed = playBackUI.transform.Find("btnAdd").GetComponent<Button>();
                btnReduceSpeed = playBackUI.transform.Find("btnReduce").GetComponent<Button>();
                btnPause = playBackUI.transform.Find("btnPause").GetComponent<Button>();
                btnUnPause = playBackUI.transform.Find("btnUnPause").GetComponent<Button>();
                btnRestore = playBackUI.transform.Find("btnRestore ").GetComponent<Button>();
                imgSpeed = playBackUI.transform.Find("imageSpeed");

                // The bar starts unpaused, with Pause visible and the resume button hidden.
                btnPause.gameObject.SetActive(true);
                btnUnPause.gameObject.SetActive(false);
                AddPlayBackListener();
            }
            // 初始化值
            SetSpeedImage(1);
        }
    }

    private void AddPlayBackListener()
    {
        // btnUnPause is wired to ReStore, which resumes, and btnRestore to RePlay, which starts
        // over.
        btnAddSpeed.onClick.AddListener(AddSpeed);
        btnReduceSpeed.onClick.AddListener(ReduceSpeed);
        btnPause.onClick.AddListener(Pause);
        btnUnPause.onClick.AddListener(ReStore);
        btnRestore.onClick.AddListener(RePlay);
    }

    /// <summary>
    /// Removes exactly the handlers that AddPlayBackListener adds.
    /// </summary>
    private void RemovePlayBackListener()
    {
        btnAddSpeed.onClick.RemoveListener(AddSpeed);
        btnReduceSpeed.onClick.RemoveListener(ReduceSpeed);
        btnPause.onClick.RemoveListener(Pause);
        btnUnPause.onClick.RemoveListener(ReStore);
        btnRestore.onClick.RemoveListener(RePlay);
    }

    //加速
    private void AddSpeed()
    {
        // Steps up by one whole speed and clamps the result to 1–4: 1 gives 2, 4 stays 4, and 0.5
        // gives 1.5, which floors to 1.
        var temp = Time.timeScale + 1;
        Time.timeScale = temp;
        // 1~4 倍速
        Time.timeScale = Mathf.FloorToInt(Mathf.Clamp(temp,1,4));
        SetSpeedImage(Time.timeScale);
    }

    //减速 
    private void ReduceSpeed()
    {
        // Above 1 it steps down by one (3 gives 2, and 1.5 gives 1 after clamping); at 1 or below
        // it drops to half speed, so repeated presses stay at 0.5.
        if (Time.timeScale > 1)
        {
            var temp = Time.timeScale - 1;
            Time.timeScale = temp;
            // 1~4 倍速
            Time.timeScale = Mathf.FloorToInt(Mathf.Clamp(temp, 1, 4));
        }
        else
        {
            Time.timeScale = 0.5f;
        }
        SetSpeedImage(Time.timeScale);

    }

    private void SetSpeedImage(float value)
    {
        // Records the chosen speed for ReStore; Pause never calls this, so resuming returns to the
        // speed set before pausing.
        lastTimeScale = value;
        for (int i = 0; i < imgSpeed.childCount; i++)
        {
            var child = imgSpeed.GetChild(i);
            // Shows only the child named after the speed's string form, such as "2" or "0.5"; a
            // speed with no matching child leaves all of them hidden.
            child.gameObject.SetActive(child.name == value.ToString());
        }
    }

    //暂停
    private void Pause()
    {
        Time.timeScale = 0;
        // Pause and ReStore swap which of the two buttons is shown, so only one is visible at a
        // time.
        btnPause.gameObject.SetActive(false);
        btnUnPause.gameObject.SetActive(true);
    }

    private void ReStore()
    {
        Time.timeScale = lastTimeScale;
        btnPause.gameObject.SetActive(true);
        btnUnPause.gameObject.SetActive(false);
    }

    private void RePlay()
    {
        // Does nothing when RoomGameController's object has no PlaybackBehaviour.
        var ctrl = RoomGameController.instance.GetComponent<PlaybackBehaviour>();
        if(ctrl)
        {
            ctrl.RePlay();
        }
    }

    #endregion
}
