/*
 * Drives the in-room overlay. A toggle swaps a status strip (clock, room number, signal bars,
 * battery) for a menu of help, settings and exit, and the view also handles chat, push-to-talk
 * voice and a hold-to-show tip button. Start fetches the widgets and then subscribes to four
 * event-center messages, and OnDestroy removes the same four. Holding the voice button mutes
 * background music and starts native recording; releasing it restores the volume and stops
 * recording. RoomMenuDataLogic is a shared instance that turns exit into an event, sends
 * chat-expression ids over the room socket and logs action-failure replies.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using protobean;
using System.IO;
/// <summary>
/// wifi电量时间
/// </summary>
public class RoomMenuCtrl : BaseView
{

    private Toggle open;//开关
    private GameObject wifibattery;//wifi
    private GameObject menu;

    private Text timetext;


    private Text roomNum;
    private Button helpBtn;
    private Button setBtn;
    private Button exitBtn;

    private Image[] wifiRate = new Image[4];
    private Image powerMask;
    /// <summary>
    /// White at alpha 25 of 255, used to draw a signal bar as off.
    /// </summary>
    private static Color32 alplaColor = new Color32(255, 255, 255, 25);
    private Button chatBtn;
    private Button voiceBtn;
    private GameObject chatPanel;
    private GameObject recordPanel;
    /// <summary>
    /// Set when the finger leaves the voice button during a hold, and decides how recording is
    /// stopped on release.
    /// </summary>
    private bool btnVoiceMove = false;
    /// <summary>
    /// Background volume saved at press time so release can restore it after muting.
    /// </summary>
    private float voiceBgValume = 1f;
    private Button hupai;
    public override void Start()
    {

        wifibattery = GetGameObject("wifibg");
        menu = GetGameObject("menuopen");
        open = GetToggle("menutog", true);

        EventTriggerListener.Get(open.gameObject).onClick += OnOpenClick;
        // The menu starts hidden and the status strip shown, the same state OnOpenClick gives when
        // the toggle is off.
        menu.SetActive(false);

        wifibattery.SetActive(true);
        timetext = GetText("wifibg/gametime");

        roomNum = GetText("wifibg/roomnum");
        roomNum.text = "房号 : ";



        helpBtn = GetButton("menuopen/menubg/roomhelp", OnHelpClick, true, true);
        setBtn = GetButton("menuopen/menubg/roomset", OnSetClick, true, true);
        exitBtn = GetButton("menuopen/menubg/roomexit", OnExit, true, true);

        //语音聊天UI
        chatBtn = GetButton("chatvoice/chatbtn", OnChat, true, true);
        voiceBtn = GetButton("chatvoice/voicebtn", OnVoice, true, true);

        EventTriggerListener.Get(voiceBtn.gameObject).onDown += OnVoiceBtnDown;
        EventTriggerListener.Get(voiceBtn.gameObject).onUp += OnVoiceBtnUp;

        // Leaving the button while it is held marks the press as moved, so release calls
        // StopRecordVoice(false) instead of true.
        EventTriggerListener.Get(voiceBtn.gameObject).onExit += new EventTriggerListener.VoidDelegate(OnVoiceBtnExit);
        recordPanel = GetGameObject("RecordVoicePanel");

        hupai = GetButton("hupai", OnHuPaiTip, true, true);
        EventTriggerListener.Get(hupai.gameObject).onDown += OnHuBtnDown;
        EventTriggerListener.Get(hupai.gameObject).onUp += OnHuBtnUp;
        hupai.gameObject.SetActive(false);

        for (int i = 0; i < wifiRate.Length; i++)
        {
            wifiRate[i] = GetImage("wifibg/wifi/wifi" + i);
        }
        powerMask = GetImage("wifibg/battery/batteryleft");
        OnSetPower("100");
        chatPanel = GetGameObject("chatpanel");
        RoomChatCtrl chat = chatPanel.AddComponent<RoomChatCtrl>();

        // The chat component gets this view's uiData and starts hidden until OnChat shows it.
        chatPanel.SetActive(false);
        chat.uiData = this.uiData;
       

        InitEvents();
    }
    private void OnOpenClick(GameObject source)
    {
        if (open.isOn)
        {
            this.menu.SetActive(true);
            this.wifibattery.SetActive(false);
        }
        else
        {
            this.menu.SetActive(false);
            this.wifibattery.SetActive(true);
        }
    }
    /// <summary>
    /// Starts at 60, so the first frame already passes the threshold and shows the clock at once.
    /// </summary>
    float jumpTime = 60;
    void Update()
    {
        jumpTime += Time.deltaTime;
        if (jumpTime > 60)
        {
            // Subtracting keeps the leftover time (60.02 becomes 0.02), so refreshes stay about 60
            // seconds apart; the native battery query runs on the same once-a-minute tick.
            jumpTime -= 60f;
            DateTime time = DateTime.Now;
            this.timetext.text = string.Format("{0:d2}:{1:d2}", time.Hour, time.Minute);
            App2UnityController.instance.GetNativeBatteryLevel();
        }
    }
    void InitEvents()
    {
        EC.AddListener(EventList.SET_ROOM_NUM, OnSetRoomNum);
        EC.AddListener(EventList.SET_WIFI_RATE, OnSetWIFI);
        EC.AddListener(EventList.SET_POWER, OnSetPower);
        EC.AddListener(EventList.SHOW_HU_PAI_BUTTON, OnShowHuPaiBtn);
    }


    private void OnSetRoomNum(object msg)
    {
        if (roomNum != null)
        {
            roomNum.text = "房号 : " + msg.ToString();
        }
    }

    private void OnSetWIFI(object msg)
    {
        // Unboxing cast: the payload must be a boxed long, not an int.
        long wifi = (long)msg;
        // All bars are reset to white first, then dimmed from index 3 down. Below 100 all four
        // stay white, 100–199 dims one, 200–299 dims two and turns the other two yellow, 300–399
        // leaves one yellow bar, and 400 and up leaves one red bar.
        SetWIFIFull();
        if (wifi < 100)
        {

        }
        else if (wifi < 200)
        {
            wifiRate[3].color = alplaColor;
        }
        else if (wifi < 300)
        {
            wifiRate[3].color = alplaColor;
            wifiRate[2].color = alplaColor;
            wifiRate[1].color = Color.yellow;
            wifiRate[0].color = Color.yellow;
        }
        else if (wifi < 400)
        {
            wifiRate[3].color = alplaColor;
            wifiRate[2].color = alplaColor;
            wifiRate[1].color = alplaColor;
            wifiRate[0].color = Color.yellow;
        }
        else
        {
            wifiRate[3].color = alplaColor;
            wifiRate[2].color = alplaColor;
            wifiRate[1].color = alplaColor;
            wifiRate[0].color = Color.red;
        }
    }

    private void SetWIFIFull()
    {
        for (int i = 0; i < wifiRate.Length; i++)
        {
            wifiRate[i].color = Color.white;
        }
    }

    private void OnSetPower(object msg)
    {
        // The payload is a percentage string: "75" gives 0.75 and a width of 36.75 out of the full
        // 49, with the height fixed at 17.
        float power = float.Parse((string)msg);
        float rect = power / 100;
        powerMask.rectTransform.sizeDelta = new Vector2(49 * rect, 17);
    }

    #region 点击后退出

    private void OnHelpClick()
    {
        UIManager.ins.ShowUI(UIConst.HELP_RES_URL, "HelpCtrl");
    }
    private void OnExit()
    {
        // Exit goes through RoomMenuDataLogic, which raises an event rather than sending a socket
        // message.
        RoomMenuDataLogic.ins.SendExitRoom();
    }
    private void OnSetClick()
    {
        UIManager.ins.ShowUI(UIConst.SETTING_RES_URL, "SettingCtrl");
    }

    void OnShowHuPaiBtn(object value) {
        hupai.gameObject.SetActive((bool)value);
    }

    #endregion
    private void OnChat()
    {
        if (PlaybackManager.Ins.isPlaybackMode == true)
        {
            EC.dispatch(EventList.ROOM_SHOW_MSG, "回放模式无法使用！");
            return;
        }
        if (chatPanel.activeSelf)
        {
            chatPanel.SetActive(false);
        }
        else
        {
            chatPanel.SetActive(true);
        }
    }
    private void OnVoice()
    {
         

    }
    private void OnVoiceBtnDown(GameObject go)
    {
        if (PlaybackManager.Ins.isPlaybackMode == true)
        {
            EC.dispatch(EventList.ROOM_SHOW_MSG, "回放模式无法使用！");
            return;
        }
        // Volume is saved before muting so OnVoiceBtnUp can restore it, and btnVoiceMove is
        // cleared so each press starts as a plain hold.
        voiceBgValume = AudioManager.ins.BgVolume;
        AudioManager.ins.BgVolume = 0;
        btnVoiceMove = false;
        recordPanel.SetActive(true);
        recordPanel.GetComponent<Animator>().SetBool("IsVisible", true);
        App2UnityController.instance.StartRecordVoice("testFileName");

     
    }
    private void OnVoiceBtnUp(GameObject go)
    {
        if (PlaybackManager.Ins.isPlaybackMode == true)
        {
            
            // Returns before restoring the volume, matching Down, which returned before muting in
            // playback mode.
            return;
        }
        //停止录音发送录音数据
        AudioManager.ins.BgVolume = voiceBgValume;
        recordPanel.GetComponent<Animator>().SetBool("IsVisible", false);
        
        // A hold that never left the button passes true; one that left passes false.
        if (btnVoiceMove == false)
        {
            Debug.Log("OK  Send Voice...");
            App2UnityController.instance.StopRecordVoice(true);
        }
        else
        {
            App2UnityController.instance.StopRecordVoice(false);
        }
    }
    private void OnVoiceBtnMove(GameObject go)
    {
        btnVoiceMove = true;
    }
    private void OnVoiceBtnExit(GameObject go)
    {
        Debug.Log("OnVoiceBtnExit");
        btnVoiceMove = true;
    }

    
   

    private int GetBatteryLevel()
    {
        try
        {
            string ret = File.ReadAllText("/sys/class/power_supply/battery/capacity");
            roomNum.text = ret;
            return int.Parse(ret);
        }
        catch (Exception e)
        {
            roomNum.text = e.Message;
        }
        return -1;
    }
    public override void OnDestroy()
    {
        // Removes exactly the four listeners added in InitEvents, so the event center keeps no
        // handlers for the destroyed view.
        EC.RemoveListener(EventList.SET_ROOM_NUM, OnSetRoomNum);
        EC.RemoveListener(EventList.SET_WIFI_RATE, OnSetWIFI);
        EC.RemoveListener(EventList.SET_POWER, OnSetPower);
        EC.RemoveListener(EventList.SHOW_HU_PAI_BUTTON, OnShowHuPaiBtn);
        base.OnDestroy();
    }
    private void OnHuPaiTip()
    {
    }

    public void OnHuBtnDown(GameObject go)
    {
        // Press and release send true and then false, so listeners can show the tip only while the
        // button is held.
        EC.dispatch(EventList.ROOM_HU_Tip_BTN_CLICKED, true);
    }
    public void OnHuBtnUp(GameObject go) {
        EC.dispatch(EventList.ROOM_HU_Tip_BTN_CLICKED, false);
    }

}
public class RoomMenuDataLogic
{
    private static RoomMenuDataLogic rmd;
    private RoomMenuDataLogic() { }

    public static RoomMenuDataLogic ins
    {
        get
        {
            if (rmd == null)
            {
                rmd = new RoomMenuDataLogic();
            }
            return rmd;
        }
    }

    public void InitEvents() {
        // Registers HandleActionFail for STC_ACTION_FAILED replies on the room socket.
        SocketMgr.room.AddHander(ROOM_MSG_ID.STC_ACTION_FAILED, HandleActionFail);
    }

    public void SendExitRoom(){
        EC.dispatch(EventList.REQUESTLOGOUTROOM);
    }

    public void SendRoomChat(int id) {
        // Wraps the chosen expression id in a message and sends it as CTS_CHAT_EXP.
        ProCtsChatExp resp = new ProCtsChatExp();
        resp.ChatExpId = id;
        Loger.Log( new object[]{id});
        SocketMgr.room.SendMsg(ROOM_MSG_ID.CTS_CHAT_EXP, resp);
    }


    /// <summary>
    /// 解析聊天表情
    /// </summary>
    public void HandleChatExp(int msgID, NetMessage msg) {
    }
    /// <summary>
    /// 操作失败
    /// </summary>
    public void HandleActionFail(int msgID, NetMessage msg)
    {
        // Parses the reply body and only logs its action id, extra string, failure text and type.
        ProStcActionFailed resp = msg.ParseData<ProStcActionFailed>();

        Loger.Log(new object[] { resp.ActionId, resp.ExtendStr, resp.FailedStr, resp.FailedType });

    }
}
