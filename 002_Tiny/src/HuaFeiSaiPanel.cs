/*
 * Runs a three-tab contest panel with today's ranking, yesterday's ranking and the rules, each
 * shown in its own scroll view by the matching toggle. Start looks up the controls, loads three
 * prefab templates and starts GetRankData, which posts uid and token as JSON and fills both
 * ranking lists from one response. The rule tab loads on its first selection through GetRuleInfo.
 * When that response holds no phone number, a form is added whose OK button checks both inputs and
 * posts them in GetTelfeeExchange, which then swaps the form for a line showing the number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 话费赛
/// </summary>
public class HuaFeiSaiPanel : BaseView {
    //排行和规则Toggle
    private Toggle toggleToday;
    /// <summary>
    /// This toggle and its scroll view show yesterday's ranking, filled from the "yesterdayRank" key;
    /// the layout names them Toggle_Tomorrow and Scroll_Tomorrow.
    /// </summary>
    private Toggle toggleYesterday;
    private Toggle toggleRule;
    private ScrollRect scrollToday;
    private ScrollRect scrollYesterday;
    private ScrollRect scrollRule;
    private Button btnClose;
    /// <summary>
    /// Template for one rule text block; GetTelfeeExchange also copies its "Text" child to show a
    /// saved number.
    /// </summary>
    private GameObject goRuleTemp;
    /// <summary>
    /// Template for one left/right text row in the reward list.
    /// </summary>
    private GameObject goRankTextTemp;
    /// <summary>
    /// Template for one ranking row, used for both days.
    /// </summary>
    private GameObject goRankItem;
    /// <summary>
    /// The phone entry form, created only when the rule response lacks a phone value longer than
    /// two characters; OnBtnPhoneOkClicked and GetTelfeeExchange leave it alone while it is null.
    /// </summary>
    private GameObject phoneObj;
    /// <summary>
    /// Set once a rule response with result "0" has been read; after that, selecting the rule tab
    /// only shows what was already built.
    /// </summary>
    private bool rulePage = false;
    // Set while the rule request is out, so a second visit to the tab does not send another.
    private bool ruleAsking = false;
    /// <summary>
    /// Set when the matching list has been filled from a response with result "0".
    /// </summary>
    private bool todayPage = false;
    private bool yesterdayPage = false;
    /// <summary>
    /// Control lookups and template loads must finish before GetRankData runs, because the
    /// coroutine instantiates goRankItem into scrollToday and scrollYesterday.
    /// </summary>
    public override void Start()
    {
        base.Start();
        btnClose = GetButton("Image_BG/Button_Close", OnBtnCloseClicked);
        scrollToday = GetScrollRect("Image_BG/Scroll/Scroll_Today");
        scrollYesterday = GetScrollRect("Image_BG/Scroll/Scroll_Tomorrow");
        scrollRule = GetScrollRect("Image_BG/Scroll/Scroll_Rule");
        toggleToday = GetToggle("Image_BG/ToggleGroup/Toggle_Today");
        toggleToday.onValueChanged.AddListener(OnToggleTodayValueChanged);
        toggleYesterday = GetToggle("Image_BG/ToggleGroup/Toggle_Tomorrow");
        toggleYesterday.onValueChanged.AddListener(OnToggleTomorrowValueChanged);
        toggleRule = GetToggle("Image_BG/ToggleGroup/Toggle_Rule");
        toggleRule.onValueChanged.AddListener(OnToggleRuleValueChanged);

        goRuleTemp = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "Image_BG_Rule_Text") as GameObject;
        goRankTextTemp = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "TextGroup") as GameObject;
        goRankItem = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "huafeisaiitem") as GameObject;
        StartCoroutine(GetRankData());
    }

    /// <summary>
    /// Each tab handler acts only on true, showing its own scroll view and hiding the other two; a
    /// false call changes nothing.
    /// </summary>
    public void OnToggleTodayValueChanged(bool isOn)
    {
        if(isOn)
        {
            scrollToday.gameObject.SetActive(true);
            scrollYesterday.gameObject.SetActive(false);
            scrollRule.gameObject.SetActive(false);
        }
    }

    public void OnToggleTomorrowValueChanged(bool isOn)
    {
        if(isOn)
        {
            scrollToday.gameObject.SetActive(false);
            scrollYesterday.gameObject.SetActive(true);
            scrollRule.gameObject.SetActive(false);
        }
    }

    public void OnToggleRuleValueChanged(bool isOn)
    {
        if(isOn)
        {
            scrollToday.gameObject.SetActive(false);
            scrollYesterday.gameObject.SetActive(false);
            scrollRule.gameObject.SetActive(true);
            // A failed or rejected request leaves rulePage false and clears ruleAsking, so the
            // next selection of the tab asks again.
            if(!rulePage && !ruleAsking)
            {
                ruleAsking = true;
                StartCoroutine(GetRuleInfo());
            }
        }
    }
    /// <summary>
    /// 获取话费赛排行榜数据
    /// </summary>
    /// <returns></returns>
    IEnumerator GetRankData()
    {
        // The body is a JSON object of uid and token encoded as UTF-8; passing bytes to WWW makes
        // the request a POST.
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);

        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.GET_TELFEE_RANK, postBytes);
        // The coroutine resumes once the request has finished, with either text or an error.
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                // result is compared as a string, so only an exact "0" fills the lists; any other
                // value or a missing key leaves both lists empty.
                if (jd["result"].ToString() == "0")
                {
                    #region 今日排行
                    if (jd.Keys.Contains("todayRank"))
                    {
                        // i counts every entry, null ones included, so a null entry still uses up
                        // a rank: for entries A, null, B, A gets "a" and B gets "c".
                        int i = 0;
                        foreach (JsonData js in jd["todayRank"])
                        {
                            i++;
                            if (js != null)
                            {
                                GameObject go = GameObject.Instantiate(goRankItem, scrollToday.transform.Find("Viewport/Content"));
                                if (js.Keys.Contains("nick"))
                                {
                                    go.transform.Find("Text_Name").GetComponent<Text>().text = js["nick"].ToString();
                                }
                                if (js.Keys.Contains("Score"))
                                {
                                    go.transform.Find("Text_FenNum").GetComponent<Text>().text = js["Score"].ToString();
                                }
                                // The avatar is fetched only for an icon value longer than two
                                // characters; otherwise the prefab's head image stays.
                                if(js.Keys.Contains("icon") && js["icon"].ToString().Length > 2)
                                {
                                    AsyncImageDownload.Instance.SetAsyncImage(js["icon"].ToString(), go.transform.Find("Image_Head_BG/Image_Head_Mask/Image_Head").GetComponent<Image>());
                                }
                                // Ranks 1 to 3 get the strings "a", "b" and "c" in Text_Index, and
                                // rank 4 onward shows the number itself.
                                if (i == 1)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "a";
                                }
                                else if (i == 2)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "b";
                                }
                                else if (i == 3)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "c";
                                }
                                else
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = i.ToString();
                                }
                            }
                        }

                        todayPage = true;
                    }
                    #endregion
                    #region 昨日排行
                    // Rows are built the same way as for today, but into the yesterday scroll view
                    // and from the "yesterdayRank" entries.
                    if (jd.Keys.Contains("yesterdayRank"))
                    {
                        int i = 0;
                        foreach (JsonData js in jd["yesterdayRank"])
                        {
                            i++;
                            if (js != null)
                            {
                                GameObject go = GameObject.Instantiate(goRankItem, scrollYesterday.transform.Find("Viewport/Content"));
                                if (js.Keys.Contains("nick"))
                                {
                                    go.transform.Find("Text_Name").GetComponent<Text>().text = js["nick"].ToString();
                                }
                                if (js.Keys.Contains("Score"))
                                {
                                    go.transform.Find("Text_FenNum").GetComponent<Text>().text = js["Score"].ToString();
                                }
                                if (js.Keys.Contains("icon") && js["icon"].ToString().Length > 2)
                                {
                                    AsyncImageDownload.Instance.SetAsyncImage(js["icon"].ToString(), go.transform.Find("Image_Head_BG/Image_Head_Mask/Image_Head").GetComponent<Image>());
                                }
                                if (i == 1)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "a";
                                }
                                else if (i == 2)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "b";
                                }
                                else if (i == 3)
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = "c";
                                }
                                else
                                {
                                    go.transform.Find("Text_Index").GetComponent<Text>().text = i.ToString();
                                }
                            }
                        }

                        yesterdayPage = true;
                    }
                    #endregion
                }
            }
        }
        else
        {
            // On a network error nothing is built and both page flags stay false.
            Loger.Log(www.error);
        }
    }
    /// <summary>
    /// 获取话费赛规则数据
    /// </summary>
    /// <returns></returns>
    IEnumerator GetRuleInfo()
    {
        // Builds the rule tab's content in order: the rule text, then either the phone line or the
        // phone form, then a reward heading holding one row per reward entry.
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);

        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.GET_TELFEE_AWARD_RULE, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if(jd["result"].ToString() == "0")
                {
                    if(jd.Keys.Contains("data"))
                    {
                        // jd1 is the "data" object parsed again from its own JSON, and every key
                        // below is read from it.
                        JsonData jd1 = JsonMapper.ToObject(jd["data"].ToJson());
                        #region 话费赛规则
                        if (jd1.Keys.Contains("telfee_rule"))
                        {
                            GameObject go = GameObject.Instantiate(goRuleTemp, scrollRule.transform.Find("Viewport/Content"));
                            string str = jd1["telfee_rule"].ToString();
                            // Each 'T' in the rule string becomes a line break, so "aTb" shows as
                            // two lines.
                            go.transform.Find("Text").GetComponent<Text>().text = str.Replace('T', '\n');
                        }
                        #endregion
                        #region 我的手机号
                        // A phone value longer than two characters is shown as a line of text; a
                        // shorter or missing value adds the entry form and wires its OK button.
                        if (jd1.Keys.Contains("phone") && jd1["phone"].ToString().Length > 2)
                        {
                            GameObject go = GameObject.Instantiate(goRuleTemp, scrollRule.transform.Find("Viewport/Content"));
                            go.transform.Find("Text").GetComponent<Text>().text = string.Format("我的手机号：<color=#E0360FFF >{0}</color>", jd1["phone"].ToString());
                        }
                        else
                        {
                            GameObject temp = ABManager.ins.LoadPrefab(uiData.shortAssetbundle, "Image_BG_Rule_Phone") as GameObject;
                            phoneObj = GameObject.Instantiate(temp, scrollRule.transform.Find("Viewport/Content"));
                            phoneObj.transform.Find("Button_OK").GetComponent<Button>().onClick.AddListener(OnBtnPhoneOkClicked);
                        }
                        #endregion
                        if(jd1.Keys.Contains("list"))
                        {
                            int index = 0;
                            JsonData jd2 = JsonMapper.ToObject(jd1["list"].ToJson());
                            // This heading block, with its text centered, is the parent of every
                            // reward row added below.
                            GameObject go = GameObject.Instantiate(goRuleTemp, scrollRule.transform.Find("Viewport/Content"));
                            Text text = go.transform.Find("Text").GetComponent<Text>();
                            text.text = "奖励";
                            text.alignment = TextAnchor.MiddleCenter;

                            foreach (KeyValuePair<string, JsonData> item in jd2)
                            {
                                index++;
                                string keyStr = item.Key;
                                JsonData valueJD = item.Value;
                                string valueStr = "";
                                // Each amount is added only when it is present and parses above
                                // zero with int.Parse; telfee 10, gem 0 and coin 500 give
                                // "10话费500金币", and all zeros give an empty right text.
                                if (valueJD.Keys.Contains("telfee") && int.Parse(valueJD["telfee"].ToString()) > 0)
                                {
                                    valueStr += valueJD["telfee"].ToString() + "话费";
                                }
                                if (valueJD.Keys.Contains("gem") && int.Parse(valueJD["gem"].ToString()) > 0)
                                {
                                    valueStr += valueJD["gem"].ToString() + "元宝";
                                }
                                if (valueJD.Keys.Contains("coin") && int.Parse(valueJD["coin"].ToString()) > 0)
                                {
                                    valueStr += valueJD["coin"].ToString() + "金币";
                                }
                                // The first three entries, in response order, get a fixed color on
                                // the right text; later entries keep the default color and use
                                // font size 32 on both texts.
                                if(index < 4)
                                {
                                    GameObject textGo = GameObject.Instantiate(goRankTextTemp, go.transform);
                                    textGo.transform.Find("Text_Left").GetComponent<Text>().text = keyStr + ":";
                                    textGo.transform.Find("Text_Right").GetComponent<Text>().text = valueStr;
                                    textGo.transform.Find("Text_Right").GetComponent<Text>().color = new Color(0.8784f, 0.2111f, 0.0588f);
                                }
                                else
                                {
                                    GameObject textGo = GameObject.Instantiate(goRankTextTemp, go.transform);
                                    textGo.transform.Find("Text_Left").GetComponent<Text>().text = keyStr + ":";
                                    textGo.transform.Find("Text_Left").GetComponent<Text>().fontSize = 32;
                                    textGo.transform.Find("Text_Right").GetComponent<Text>().text = valueStr;
                                    textGo.transform.Find("Text_Right").GetComponent<Text>().fontSize = 32;
                                }
                            }
                        }
                    }
                    // Rebuilding now makes the content's size match the blocks just added; this
                    // rebuild and rulePage also happen when "data" is absent.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRule.transform.Find("Viewport/Content").GetComponent<RectTransform>());
                    rulePage = true;
                }
            }
        }
        else
        {
            Loger.Log(www.error);
        }
        // This line runs after success, rejection and network error alike, so the next tab
        // selection can start a new request.
        ruleAsking = false;
    }

    public void OnBtnPhoneOkClicked()
    {
        if(phoneObj != null)
        {
            InputField inputFiled1 = phoneObj.transform.Find("InputField_Phone1").GetComponent<InputField>();
            InputField inputFiled2 = phoneObj.transform.Find("InputField_Phone2").GetComponent<InputField>();
            // Only emptiness and equality are checked, so "123" typed in both fields passes.
            if(inputFiled1.text.Length < 1 || inputFiled2.text.Length < 1)
            {
                EC.dispatch(EventList.LOBBY_SHOW_MSG, "请输入正确的手机号码");
            }
            else if(inputFiled1.text != inputFiled2.text)
            {
                EC.dispatch(EventList.LOBBY_SHOW_MSG, "两次输入的号码不一致");
            }
            else
            {
                StartCoroutine(GetTelfeeExchange(inputFiled1.text, inputFiled2.text));
            }
        }
        // The click sound plays on every press, whether or not a request goes out.
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    IEnumerator GetTelfeeExchange(string phoneNum1, string phoneNum2)
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        // Both typed numbers are sent, as phone and verifyPhone, next to uid and token.
        dataHash.Add("phone", phoneNum1);
        dataHash.Add("verifyPhone", phoneNum2);

        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        // The request uses the same endpoint constant as GetRuleInfo.
        WWW www = new WWW(Common.server_ip + PhpConst.GET_TELFEE_AWARD_RULE, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                // Only result "0" replaces the form; the message and gem below are applied for any
                // parsed response.
                if (jd["result"].ToString() == "0")
                {
                    if(phoneObj != null)
                    {
                        // Destroy is deferred to the end of the frame, so the loop sees every
                        // original child before any of them goes away.
                        for(int i=0;i<phoneObj.transform.childCount;i++)
                        {
                            Destroy(phoneObj.transform.GetChild(i).gameObject);
                        }
                        // A copy of the rule template's Text child, centered through its anchors
                        // and position, takes the place of the form's content.
                        GameObject textObj = GameObject.Instantiate(goRuleTemp.transform.Find("Text").gameObject, phoneObj.transform);
                        textObj.GetComponent<Text>().text = string.Format("我的手机号：<color=#E0360FFF>{0}</color>", phoneNum2);
                        textObj.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                        textObj.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f,0.5f);
                        textObj.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                        textObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                        // The form keeps its width and shrinks to 100 units high.
                        phoneObj.GetComponent<RectTransform>().sizeDelta = new Vector2(phoneObj.GetComponent<RectTransform>().sizeDelta.x, 100);
                    }
                }
            }
            if(jd.Keys.Contains("msg"))
            {
                EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
            }
            if(jd.Keys.Contains("gem"))
            {
                // gem from the response, read with int.Parse, overwrites the player's stored
                // amount.
                RoleManager.ins.roleInfo.gem = int.Parse(jd["gem"].ToString());
            }
        }
        else
        {
            Loger.Log(www.error);
        }
    }

    public void OnBtnCloseClicked()
    {
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
