/*
 * Builds the create-room panel. It wires the toggles for play type, rule options, self-draw mode,
 * round count and cap into ToggleGroups, restores the last choices from PlayerPrefs, and saves
 * them again on close or create. Each rule-option toggle writes its own key as soon as it changes,
 * while the grouped choices are written together by SaveUIConfig. Creating a room first saves,
 * then runs CreateRoom, which posts the options read through the Get methods. On a result of "0"
 * it hands the returned room id to CreateRoomDataLogic.GetServerIpList. Start must run before any
 * other member, since every method reads toggle fields that Start assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreateRoomCtrl : BaseView
{
    /// <summary>
    /// Added at runtime in Start so that blood and bleed exclude each other.
    /// </summary>
    private ToggleGroup typeGroup;
    Toggle blood, bleed,huansanzhang,hujiaozhuanyi,tiandihu,jiangdui,daiyaojiu,menqing,zhongzhang;
    /// <summary>
    /// Only jiadi and jiabei join this group, although it sits on the mode object; the other mode
    /// toggles stay independent of each other.
    /// </summary>
    private ToggleGroup modeGroup;
    private ToggleGroup juShuGroup;
    Toggle j2, j4, j8;
    private ToggleGroup fengding;
    Toggle b8, b16,b32;
    Toggle jiabei, jiadi;
    Text FangkaText;

    /// <summary>
    /// Keys under which the room options are kept in PlayerPrefs. The values stored are small ints:
    /// 0/1 flags for the options and 0..2 indexes for cap and rounds.
    /// </summary>
    public static string strtype = "strtype";
    public static string strhuansanzhang = "strhuansanzhang";
    public static string strhujiaozhuangyi = "strhujiaozhuangyi";
    public static string strdaiyaojiu = "strdaiyaojiu";
    public static string strtiandihu = "strtiandihu";
    public static string strjiangdui = "strjiangdui";
    public static string strzimojiabeidi = "strzimojiabeidi";
    public static string strfending = "strfending";
    public static string strjushu = "strjushu";
    public static string strmenqing = "strmenqing";
    public static string strzhongzhang = "strzhongzhang";

    public override void Start()
    {
        GetButton("closebtn", OnClose);

        //玩家类型
        GameObject typeObj = GetGameObject("typeGroup");
        typeGroup = typeObj.AddComponent<ToggleGroup>();
        blood = GetToggle("typeGroup/blood");
        blood.isOn = false;
        bleed = GetToggle("typeGroup/bleed");
        bleed.isOn = true;
        // Both toggles are switched before they join the group, so the group starts with bleed as
        // its single active member.
        blood.group = bleed.group = typeGroup;
        // OnChangeType has an empty body, so a type switch is persisted only when SaveUIConfig
        // runs.
        blood.onValueChanged.AddListener(OnChangeType);

        //游戏模式
        huansanzhang = GetToggle("mode/huansanzhang");
        hujiaozhuanyi = GetToggle("mode/hujiaozhuanyi");
        tiandihu = GetToggle("mode/tiandihu");
        jiangdui = GetToggle("mode/jiangdui");
        daiyaojiu = GetToggle("mode/daiyaojiu");
        menqing = GetToggle("mode/menqing");
        zhongzhang = GetToggle("mode/zhongzhang");

        jiadi = GetToggle("mode/jiadi");
        jiabei = GetToggle("mode/jiabei");
        huansanzhang.isOn = true;
        hujiaozhuanyi.isOn = true;
        // These defaults last only where InitUIConfig finds a stored 1. With no key it reads 0 and
        // turns every one of these options on, tiandihu included.
        tiandihu.isOn = jiangdui.isOn = daiyaojiu.isOn =menqing.isOn=zhongzhang.isOn=false;
        // The defaults are set before the listeners, so they do not overwrite the saved choices.
        huansanzhang.onValueChanged.AddListener(OnHuanSanZhangToggleChanged);
        hujiaozhuanyi.onValueChanged.AddListener(OnHuJiaoZhuangYiToggleChanged);
        tiandihu.onValueChanged.AddListener(OnTianDiHuToggleChanged);
        jiangdui.onValueChanged.AddListener(OnJiangDuiToggleChanged);
        daiyaojiu.onValueChanged.AddListener(OnDaiYaoJiuToggleChanged);
        menqing.onValueChanged.AddListener(OnMenQingChanged);
        zhongzhang.onValueChanged.AddListener(OnZhongZhangeChanged);

        GameObject modeObj = GetGameObject("mode");
        modeGroup = modeObj.AddComponent<ToggleGroup>();
        jiadi.isOn = false;
        jiabei.isOn = true;
        // With jiabei on and jiadi off, GetSelfDrawnAdd returns 2 unless a saved choice says
        // otherwise.
        jiadi.group = jiabei.group = modeGroup;

        //局数
        GameObject jushuObj = GetGameObject("jushu");
        juShuGroup = jushuObj.AddComponent<ToggleGroup>();
        j2 = GetToggle("jushu/j2");
        j4 = GetToggle("jushu/j4");
        j8 = GetToggle("jushu/j8");
        j2.group = j4.group = j8.group = juShuGroup;
        // j4 is selected here, but InitUIConfig reads strjushu with a default of 0, so when
        // nothing is stored j2 ends up selected.
        j4.isOn = true;
        j2.isOn = j8.isOn = false;

        //封顶
        GameObject fengdingObj = GetGameObject("fengding");
        fengding = fengdingObj.AddComponent<ToggleGroup>();
        b8 = GetToggle("fengding/b8");
        b16 = GetToggle("fengding/b16");
        b32 = GetToggle("fengding/b32");
        b8.group = b16.group = b32.group = fengding;
        // b8 here agrees with InitUIConfig's default of 0 for strfending, so the cap starts at b8
        // either way.
        b8.isOn = true;
        b16.isOn = b32.isOn = false;

        //创建按钮
        GetButton("createbtn", OnCreateRoom);

        FangkaText = GetText("fangka");
        // In free-room mode the three round labels jushu/yb1 to yb3 get their Image child shown
        // and are tinted grey.
        if (ConfigManager.ins.isFreeRoom)
        {
            for (int i=1; i<4; i++)
            {
                Text lb = GetText("jushu/yb" + i);
                lb.transform.Find("Image").gameObject.SetActive(true);
                lb.color = new Color(0.44f, 0.44f, 0.44f);
            }
        }


        // Runs after every listener is attached, so each isOn it changes also fires the matching
        // handler, which writes the same value straight back to PlayerPrefs.
        InitUIConfig();
    }

    /// <summary>
    /// Stores 0 when on and 1 when off. InitUIConfig treats temp &lt;= 0 as on, so a missing key
    /// (default 0) also means on. The other option handlers below use the same encoding.
    /// </summary>
    public void OnHuanSanZhangToggleChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strhuansanzhang, isOn ? 0 : 1);
    }

    public void OnHuJiaoZhuangYiToggleChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strhujiaozhuangyi, isOn ? 0 : 1);
    }

    public void OnDaiYaoJiuToggleChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strdaiyaojiu, isOn ? 0 : 1);
    }

    public void OnTianDiHuToggleChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strtiandihu, isOn ? 0 : 1);
    }

    public void OnJiangDuiToggleChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strjiangdui, isOn ? 0 : 1);
    }

    public void OnMenQingChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strmenqing, isOn ? 0 : 1);
    }

    public void OnZhongZhangeChanged(bool isOn)
    {
        PlayerPrefs.SetInt(strzhongzhang, isOn ? 0 : 1);
    }

    /// <summary>
    /// Writes the grouped choices as indexes. Type is 0 for bleed and 1 for blood, and self-draw is
    /// 0 for jiabei and 1 otherwise. Cap is 0/1/2 for b8/b16/other, and rounds are 0/1/2 for
    /// j2/j4/other.
    /// </summary>
    public void SaveUIConfig()
    {
        //写入玩法类型
        PlayerPrefs.SetInt(strtype, bleed.isOn ? 0 : 1);
        //写入自摸的模式
        PlayerPrefs.SetInt(strzimojiabeidi, jiabei.isOn ? 0 : 1);
        //写入封顶
        PlayerPrefs.SetInt(strfending, (b8.isOn?0:(b16.isOn?1:2)));
        //写入局数
        PlayerPrefs.SetInt(strjushu, (j2.isOn ? 0 : (j4.isOn ? 1 : 2)));
    }

    /// <summary>
    /// Only ever sets a toggle to true and relies on its ToggleGroup to clear the partner. A cap or
    /// round value outside 0..2 leaves the Start default in place, and a self-draw value of 0
    /// changes nothing, so jiabei stays on.
    /// </summary>
    public void InitUIConfig()
    {
        int temp = PlayerPrefs.GetInt(strtype, 0);
        // A stored 1 selects blood; 0 or a missing key selects bleed.
        if (temp > 0)
        {
            blood.isOn = true;
        }
        else
        {
            bleed.isOn = true;
        }
        temp = PlayerPrefs.GetInt(strzimojiabeidi, 0);
        if (temp > 0)
        {
            jiadi.isOn = true;
        }

        temp = PlayerPrefs.GetInt(strfending, 0);
        if (temp == 0)
        {
            b8.isOn = true;
        }
        else if (temp == 1)
        {
            b16.isOn = true;
        }
        else if (temp == 2)
        {
            b32.isOn = true;
        }

        temp = PlayerPrefs.GetInt(strjushu, 0);
        if(temp==0)
        {
            j2.isOn = true;
        }else if(temp == 1)
        {
            j4.isOn = true;
        }else if(temp == 2)
        {
            j8.isOn = true;
        }

        temp = PlayerPrefs.GetInt(strhuansanzhang, 0);
        // Any stored value <= 0 turns the option on; the handlers above only ever store 0 or 1.
        huansanzhang.isOn = (temp <= 0);

        temp = PlayerPrefs.GetInt(strhujiaozhuangyi, 0);
        hujiaozhuanyi.isOn = (temp <= 0);
        temp = PlayerPrefs.GetInt(strdaiyaojiu, 0);
        daiyaojiu.isOn = (temp <= 0);

        temp = PlayerPrefs.GetInt(strtiandihu, 0);
        tiandihu.isOn = (temp <= 0);
        temp = PlayerPrefs.GetInt(strmenqing, 0);
        menqing.isOn = (temp <= 0);

        temp = PlayerPrefs.GetInt(strzhongzhang, 0);
        zhongzhang.isOn = (temp <= 0);
        temp = PlayerPrefs.GetInt(strjiangdui, 0);
        jiangdui.isOn = (temp <= 0);


    }

    /// <summary>
    /// Saving must come first, because SaveUIConfig reads the toggle fields that are nulled just
    /// below.
    /// </summary>
    private void OnClose()
    {
        this.SaveUIConfig();

        typeGroup = null;
        bleed = blood = null;
        huansanzhang = hujiaozhuanyi= tiandihu= jiangdui = daiyaojiu = menqing= zhongzhang= null;
        modeGroup = null;
        j2 = j4 = j8 = null;
        fengding = null;
        b8 = b16 = b32 = null;
        base.OnDestroy();

        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    /// <summary>
    /// Saves before the request, so the chosen options persist even if room creation fails.
    /// </summary>
    private void OnCreateRoom()
    {
        this.SaveUIConfig();
        
        StartCoroutine(CreateRoom());
    }

    /// <summary>
    /// Asks the server to dismiss room rid and logs when the result is "0". It then starts
    /// CreateRoom whatever the outcome, including a network error.
    /// </summary>
    IEnumerator DeleteCreatedRoom(string rid)
    {
        byte[] postBytes = PhpInfoFactory.DismissRoom(RoleManager.ins.roleInfo.uid,
            RoleManager.ins.roleInfo.token, rid);
        WWW www = new WWW(Common.server_ip + PhpConst.DIS_MISS_ROOM_URL, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    Loger.Log("删除房间成功！");
                }
            }
        }
        StartCoroutine(CreateRoom());
        
    }

    /// <summary>
    /// Shows the loading overlay, posts every option read from the toggles, and on success stores
    /// the decoded S2CCreateRoom in RoleManager before fetching the game server.
    /// </summary>
    public IEnumerator CreateRoom()
    {
        UIManager.ins.ShowLoading(transform);

        // Note the mapping: the bleed toggle sends POINT_SCORE and blood sends POINT_BLOOD.
        CREATE_ROOM_TYPE type = bleed.isOn ? CREATE_ROOM_TYPE.POINT_SCORE : CREATE_ROOM_TYPE.POINT_BLOOD;
        byte[] postBytes = PhpInfoFactory.CreateRoom(RoleManager.ins.roleInfo.uid, "yyb",
            RoleManager.ins.roleInfo.token, (int)type,GetIsHuanSanzhang(),GetHujiao(),GetIsYiJiu(),GetTiandi(),GetIsMenQing(),GetIsZhongZhang(),GetIsJiangDui(), GetMaxFan(), GetRound(),GetSelfDrawnAdd());
        WWW www = new WWW(Common.server_ip + PhpConst.CREATE_ROOM_URL, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    S2CCreateRoom info = JsonHelper.Decode<S2CCreateRoom>(www.text);
                    RoleManager.ins.createRoominfo = info;
                    Loger.Log("创建房间成功" + info.rid);
                    Loger.Log(JsonHelper.Encode(info));
                    // Started on this component because CreateRoomDataLogic is a plain class with
                    // no coroutine host of its own.
                    StartCoroutine(CreateRoomDataLogic.ins.GetServerIpList(info.rid));
                }
                else
                {
                    Loger.Log(jd["msg"]);
                    // A non-zero result forwards the server's msg to the lobby through
                    // LOBBY_SHOW_MSG.
                    EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
                }
                
            }
        }
        else
        {
            Loger.Log(www.error);
        }

        // Reached after success, error and a response lacking "result" alike, so the overlay shown
        // at the top is hidden once the request ends.
        UIManager.ins.HideLoading();
    }
    private void OnChangeType(bool value)
    {

    }

    /// <summary>
    /// Maps the cap toggle to the value sent to the server: b8 gives 3, b16 gives 4, and anything
    /// else (b32) gives 5.
    /// </summary>
    public int GetMaxFan()
    {
        if (b8.isOn) return 3;
        else if (b16.isOn) return 4;
        else return 5;
    }

    /// <summary>
    /// j2 gives 2, j4 gives 4, and otherwise 8.
    /// </summary>
    public int GetRound()
    {
        if (j2.isOn) return 2;
        else if (j4.isOn) return 4;
        else return 8;
    }

    /// <summary>
    /// These flag getters return 1 for on and 0 for off, the reverse of the 0/1 stored in
    /// PlayerPrefs.
    /// </summary>
    public int GetTiandi()
    {
        if (tiandihu.isOn) return 1;
        else return 0;
    }

    public int GetHujiao()
    {
        if (hujiaozhuanyi.isOn) return 1;
        else return 0;
    }

    public int GetIsHuanSanzhang()
    {
        if (huansanzhang.isOn) return 1;
        else return 0;

    }

    public int GetIsYiJiu()
    {
        if (daiyaojiu.isOn) return 1;
        else return 0;

    }
    public int GetIsMenQing()
    {
        if (menqing.isOn) return 1;
        else return 0;

    }
    public int GetIsZhongZhang()
    {
        if (zhongzhang.isOn) return 1;
        else return 0;

    }
    public int GetIsJiangDui()
    {
        if (jiangdui.isOn) return 1;
        else return 0;

    }
    /// <summary>
    /// jiadi gives 1, and jiabei (or neither) gives 2.
    /// </summary>
    public int GetSelfDrawnAdd()
    {
        if (jiadi.isOn) return 1;
        else return 2;
    }
}
