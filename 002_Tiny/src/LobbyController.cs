/*
 * Runs the lobby screen. Start looks up child buttons and texts by path, points them at handlers
 * that open panels through UIManager, fills the name, ID and gem labels from
 * RoleManager.ins.roleInfo, spawns a player model you can rotate by dragging, and schedules the
 * first server requests. Each coroutine posts a uid/token payload with WWW to Common.server_ip
 * plus an endpoint. Each writes what comes back into the RoleManager or ConfigManager singletons.
 * Rejoining a room from the server's answer or from an invitation ends in
 * CreateRoomDataLogic.ins.GetServerIpList with a room id. The listeners and callbacks set in Start
 * are cleared again in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The UI fields below are only assigned in Start, so none of the handlers can run before Start has
/// finished.
/// </summary>
public class LobbyController : BaseView
{  
    /// <summary>
    /// The new modifier hides a BaseView member of the same name, so this class reads and writes
    /// its own field, not the inherited one.
    /// </summary>
    private new Button systemSet;        //系统设置
    private Button feedback;        //意见反馈    
    private Button mail;         //邮件
    /// <summary>
    /// CheckRedDot turns this on when the four unread counters add up to more than zero.
    /// </summary>
    private GameObject mailRedDot; // 邮件红点
    private Button mall;    //商场
    private Button share;       //分享
    private Button zhanjiBtn;
    private Button joinRoom;        //加入好友房
    private Button createRoom;
    private Button myRoom;

    private Button noticeBtn;
    private Button broadcastBtn;        //公告
    private Button tuiGuangMaBtn;

    private Button playerHeadIcon;
    private Button huafeiRank;
    
    private Text roleID;
    private Text nameText;

    private Animator role;

    /// <summary>
    /// Failed requests in RefreshMyselfInfoCo and GetMySelfPlayingRoom both add to this counter.
    /// Counts 1–9 retry after 4 s, 10–19 retry after 10 s, and from 20 on nothing is scheduled.
    /// Only Start resets it.
    /// </summary>
    private int reconnectCount = 0;

    private RawImage ri;
    private Camera roleCamera;
    /// <summary>
    /// RanDomPlay picks from this array. The int overload of Random.Range excludes its upper bound,
    /// so the index is 0 or 1.
    /// </summary>
    private string[] aniName = new string[] { "idle02", "idle03" };
    private GameObject dragArea;
    /// <summary>
    /// OnDrag uses these two fields to turn successive pointer positions into horizontal deltas.
    /// OnDragOut clears the flag.
    /// </summary>
    private Vector2 lastPosition = Vector2.zero;
    private bool isDraging = false;
    /// <summary>
    /// Zero means no back press is waiting. Otherwise it holds the Time.time of the last back
    /// press, for the double-press exit in Update.
    /// </summary>
    private float exitTime = 0;
    /// <summary>
    /// LoadPlayerModel assigns this, and OnMall passes its texture to the shop panel, so the model
    /// must be loaded before the mall opens.
    /// </summary>
    private RawImage roleRawImage;
    private Text yuanbaoText;
    private GameObject roleArea;

    public override void Start()
    {
        base.Start();
        playerHeadIcon = GetButton("namebg/headMask/headImage", OnBtnHeadIconClicled, false, true);

        systemSet = GetButton("bottom/systemset", OnSystemSet);
        feedback = GetButton("bottom/feedback", OnFeefbackClicked);
        mail = GetButton("bottom/mail", OnMail);        
        mailRedDot = GetGameObject("bottom/mail/red");
        mall = GetButton("bottom/mall", OnMall);
        // The add-money button has no field of its own and simply opens the mall too.
        GetButton("rightTop/moneybg/addmoney", OnMall);
        share = GetButton("bottom/share", OnShare);
        zhanjiBtn = GetButton("bottom/zhanji", OnZhanji);
        joinRoom = GetButton("roomop/join", OnJoinRoom);
        createRoom = GetButton("roomop/create", OnCreateRoom);
        myRoom = GetButton("roomop/myroom", OnMyRoom);

        noticeBtn = GetButton("bottom/notice", OnNotice);
        broadcastBtn = GetButton("broadcastbg", OnBroadcastBtnClicked, false, true);
        broadcastBtn.gameObject.AddComponent<AlarmTipController>();
        tuiGuangMaBtn = GetButton("rightTop/button_tuijianma", OnBtnTuiJianMaClicked);
        huafeiRank = GetButton("roomop/huafeirank", OnHuaFeiRankBtnClicked);

        roleID = GetText("namebg/idtxt");
        roleID.text = "ID:" + RoleManager.ins.roleInfo.uid;

        nameText = GetText("namebg/nametxt");
        nameText.text = RoleManager.ins.roleInfo.nick;
        // This must come after tuiGuangMaBtn is assigned above, because it may hide that button.
        CkeckTuiJianMaBtn();

        yuanbaoText = GetText("rightTop/moneybg/moneytxt");

        // An icon string of four characters or fewer leaves the prefab's head image as it is. A
        // longer one is loaded asynchronously into that Image.
        if (RoleManager.ins.roleInfo.icon.Length > 4)
        {
            AsyncImageDownload.Instance.SetAsyncImage(RoleManager.ins.roleInfo.icon, transform.Find("namebg/headMask/headImage").GetComponent<Image>());
        }
        dragArea = GetGameObject("dragarea");
        EmptyGraphic eg = dragArea.AddComponent<EmptyGraphic>();
        if (eg == null)
            dragArea.AddComponent<EmptyGraphic>();

        // The model is loaded before the drag handlers are hooked up, so role is normally set by
        // the time OnDrag runs.
        LoadPlayerModel();

        // Dragging is detected on dragArea only, but end-of-drag is listened for on the whole
        // view, so isDraging is reset wherever the pointer is released.
        EventTriggerListener.Get(dragArea).onDrag = OnDrag;        
        EventTriggerListener.Get(gameObject).onEndDrag = OnDragOut;

        // Invoke calls methods by their string name, so renaming RefreshMyselfInfo or
        // StartGetMySelfPlayingRoom breaks these calls with no compile error. The profile refresh
        // runs at 0.4 s and the room check at 1 s.
        Invoke("RefreshMyselfInfo", 0.4f);
        Invoke("StartGetMySelfPlayingRoom", 1f);
        reconnectCount = 0;
        // These are plain assignments, so any handler set earlier on App2UnityController is
        // replaced by this lobby's.
        App2UnityController.instance.onReceiveInvitationAndEnterRoom = EnterRoomByWechat;
        App2UnityController.instance.onReceiveShareSuccessByWechat = ShareSuccessByWechat;

        // This needs yuanbaoText, which is assigned above.
        RefreshYuanBao();
        CheckRedDot();
        EC.AddListener(EventList.LOBBY_SHOW_MSG, OnShowShowMsgTip);
        EC.AddListener(EventList.REFRESH_YUANBAO, RefreshYuanBao);
        EC.AddListener(EventList.LOBBY_MAIL_RED_DOT, CheckRedDot);
        Loger.Log("IsPlayingBgMusic1");
        // Background music is only chosen when none is playing. The saved index defaults to 1 when
        // no preference exists.
        if (!AudioManager.ins.IsPlayingBgMusic())
        {
            Loger.Log("IsPlayingBgMusic2");
            int index = PlayerPrefs.GetInt("Setting_Bg_Index", 1);
            ConfigManager.ins.CheckBG(index);
        }

        // The config flag is only set once GetConfig completes, so later lobbies skip this block.
        // The real-name panel is therefore only scheduled on that first pass, and only when
        // isRealNameCheck is 0 and isRealNameChecked is positive.
        if (!ConfigManager.ins.isGetConfig)
        {
            StartCoroutine(GetConfig());
            if (RoleManager.ins.roleInfo.isRealNameCheck == 0 && RoleManager.ins.roleInfo.isRealNameChecked > 0)
                Invoke("OnShowRealNamePanel", 1f);
        }

        // The flag is set right away, before the coroutine finishes. Later lobbies only copy the
        // cached strNotice into the label and never fetch again, even when the first fetch got
        // nothing.
        if (!ConfigManager.ins.isShowAnnounce)
        {
            StartCoroutine(GetAnnounceMsg());
            ConfigManager.ins.isShowAnnounce = true;
        }
        else
        {
            GetText("bottom/notice_left/Text_Content").GetComponent<Text>().text = ConfigManager.ins.strNotice;
        }
    }

    public void OnShowRealNamePanel()
    {
        UIManager.ins.ShowUI(UIConst.REALNAME_IDENTIFY_PANEL, "IdentifyPanel");
    }

    public IEnumerator CreateRoom()
    {
        // The request uses the POINT_SCORE room type with a fixed list of numeric options, not
        // values taken from the UI.
        byte[] postBytes = PhpInfoFactory.CreateRoom(RoleManager.ins.roleInfo.uid, "yyb", RoleManager.ins.roleInfo.token, (int)CREATE_ROOM_TYPE.POINT_SCORE, 0, 0, 0, 0, 0, 0, 0, 0, 2, 2);

        WWW www = new WWW(Common.server_ip + PhpConst.CREATE_ROOM_URL, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    S2CCreateRoom info = JsonHelper.Decode<S2CCreateRoom>(www.text);
                    RoleManager.ins.createRoominfo = info;
                    Loger.Log("创建房间成功" + info.rid);
                    StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(info.rid));
                }
                else 
                {
                    Loger.Log(jd["msg"]);
                }
            }
        }
        else
        {
            Loger.Log(www.error);
        }
    }

    private void OnCreateBtnClicked()
    {
        StartCoroutine(CreateRoom());
    }

    /// <summary>
    /// Posts a dismiss for rid and logs when it succeeds.
    /// </summary>
    IEnumerator DeleteCreatedRoom(int rid)
    {
        
        byte[] postBytes = PhpInfoFactory.DismissRoom(RoleManager.ins.roleInfo.uid, RoleManager.ins.roleInfo.token, rid.ToString());

        WWW www = new WWW(Common.server_ip + PhpConst.DIS_MISS_ROOM_URL, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);

            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    Loger.Log("删除房间成功！");
                }
            }
        }
        // Reached whatever the outcome, so a new room is requested even if the dismiss failed or
        // the response had no result.
        StartCoroutine(CreateRoom());
    }

    public void OnBtnHeadIconClicled()
    {
        LobbyDataLogic.Instance.RequestRoleInfoAndShowPanel(RoleManager.ins.roleInfo.uid);
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    void OnSystemSet()
    {
        UIManager.ins.ShowUI(UIConst.LOBBY_SETTING_RES_URL, "LobbySettingCtrl");
    }

    void OnFeefbackClicked()
    {
        // Opens the same settings panel as OnSystemSet, but passes "feedback" as an extra
        // argument.
        UIManager.ins.ShowUI(UIConst.LOBBY_SETTING_RES_URL, "LobbySettingCtrl", "feedback");
    }

    void OnJoinRoom()
    {
        UIManager.ins.ShowUI(UIConst.JOIN_ROOM_RES_URL, "JoinRoomController");
    }

    void OnMail()
    {
        UIManager.ins.ShowUI(UIConst.MAIL_PANEL, "MailPanelCtrl");
        // The four unread counters are cleared on the client only, and CheckRedDot then hides the
        // dot because their sum becomes 0.
        RoleManager.ins.roleInfo.unread.unread_1 = 0;
        RoleManager.ins.roleInfo.unread.unread_2 = 0;
        RoleManager.ins.roleInfo.unread.unread_3 = 0;
        RoleManager.ins.roleInfo.unread.unread_4 = 0;
        CheckRedDot();
    }

    void OnMall()
    {
        UIManager.ins.ShowUI(UIConst.SHOP_PANEL, "ShopPanelCtrl", roleRawImage.texture);
    }

    void OnZhanji()
    {
        // A null record id is passed to GetFightRecord.
        StartCoroutine(RequestZhanji(null));
    }

    private IEnumerator RequestZhanji(string zhanji)
    {
        // Every path below reaches HideLoading at the end, so the loading overlay is removed on
        // both success and error.
        UIManager.ins.ShowLoading(this.transform);
        byte[] postBytes = PhpInfoFactory.GetFightRecord(RoleManager.ins.roleInfo.uid, zhanji, RoleManager.ins.roleInfo.token);

        WWW www = new WWW(Common.server_ip + PhpConst.FIGHT_RECORD, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            // When the result is not "0" this list stays empty, and the record panel still opens
            // with no entries. It only stays closed on a transport error.
            List<S2CZhanji> li = new List<S2CZhanji>();
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);

            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    JsonData jd1 = jd["list"];
                    // Each entry is serialized back to JSON and decoded on its own into S2CZhanji.
                    foreach (JsonData info in jd1)
                    {
                        S2CZhanji zj = JsonHelper.Decode<S2CZhanji>(info.ToJson());
                        Loger.Log(zj);
                        li.Add(zj);
                    }                   
                }
                else
                {
                    Loger.Log(jd["msg"]);
                }
            }
            UIManager.ins.ShowUI(UIConst.ZHAN_JI_URL, "ZhanjiCtrl", li, null, false);
        }
        else
        {
            Loger.Log(www.error);
        }
        UIManager.ins.HideLoading();
    }

    void OnShare()
    {
        UIManager.ins.ShowUI(UIConst.SHARE_WECHAT, "SharePopPanelCtrl");
    }

    public void OnBtnShareWechatFriendsClicked()
    {
        // The invitation link is built from Common.share_ip, not server_ip.
        App2UnityController.instance.SendWechatInvitation("开心麻将", "正宗四川麻将，特色买马玩法，足不出户约局。房已开好，等你来战！", Common.share_ip + "share/invitation.php");
    }

    public void OnBtnShareWechatMomentsClicked()
    {
        App2UnityController.instance.SendWechatMoments("开心麻将", "正宗四川麻将，特色买马玩法，足不出户约局。房已开好，等你来战！", Common.share_ip + "share/invitation.php");
    }

    public void OnBtnShareClosedClicked()
    {
        Transform tr = this.transform.Find("sharepoppanel");
        Destroy(tr.gameObject);
    }

    void OnCreateRoom()
    {
        UIManager.ins.ShowUI(UIConst.CREATE_ROOM_RES_URL, "CreateRoomCtrl");
    }

    void OnMyRoom()
    {
        RequestMyRoom();
    }

    void OnNotice()
    {
        UIManager.ins.ShowUI(UIConst.ANNOUNCE_PANEL, "AnnouncePanelCtrl");
    }

    public void OnBroadcastBtnClicked()
    {
        UIManager.ins.ShowUI(UIConst.MESSAGE_BOX,"MessageBoxCtrl");
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public void OnBtnTuiJianMaClicked()
    {
        UIManager.ins.ShowUI(UIConst.TUI_JIAN_MA, "TuiJianMaPanel");
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
    public void OnHuaFeiRankBtnClicked()
    {
        UIManager.ins.ShowUI(UIConst.HUA_FEI_RANK_PANEL, "HuaFeiSaiPanel");
    }

    void RequestMyRoom()
    {
        UIManager.ins.ShowUI(UIConst.MYROOM_INFO_RES_URL, "MyRoomCtrl");
    }

    /// <summary>
    /// Besides the profile request, this shows any pending room-destroyed message once and then
    /// clears it, so it is not shown again.
    /// </summary>
    public void RefreshMyselfInfo()
    {
        StartCoroutine(RefreshMyselfInfoCo());

        if(!string.IsNullOrEmpty(LobbyDataLogic.Instance.roomDestroyMsg))
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, LobbyDataLogic.Instance.roomDestroyMsg);
            LobbyDataLogic.Instance.roomDestroyMsg = "";
        }
    }

    private IEnumerator RefreshMyselfInfoCo()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_MYSELF_INFO, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            
            // Makes sure roleInfo exists before gem is written into it.
            if (RoleManager.ins.roleInfo == null)
            {
                RoleManager.ins.roleInfo = new S2CLogin();
            }

            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    // The gem count arrives as a string under data and is parsed with int.Parse,
                    // so a non-numeric value throws.
                    S2CAccountInfo ai = JsonHelper.Decode<S2CAccountInfo>(jd["data"].ToJson());
                    RoleManager.ins.roleInfo.gem = int.Parse(ai.gem);
                }
            }
        }
        else
        {
            // On failure this schedules StartGetMySelfPlayingRoom, not itself. For example, the
            // 3rd failure retries after 4 s and the 12th after 10 s.
            reconnectCount++;
            ShowMsgTip("网络断开，正在重连中...",2f);
            if (reconnectCount < 10)
            {
                Invoke("StartGetMySelfPlayingRoom", 4f);
            }
            else if (reconnectCount < 20)
            {
                Invoke("StartGetMySelfPlayingRoom", 10f);
            }
        }
    }

    /// <summary>
    /// As well as querying the current room, this calls StartGameServer whenever the lobby socket
    /// is not in the connected state.
    /// </summary>
    private void StartGetMySelfPlayingRoom()
    {
        StartCoroutine(GetMySelfPlayingRoom());
        //重新拉取房间信息，同时如果没有大厅服务器，就发送拉取大厅
        if (SocketMgr.lobby.State() != NetSocket.SOCKET_STATE.STATE_CONNECTED)
        {
            LobbyDataLogic.Instance.StartGameServer();
        }
    }

    private IEnumerator GetMySelfPlayingRoom()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_CURRENT_ROOM_URL, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            List<S2CRoomItem> li = new List<S2CRoomItem>();

            Loger.Log(www.text);

            JsonData jd = JsonMapper.ToObject(www.text);

            // Created if missing, so that rid can be set below.
            if (RoleManager.ins.createRoominfo == null)
                RoleManager.ins.createRoominfo = new S2CCreateRoom();

            // A roomNo from the server takes priority over a pending invitation. The invitation's
            // roomId is only reset to -1 in its own branch, so it stays pending when the server
            // reports a room.
            if (jd.Keys.Contains("roomNo"))
            {
                RoleManager.ins.createRoominfo.rid = int.Parse(jd["roomNo"].ToString());
                StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(RoleManager.ins.createRoominfo.rid));
            }
            else if (App2UnityController.instance.roomId > 0)
            {
                RoleManager.ins.createRoominfo.rid = App2UnityController.instance.roomId;
                StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(RoleManager.ins.createRoominfo.rid));
                App2UnityController.instance.roomId = -1;
            }
        }
        else
        {
            reconnectCount++;
            ShowMsgTip("网络断开，正在重连中...", 2f);
            if (reconnectCount < 10)
            {
                Invoke("StartGetMySelfPlayingRoom", 4f);
            }
            else if (reconnectCount < 20)
            {
                Invoke("StartGetMySelfPlayingRoom", 10f);
            }
        }
    }

    public void EnterRoomByWechat(int roomId)
    {
        // Ids of zero or below are ignored. Resetting roomId stops GetMySelfPlayingRoom from
        // entering the same room a second time.
        if (roomId > 0)
        {
            RoleManager.ins.createRoominfo.rid = roomId;
            StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(RoleManager.ins.createRoominfo.rid));
            //重置进入房间的ID
            App2UnityController.instance.roomId = -1;
        }
    }

    public void ShareSuccessByWechat()
    {
        StartCoroutine(RequestShareSuccess());
    }

    private IEnumerator RequestShareSuccess()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_SHARE_SUCCESS_URL, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            // The server's msg is shown whenever both keys exist, whatever the result value is.
            // Failures are not reported.
            if (jd.Keys.Contains("result"))
            {
                if (jd.Keys.Contains("msg"))
                {
                    ShowMsgTip(jd["msg"].ToString(), 2f);
                }
            }
        }
    }

    void LoadPlayerModel()
    {
        // The role == null guard means the model is only built once per controller.
        if (role == null)
        {
            // The prefab is chosen by appending roleInfo.sex to the path and is parented under
            // this view. SetAsFirstSibling puts it first among its siblings, so UGUI draws it
            // behind the rest of the lobby.
            roleArea = Instantiate(Resources.Load("Model/player/RoleArea_" + RoleManager.ins.roleInfo.sex)as GameObject, this.transform);
            roleArea.name = "RoleArea";
            roleCamera = roleArea.transform.Find("RoleCamera").GetComponent<Camera>();
            roleRawImage = roleArea.GetComponent<RawImage>();
            roleArea.transform.SetAsFirstSibling();
            role = roleArea.transform.Find("roleModel").GetComponent<Animator>();
            roleArea.transform.Find("roleModel").gameObject.AddComponent<LobbyPlayerAnim>();
            RuntimeAnimatorController anycon = role.runtimeAnimatorController;
            // Adds an event at 1.0 s to the idle01 clip. At that point Unity calls
            // OnPlayerIdleAnimEvent on components of the model's GameObject, where LobbyPlayerAnim
            // was just added.
            for (int i = 0; i < anycon.animationClips.Length; i++)
            {
                if (anycon.animationClips[i].name == "idle01")
                {
                    AnimationEvent evt = new AnimationEvent();
                    evt.time = 1.0f;
                    evt.functionName = "OnPlayerIdleAnimEvent";
                    anycon.animationClips[i].AddEvent(evt);
                }
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            string str = "这是一条系统消息这是一条系统消息这是一条系统消息这是一条系统消";
            Debug.Log(str.Length);
            str = "assssssssssddsdsadadaassssssssssddsdsadadaasssssssssssadsdas";
            Debug.Log(str.Length);
        }
        // The Android back key does nothing while UIManager has any panel open. Otherwise two
        // presses within 3 seconds quit. For example, a press at 10 s stores 10, and a press at 12
        // s quits because 2 < 3. A press at 14 s instead would store 14 and show the prompt again.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIManager.ins.createdUi.Count > 0)
            {
                return;
            }
            else
            {
                if (exitTime < 1)
                {
                    exitTime = Time.time;
                    EC.dispatch(EventList.LOBBY_SHOW_MSG, "再按一次退出！");
                }
                else
                {
                    if (Time.time - exitTime < 3)
                    {
                        Debug.Log("shut down");
                        exitTime = 0;                        
                        Application.Quit();
                    }
                    else
                    {
                        exitTime = Time.time;
                        EC.dispatch(EventList.LOBBY_SHOW_MSG, "再按一次退出！");
                    }
                }
            }
        }
    }

    void RanDomPlay(object param)
    {
        if (role != null)
        {
            // Plays idle02 or idle03, chosen at random.
            string name = aniName[UnityEngine.Random.Range(0, aniName.Length)];
            role.Play(name);
        }
    }

    void OnDrag(PointerEventData eventData)
    {
        // The first event of a drag only records a starting point, so the model does not jump when
        // a drag begins.
        if (!isDraging)
        {
            lastPosition = eventData.position;
            isDraging = true;
        }
        else
        {
            // Only the horizontal movement counts. For example, going from (100,50) to (130,55)
            // gives a delta of 30, and Rotate(0,-30,0) turns the model 30 degrees the opposite way
            // around Y.
            float delatX = (eventData.position - lastPosition).x;
            lastPosition = eventData.position;
            if (role != null)
            {
                role.transform.Rotate(0, -delatX, 0);
            }
        }
    }

    void OnDragOut(PointerEventData eventData)
    {
        isDraging = false;
        OnMoveEnd(null);
    }

    void OnMoveEnd(GameObject go)
    {
    }

    /// <summary>
    /// Undoes the drag, event-center and invitation hooks made in Start. TimerManager.ins is
    /// checked for null because it may already be gone during teardown.
    /// </summary>
    public override void OnDestroy()
    {
        EventTriggerListener.Get(dragArea).onDrag -= OnDrag;        
        EventTriggerListener.Get(gameObject).onEndDrag -= OnDragOut;
        EC.RemoveListener(EventList.LOBBY_MAIL_RED_DOT, CheckRedDot);
        EC.RemoveListener(EventList.LOBBY_SHOW_MSG);
        EC.RemoveListener(EventList.REFRESH_YUANBAO);
        // An invitation that comes while no lobby is open waits in roomId for the next lobby.
        App2UnityController.instance.onReceiveInvitationAndEnterRoom = null;
        if (TimerManager.ins != null)
        {
            TimerManager.ins.RemoveTimer(this);
        }
    }

    public void RefreshYuanBao()
    {
        // Shows roleInfo.gem as it is now. Callers must update gem first, as the REFRESH_YUANBAO
        // event is expected to do.
        yuanbaoText.text = RoleManager.ins.roleInfo.gem.ToString();
    }

    public void CheckRedDot()
    {
        Debug.Log("CheckRedDot1");
        Debug.Log(JsonUtility.ToJson(RoleManager.ins.roleInfo.unread));
        // For example, unread counts 0, 2, 0, 0 add up to 2, so the dot is shown. Only all zeros
        // hide it.
        if (RoleManager.ins.roleInfo.unread.unread_1 + RoleManager.ins.roleInfo.unread.unread_2
            + RoleManager.ins.roleInfo.unread.unread_3 + RoleManager.ins.roleInfo.unread.unread_4 > 0)
        {
            Debug.Log("CheckRedDot2");
            mailRedDot.SetActive(true);
        }
        else
        {
            Debug.Log("CheckRedDot3");
            mailRedDot.SetActive(false);
        }
    }

    public void CkeckTuiJianMaBtn() {
        // A non-empty inviter code hides the promo button. Nothing in this controller shows it
        // again.
        if (RoleManager.ins.roleInfo.inviterProCode.Length > 0) {
            tuiGuangMaBtn.gameObject.SetActive(false);
        }
    }

    public void OnShowShowMsgTip(object content)
    {
        // The event payload is cast with as, so a non-string payload becomes null.
        string msg = content as string;
        ShowMsgTip(msg, 2f);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause--------"+ pauseStatus);
        // Pausing records the time. On resume after more than 180 seconds, the lobby socket is
        // closed, for example after a pause of 240 seconds. The default(DateTime) check skips
        // resumes that had no recorded pause.
        if (pauseStatus)
        {
            pauseTime = DateTime.Now;
        }
        else
        {
            if (pauseTime != default(DateTime) && (DateTime.Now - pauseTime).TotalSeconds > 180)
            {
                SocketMgr.lobby.CloseConnect();
            }
        }
    }

    public void ShowMsgTip(string content, float time = 2)
    {
        // Empty content shows nothing.
        if (content.Length < 1)
            return;
        Transform tipTr = transform.Find("TipMsgPanel");
        GameObject obj = null;
        if (tipTr == null)
        {
            // The panel is loaded from Resources and parented to this view's parent.
            obj = Instantiate(Resources.Load("Prefabs/Room/TipMsgPanel", typeof(GameObject)), transform.parent) as GameObject;
            tipTr = obj.transform;
            obj.name = "TipMsgPanel";
        }
        else
            obj = tipTr.gameObject;
        tipTr.Find("Text").GetComponent<Text>().text = content;
        // The panel destroys itself after time seconds, 2 by default.
        Destroy(obj, time);
    }

    /// <summary>
    /// Holds default(DateTime) until the first pause, which OnApplicationPause treats as no pause
    /// recorded.
    /// </summary>
    private DateTime pauseTime;

    public IEnumerator GetConfig()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        // The app version is sent along with uid and token.
        dataHash.Add("version", Application.version);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_CONFIG, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("room"))
            {
                // The nested object is serialized and parsed again, so its keys can be checked the
                // same way as the top-level ones.
                JsonData jdRoom = JsonMapper.ToObject(jd["room"].ToJson());
                if (jdRoom.Keys.Contains("isFree"))
                {
                    // The value is lower-cased and then parsed. A value that is neither true nor
                    // false makes bool.Parse throw.
                    ConfigManager.ins.isFreeRoom = bool.Parse(jdRoom["isFree"].ToString().ToLower());
                }
            }
            if (jd.Keys.Contains("pay"))
            {
                JsonData jdRoom = JsonMapper.ToObject(jd["pay"].ToJson());
                if (jdRoom.Keys.Contains("isCanPay"))
                {
                    ConfigManager.ins.isOpenPay = bool.Parse(jdRoom["isCanPay"].ToString().ToLower());
                }
            }
        }
        // This runs on error as well, so a failed fetch is not retried in later lobbies and the
        // ConfigManager defaults stay in place.
        ConfigManager.ins.isGetConfig = true;
    }

    IEnumerator GetAnnounceMsg()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        // The type "0" is sent as a string, as the payload dictionary requires.
        dataHash.Add("type", "0");
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_ANNOUNCE_MSG, postBytes);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                // The notice is only updated when the result is "0", the response also has a list
                // key, and there is an announcement object with content. In that case the text is
                // cached in ConfigManager and written to the label straight away.
                if (jd["result"].ToString() == "0")
                {
                    if (jd.Keys.Contains("list"))
                    {
                        if (jd.Keys.Contains("announcement"))
                        {
                            JsonData jd1 = JsonMapper.ToObject(jd["announcement"].ToJson());
                            if (jd1.Keys.Contains("content"))
                            {
                                ConfigManager.ins.strNotice = jd1["content"].ToString();
                                GetText("bottom/notice_left/Text_Content").GetComponent<Text>().text = ConfigManager.ins.strNotice;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Loger.Log(www.error);
        }
    }
}
