/*
 * Drives the login screen. On start it wires the buttons, refills the input boxes from saved
 * preferences and asks the server whether this app version may be used. If the version is allowed,
 * asset bundles download one by one behind a progress slider, then the WeChat button appears and a
 * saved WeChat code can log in by itself. Account, WeChat and guest logins each post a form to the
 * login address, store the decoded reply in RoleManager and load the "lobby" scene.
 * ShowCreateRoomPanel is subscribed to run once when that scene finishes loading. Registration
 * saves the new account and returns to the login panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class LoginController : BaseView
{

    public string uuid = "";

    /// <summary>
    /// Time of the first back-key press on Android; 0 means no press is pending.
    /// </summary>
    private float exitTime = 0;
    public string nick = "";
    /// <summary>
    /// Set at the end of GetVersionPermission; PreloadCor moves the slider only while this is true.
    /// </summary>
    private bool isCheckedVersion = false;

    //需要预加载的资源顺序
    private string[] preloadArray = new string[]
    {
        UIConst.MANIFEST_RES_URL,
        UIConst.FONTS_URL,
        UIConst.COMMON_RES,
        UIConst.COMMON_AUDIO_URL,
        UIConst.SC_AUDIO_URL,
        UIConst.JOIN_ROOM_RES_URL,
        UIConst.CREATE_ROOM_RES_URL,
        UIConst.ROOM_MENT_RES_URL,
        UIConst.MYROOM_INFO_RES_URL,
        UIConst.LOBBY_SETTING_RES_URL,
        UIConst.SHOP_PANEL,
        UIConst.MAIL_PANEL,
        UIConst.POP_WINDOW_SMALL_PANEL,
        UIConst.HUA_FEI_RANK_PANEL,
        UIConst.HU_PAI_URL
    };

    public GameObject loginUI;
    public GameObject registerUI;

    public UnityEngine.UI.Button loginBtn;
    public UnityEngine.UI.Button showRegisterBtn;
    public UnityEngine.UI.Button registerBtn;

    public UnityEngine.UI.Button guestLogin;
    public UnityEngine.UI.Button guestLoginApple;
    public UnityEngine.UI.Button wechatBtn;
    public UnityEngine.UI.Button testBtn;

    private UnityEngine.UI.Dropdown serverDropdown;

    private UnityEngine.UI.Text lblTip;


    public UnityEngine.UI.Image imageVersionPanel;
    public UnityEngine.UI.Button btnDownload;
    /// <summary>
    /// Filled only from the config reply's downloadUrl key, and opened by the download button.
    /// </summary>
    private string downloadUrl;


    public string userName;
    public string pwd;
    public string uid;


    public UnityEngine.UI.Slider slider;

    public bool isGuest;
    void Awake()
    {
        SetGameObjectList();
    }

    /// <summary>
    /// Copies saved preferences into the fields and input boxes. The account is applied after uuid,
    /// so a saved account replaces the uuid in the username box. The stored password goes through
    /// OpenPassword, so its box gets plain text or an empty string.
    /// </summary>
    void ReadPrefabs()
    {
        string str;
        if (PlayerPrefs.GetString("uuid") != null)
        {
            uuid = str = PlayerPrefs.GetString("uuid");
            GetInputField("loginui/usernameInputField").text = str;

            if (PlayerPrefs.GetString("nick") != null)
            {
                nick = str = PlayerPrefs.GetString("nick");
                GetInputField("loginui/nickinput").text = str;
            }
        }
        if (PlayerPrefs.GetString("account") != null)
        {
            userName = str = PlayerPrefs.GetString("account");
            GetInputField("loginui/usernameInputField").text = str;
        }
        if (PlayerPrefs.GetString("password") != null)
        {
            pwd = str = OpenPassword(PlayerPrefs.GetString("password"));
            GetInputField("loginui/pwdinputfield").text = str;
        }
    }

    // The saved password is kept enciphered (AES, with a key made from this device's identifier), never in plain text.
    static string SealPassword(string password)
    {
        // Aes.Create makes a fresh random IV for each call, so sealing the same password twice
        // gives different text; that IV is stored in front of the cipher text.
        using (Aes aes = Aes.Create())
        {
            aes.Key = PasswordKey();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(password);
            byte[] sealedData = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            // Format is base64(IV) + ":" + base64(cipher). Base64 contains no ':', so
            // OpenPassword's split yields exactly these two parts.
            return System.Convert.ToBase64String(aes.IV) + ":" + System.Convert.ToBase64String(sealedData);
        }
    }

    // Nothing saved, or a value not sealed on this device, gives an empty password.
    static string OpenPassword(string saved)
    {
        try
        {
            // An empty or foreign value gives fewer than two parts or bad base64, and the
            // resulting exception lands in the catch below.
            string[] parts = saved.Split(':');
            using (Aes aes = Aes.Create())
            {
                aes.Key = PasswordKey();
                aes.IV = System.Convert.FromBase64String(parts[0]);
                byte[] data = System.Convert.FromBase64String(parts[1]);
                return System.Text.Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
        catch (System.Exception)
        {
            return "";
        }
    }

    /// <summary>
    /// SHA-256 of the device identifier yields 32 bytes, so AES runs with a 256-bit key that the
    /// same device derives identically every time.
    /// </summary>
    static byte[] PasswordKey()
    {
        using (SHA256 sha = SHA256.Create())
        {
            return sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
        }
    }

    public override void Start()
    {
        loginBtn = GetButton("loginui/loginButton",OnLogin,true,true);
        showRegisterBtn = GetButton("loginui/registerButton",OnShowRegister,true,true);
        registerBtn = GetButton("registerui/registerButton",OnRegister,true,true);
        wechatBtn = GetButton("Button_WechatLogin",OnBtnWechatLoginClicked,true,true);
        testBtn = GetButton("Button_Test", OnBtnTestClicked, true, true);
        

        loginUI = GetGameObject("loginui", "");
        registerUI = GetGameObject("registerui", "");
        imageVersionPanel = GetImage("Image_VersionTip");
        btnDownload = GetButton("Image_VersionTip/Button_Download", OnBtnDownloadClicked, true, true);

        // The register panel is placed over the login panel and hidden, so OnShowRegister swaps
        // the two in one spot.
        registerUI.transform.position = loginUI.transform.position;
        registerUI.transform.localPosition = loginUI.transform.localPosition;
        registerUI.SetActive(false);
        slider = GetSlider("Slider");
        

        guestLogin = GetButton("loginui/guestlogin", OnGuestLogin, true, true);
        

        imageVersionPanel.gameObject.SetActive(false);

        serverDropdown = transform.Find("loginui/severDropdown").gameObject.GetComponent<UnityEngine.UI.Dropdown>();
        serverDropdown.onValueChanged.AddListener(ChangeServer);
        lblTip = GetText("lblTip");

        wechatBtn.gameObject.SetActive(false);

        // Saved values are restored before the version check starts, so the boxes are filled while
        // the config request is pending.
        ReadPrefabs();
        StartCoroutine(GetVersionPermission());

        #region 微信登陆回调
        // The native side delivers WeChat login results to OnWechatLoginCallback through this
        // delegate.
        App2UnityController.instance.onWechatLogin = OnWechatLoginCallback;
        
        if (RuntimePlatform.Android == Application.platform)
        {
            App2UnityController.instance.GetGetChannelId();
        }
        #endregion
    }

    // The servers of the dropdown's entries (the start may set them).
    public static string[] sers_array = { "http://game-server.example:8721/", "http://203.0.113.10:8721/" };

    /// <summary>
    /// The dropdown index selects the same index in sers_array, so the dropdown's options must
    /// follow the array's order. Common.server_ip is rewritten only when the chosen entry differs.
    /// </summary>
    void ChangeServer(int value)
    {
        if (serverDropdown != null)
        {
            if (Common.server_ip.CompareTo(sers_array[value]) != 0)
            {
                Common.server_ip = sers_array[value];
            }
            
        }
    }



    public  void Update()
    {
        if (Application.platform ==RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Example: a press at 10 s stores 10 and shows the tip. A second press at 11.5 s
                // (1.5 < 3) quits. A second press at 14 s restarts the wait from 14.
                if (exitTime < 1)
                {
                    exitTime = Time.time;
                    lblTip.text = "再按一次退出！";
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
                        lblTip.text = "再按一次退出！";
                    }
                }
            }
        }
    }

    public  void OnLogin()
    {
        Loger.Log("用户尝试登录");

        userName = GetInputField("loginui/usernameInputField").text;
        pwd = GetInputField("loginui/pwdinputfield").text;
        // Name and sealed password are saved before the empty checks, so even an empty entry
        // replaces what was saved; uid is set to the name as well.
        PlayerPrefs.SetString("account", userName);
        PlayerPrefs.SetString("password", SealPassword(pwd));
        PlayerPrefs.SetString("uid", userName);
        if (string.IsNullOrEmpty(userName))
        {
            GetText("loginui/loginerrortext").text = "用户名不能为空";
            return;
        }
        if (string.IsNullOrEmpty(pwd))
        {
            GetText("loginui/loginerrortext").text = "密码不能为空";
            return;
        }
        StartCoroutine(SendLoginRequest());
    }
    IEnumerator SendLoginRequest()
    {
        byte[] postBytes = PhpInfoFactory.CreateLoginForm("", userName, pwd, "reg",
            Common.GetDeviceType(), Common.GetNetMode(), nick, "0", Common.GetRandomImei(), "", "", SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier, "0", "", "", "");
        WWW login = new WWW(Common.server_ip + PhpConst.LOGIN_URL, postBytes);

        yield return login;
        // A transport error is only logged; nothing is shown to the user.
        if (string.IsNullOrEmpty(login.error))
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(login.text);
            if (jd.Keys.Contains("result"))
            {
                // A reply without "result" is ignored. A result of "0" means success; any other
                // value shows the server's msg under the login form.
                if ( jd["result"].ToString()=="0")
                {
                    Loger.Log("登录成功");
                    S2CLogin slogin = JsonHelper.Decode<S2CLogin>(login.text);
                    RoleManager.ins.roleInfo = slogin;
                    RoleManager.ins.roleInfo.prop = RoleManager.ins.roleInfo.prop;
                    // Subscribing before LoadScene lets ShowCreateRoomPanel run once the lobby
                    // scene has loaded; it unsubscribes itself there.
                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += ShowCreateRoomPanel;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("lobby");

                }
                else
                {
                    SetLoginError(jd["msg"].ToString());
                }
            }
        }
        else
        {

            Loger.Log(login.error);
        }
    }
    public void OnShowRegister(  )
    {
        OnShowRegister(true);
    }

    public void OnBtnWechatLoginClicked( )
    {
        App2UnityController.instance.SendWechatLogin();
    }

    public void OnBtnTestClicked()
    {
        // Only shows or hides the login panel; the register panel is left as it is.
        loginUI.SetActive(!loginUI.activeSelf);
    }

    /// <summary>
    /// Run through Invoke from PreloadCor. A code stored by an earlier successful WeChat login is
    /// replayed at once, and the button is shown whether or not a code exists.
    /// </summary>
    public void InvokeWechatLoginFunc()
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WechatCode")))
        {
            OnWechatLoginCallback(PlayerPrefs.GetString("WechatCode"));
        }

        wechatBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 微信登陆回调
    /// </summary>
    /// <param name="wechatCode"></param>
    public void OnWechatLoginCallback(string wechatCode)
    {
        // The token and open id saved by an earlier success are sent with the new code; they are
        // empty strings when none were saved.
        string access_token = PlayerPrefs.GetString("WechatAccessToken", "");
        string openid = PlayerPrefs.GetString("WechatOpenId", "");
        StartCoroutine(SendWechatLoginRequest(wechatCode, access_token, openid));
    }

    IEnumerator SendWechatLoginRequest(string wechatCode, string access_token, string openid)
    {
        // The loading overlay opened here is closed at the end on every path: success, server
        // refusal or transport error.
        UIManager.ins.ShowLoading(this.transform);
        byte[] postBytes = PhpInfoFactory.CreateLoginForm("", "", "", "wechat",
            Common.GetDeviceType(), Common.GetNetMode(), "", "0", Common.GetRandomImei(), "", "", SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier, "0", wechatCode, access_token, openid);
        WWW login = new WWW(Common.server_ip + PhpConst.LOGIN_URL, postBytes);

        yield return login;
        if (string.IsNullOrEmpty(login.error))
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(login.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    Loger.Log("登录成功++++++++++");
                    // The code is kept only after success, so InvokeWechatLoginFunc replays only a
                    // code that the server accepted.
                    PlayerPrefs.SetString("WechatCode", wechatCode);
                    S2CLogin slogin = JsonHelper.Decode<S2CLogin>(login.text);
                    RoleManager.ins.roleInfo = slogin;

                    // Token and open id must both be non-empty before either is saved, so a
                    // partial reply keeps the previous pair.
                    if (!string.IsNullOrEmpty(RoleManager.ins.roleInfo.access_token) && !string.IsNullOrEmpty(RoleManager.ins.roleInfo.openid))
                    {
                        PlayerPrefs.SetString("WechatAccessToken", RoleManager.ins.roleInfo.access_token);
                        PlayerPrefs.SetString("WechatOpenId", RoleManager.ins.roleInfo.openid);
                    }

                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += ShowCreateRoomPanel;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("lobby");

                }
                else
                {
                    Loger.Log( jd["msg"]);
                }
            }
        }
        else
        {

            Loger.Log( login.error);
        }
        UIManager.ins.HideLoading();
    }
    public void OnShowRegister(bool value)
    {
        // True shows the register panel and hides the login panel; false does the reverse.
        registerUI.SetActive(value);
        loginUI.SetActive(!value);
    }
    public void OnRegister()
    {
        StartCoroutine(SendRegisterRequest());
    }

    IEnumerator SendRegisterRequest()
    {
        // Read from the register panel's own inputs; these also overwrite userName and pwd.
        userName = GetInputField("registerui/usernameInputField").text;
        pwd = GetInputField("registerui/pwdinputfield").text;
        string dui = SystemInfo.deviceUniqueIdentifier;

        byte[] postBytes = PhpInfoFactory.CreateAccountForm("reg", userName, pwd,
            "", 0, "", Common.GetRandomImei(), "", "", SystemInfo.deviceModel, dui);
        WWW registerWWW = new WWW(Common.server_ip + PhpConst.REGISTER_URL, postBytes);

        yield return registerWWW;
        if (string.IsNullOrEmpty(registerWWW.error))
        {
            Loger.Log(registerWWW.text);

            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(registerWWW.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString()=="0")
                {
                    // Saves the account and uid from the reply and the typed password sealed.
                    // ReadPrefabs then copies them into the login boxes before the view switches
                    // back.
                    S2CCreateAccount ca = JsonHelper.Decode<S2CCreateAccount>(registerWWW.text);
                    PlayerPrefs.SetString("account", ca.account);
                    PlayerPrefs.SetString("password", SealPassword(pwd));
                    PlayerPrefs.SetString("uid", ca.uid);
                    Loger.Log( ca.msg);
                    ReadPrefabs();
                    OnShowRegister(false);
                }
                else
                {
                    lblTip.text = jd["msg"].ToString();
                }
            }
        }
        else
        {
            Loger.Log(registerWWW.error);
        }
    }

    void OnGuestLogin()
    {
        StartCoroutine(GuestLogin());
    }

    /// <summary>
    /// 打开更新地址
    /// </summary>
    public void OnBtnDownloadClicked()
    {
        App2UnityController.instance.GotoNativeBrowser(downloadUrl);
    }
    public IEnumerator GetVersionPermission()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        // Sent as a JSON object with "version" and "platform" keys.
        dataHash.Add("version", Application.version);
        dataHash.Add("platform", Application.platform.ToString());
        string json = LitJson.JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_CONFIG, postBytes);

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            //此处省略了先解读在转化这一步骤
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd.Keys.Contains("isUsed"))
                {
                    // "isUsed" true starts preloading. False shows the version panel with the
                    // download address and message when the reply has them. A reply without isUsed
                    // starts neither.
                    bool isOk = bool.Parse(jd["isUsed"].ToString());
                    if (isOk)
                    {
                        StartPreload();
                    }
                    else
                    {
                        imageVersionPanel.gameObject.SetActive(true);
                        if (jd.Keys.Contains("downloadUrl"))
                        {
                            downloadUrl = jd["downloadUrl"].ToString();
                            imageVersionPanel.transform.Find("Text_Url").GetComponent<UnityEngine.UI.Text>().text = downloadUrl;
                            
                        }
                        if (jd.Keys.Contains("msg"))
                        {
                            imageVersionPanel.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = jd["msg"].ToString();
                        }
                    }
                }

                //IOS审核配置
                if (jd.Keys.Contains("ios"))
                {
                    if (jd["ios"].ToString().Length > 0)
                    {
                        LitJson.JsonData jdIOS = jd["ios"];
                        if (jdIOS != null)
                        {
                            //IOS审核模式打开
                            if (jdIOS.Keys.Contains("iosCheck") && jdIOS["iosCheck"].ToString() == "1")
                            {
                                // In iOS check mode (ios.iosCheck is "1") the guest button is
                                // looked up again by another path and hidden, and the WeChat
                                // button moves to (300, -349).
                                ConfigManager.ins.isIosCheck = true;
                                guestLogin = GetButton("Button_GuestLogin", OnGuestLogin, true, true);
                                guestLogin.gameObject.SetActive(false);
                                wechatBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(300, -349);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // On a transport error the panel shows a network message with its download button
            // hidden and an OK button that quits the app.
            imageVersionPanel.gameObject.SetActive(true);
            imageVersionPanel.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "糟糕，网络似乎有点问题，请检查网络再重试！";
            btnDownload.gameObject.SetActive(false);
            UnityEngine.UI.Button btn = GetButton("Image_VersionTip/Button_OK", () => { UnityEngine.Application.Quit(); }, true, true);
            btn.gameObject.SetActive(true);
        }
        // Reached after StartPreload has started PreloadCor, which pauses at its first download.
        // By the time that download resumes, this is true, so every bundle advances the slider.
        isCheckedVersion = true;
    }

    IEnumerator GuestLogin()
    {
        string dui = "";
        string ni = "";

        // Outside iOS check mode a random suffix from 0 to 99999 is appended, so each guest login
        // registers under a new device id; in iOS check mode the plain identifier is used.
        dui = SystemInfo.deviceUniqueIdentifier + Random.Range(0, 100000);

        if (ConfigManager.ins.isIosCheck)
        {
            dui = SystemInfo.deviceUniqueIdentifier;
        }

        ni = "麻将" + Random.Range(0, 100000);
        string imei = Common.GetRandomImei();

        Loger.Log(dui, imei, SystemInfo.deviceModel);
        byte[] postBytes = PhpInfoFactory.CreateGuestLogin(Common.DEVICE_PC, Common.NETMODE_ETHERNET, ni, "", imei, "", "", SystemInfo.deviceModel, dui, 0, "");

        WWW wwwGuestRegister = new WWW(Common.server_ip + PhpConst.REGISTER_GUEST_URL, postBytes);

        yield return wwwGuestRegister;
        if (string.IsNullOrEmpty(wwwGuestRegister.error))
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(wwwGuestRegister.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    S2CGuestRegister gr = JsonHelper.Decode<S2CGuestRegister>(wwwGuestRegister.text);
                    ReadPrefabs();
                    // The registration reply's uid, password and did feed the login request, along
                    // with the nickname and imei made here.
                    StartCoroutine(SendQuestLoginRequest(gr, ni, imei));
                }
                else
                {
                    Loger.Log(  jd["msg"]);
                }
            }
        }
        else
        {
            Loger.Log(  wwwGuestRegister.error);
        }
    }
    IEnumerator SendQuestLoginRequest(S2CGuestRegister gr, string nic, string imei)
    {
        // gr.uid fills both of the first two form fields.
        byte[] postBytes = PhpInfoFactory.CreateLoginForm(gr.uid, gr.uid, gr.password, "yzx",
            Common.GetDeviceType(), Common.GetNetMode(), nic, "yz", imei, "", "", SystemInfo.deviceModel, gr.did, "0", "", "", "");

        WWW registerWWW = new WWW(Common.server_ip + PhpConst.LOGIN_URL, postBytes);

        yield return registerWWW;
        if (string.IsNullOrEmpty(registerWWW.error))
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(registerWWW.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    Loger.Log("登录成功");
                    S2CLogin slogin = JsonHelper.Decode<S2CLogin>(registerWWW.text);
                    RoleManager.ins.roleInfo = slogin;
                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += ShowCreateRoomPanel;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("lobby");

                }
                else
                {
                    Loger.Log( jd["msg"]);

                }
            }
        }
        else
        {
            Loger.Log(registerWWW.error);

        }
    }

    public void SetLoginError(string value)
    {
        GetText("loginui/loginerrortext").text = value;
    }

    /// <summary>
    /// Activates the "lobby" object under "lobbyCanvas" and attaches LobbyController. It then
    /// unsubscribes, so a later scene load neither runs this again nor adds a second controller.
    /// </summary>
    public void ShowCreateRoomPanel(UnityEngine.SceneManagement.Scene scence, UnityEngine.SceneManagement.LoadSceneMode mod)
    {
        GameObject canvasObj = GameObject.Find("lobbyCanvas");
        GameObject lobbyObj = canvasObj.transform.Find("lobby").gameObject;
        lobbyObj.SetActive(true);
        lobbyObj.AddComponent<LobbyController>();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= ShowCreateRoomPanel;
    }

    private void StartPreload()
    {
        if (lblTip) lblTip.text = "正在加载...";
        StartCoroutine(PreloadCor());
    }

    IEnumerator PreloadCor()
    {
        // The bundles are preloaded once, at the game's start; so is the automatic WeChat login.
        bool gameStart = !ConfigManager.ins.isLoadAssert;
        // gameStart is false once isLoadAssert is set, so coming back to this screen skips every
        // download.
        if (gameStart)
        {
            for (int i = 0; i < preloadArray.Length; ++i)
            {
                WWW www = new WWW(Common.GetAssetsPath(preloadArray[i]));
                yield return www;

                // A failed bundle is logged and skipped; the loop goes on and the slider still
                // advances.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Loger.Log(preloadArray[i],"未加载完成");
                }
                else if (preloadArray[i] == UIConst.MANIFEST_RES_URL)
                {
                    // The manifest bundle's "AssetBundleManifest" asset goes to UIManager; the two
                    // audio bundles go to AudioManager.
                    AssetBundleManifest abm = www.assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
                    UIManager.ins.InitManifest(abm);
                }
                else if (preloadArray[i] == UIConst.SC_AUDIO_URL)
                {
                    AudioManager.ins.SetLocalAudio(www.assetBundle);
                }
                else if (preloadArray[i] == UIConst.COMMON_AUDIO_URL)
                {
                    AudioManager.ins.SetLoadCommonAudio(www.assetBundle);
                }
                else if (preloadArray[i] == UIConst.COMMON_RES)
                {
                    // Common resources and fonts are registered under their own key. The remaining
                    // bundles use the key plus ".assetbundle", with the extra true flag.
                    ABManager.ins.AddAssetBundle(preloadArray[i], www.assetBundle);
                }
                else if (preloadArray[i] == UIConst.FONTS_URL)
                {
                    ABManager.ins.AddAssetBundle(preloadArray[i], www.assetBundle);
                }
                else
                {
                    ABManager.ins.AddAssetBundle(preloadArray[i] + ".assetbundle", www.assetBundle, true);
                }

                //更改进度条状态
                if (isCheckedVersion)
                {
                    if (this.slider != null)
                    {
                        // Example: with 15 entries, after the third bundle i is 2 and the slider
                        // shows 3/15 = 0.2.
                        this.slider.value = (i + 1.0f) / preloadArray.Length;
                    }
                }
                if (i == preloadArray.Length - 1)
                {
                    // Hidden after the last entry, whether or not that entry loaded.
                    this.slider.gameObject.SetActive(false);
                }
            }
        }
        Loger.Log("全部预加载完了");
        ConfigManager.ins.isLoadAssert = true;
        if (lblTip) lblTip.text = "";
        wechatBtn.enabled = true ;
        wechatBtn.gameObject.SetActive(true);
        // On iPhone in iOS check mode the guest button is shown and no automatic WeChat login is
        // tried. Otherwise the automatic login is tried only on the first pass, after 0.1 s.
        if (Application.platform == RuntimePlatform.IPhonePlayer && ConfigManager.ins.isIosCheck && guestLogin != null)
        {
            guestLogin.gameObject.SetActive(true);
        }
        else if (gameStart)
        {
            Invoke("InvokeWechatLoginFunc", 0.1f);
        }
        
    }

    IEnumerator GetAnnounceMsg()
    {
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        // Uses the uid and token of the role stored by a successful login.
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("type", "0");
        string json = LitJson.JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);

        WWW www = new WWW(Common.server_ip + PhpConst.GET_ANNOUNCE_MSG, postBytes);

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            //此处省略了先解读在转化这一步骤
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                if (jd["result"].ToString() == "0")
                {
                    if (jd.Keys.Contains("list"))
                    {
                        if (jd.Keys.Contains("announcement"))
                        {
                            // Needs both "list" and "announcement" in the reply. The announcement
                            // is serialized and parsed again, and its content, if present, becomes
                            // ConfigManager.strNotice.
                            LitJson.JsonData jd1 = LitJson.JsonMapper.ToObject(jd["announcement"].ToJson());
                            if (jd1.Keys.Contains("content"))
                            {
                                ConfigManager.ins.strNotice = jd1["content"].ToString();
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
