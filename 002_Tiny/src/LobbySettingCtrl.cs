/*
 * Drives the lobby settings panel, where three tab toggles switch between the Setting, WanFa and
 * FanKui views and the WanFa view has four sub-tabs. Start looks up every control by hierarchy
 * path, restores the saved background-music choice and attaches listeners, and then InitEvents
 * loads the saved volumes and switches. Audio choices are written to PlayerPrefs and applied
 * through AudioManager and ConfigManager. Option 5 plays a local file chosen through
 * App2UnityController and exists only on Android. Text typed in FanKui goes to the lobby socket as
 * a customer-service message.
 */
using UnityEngine;
using UnityEngine.UI;
using packet;
using System.Globalization;

class LobbySettingCtrl : BaseView
{
    private Button btnClose;
    private Toggle togSetting;
    private Toggle togWanFa;
    private Toggle togFanKui;
    private GameObject viewSetting;
    private Slider sliderMusic;
    private Slider sliderEffect;
    private Toggle togChuPaiFanDa;
    private Toggle toggleEffect;
    private Toggle toggleBg;
    private Toggle bgMusic1;
    private Toggle bgMusic2;
    private Toggle bgMusic3;
    private Toggle bgMusic4;
    private Toggle bgMusic5;
    private GameObject viewFanKui;
    private InputField inputFieldFanKui;
    private Button btnSend;
    private GameObject viewWanFa;
    private Toggle togGuiZe;
    private Toggle togFanXing;
    private Toggle togJieSuan;
    private Toggle togMaiMa;
    private GameObject viewGuiZe;
    private GameObject viewFanXing;
    private GameObject viewJieSuan;
    private GameObject viewMaiMa;

    /// <summary>
    /// Set by OnData; a non-empty string makes InitEvents open the FanKui tab. It has that effect
    /// only if OnData ran before Start.
    /// </summary>
    private string showIndex = "";
    public override void Start()
    {
        base.Start();
        // The close button calls this panel's OnDestroy override, which also releases the native
        // music callback.
        btnClose = GetButton("Image_Bg/Button_Close", OnDestroy);
        viewSetting = GetGameObject("Image_Bg/ViewGroup_Setting");
        viewFanKui = GetGameObject("Image_Bg/ViewGroup_FanKui");
        viewWanFa = GetGameObject("Image_Bg/ViewGroup_WanFa");


        togSetting = GetToggle("Image_Bg/ToggleGroup/Toggle_Setting");
        togSetting.onValueChanged.AddListener(OnToggleSettingValueChanged);
        togWanFa = GetToggle("Image_Bg/ToggleGroup/Toggle_WanFa");
        togWanFa.onValueChanged.AddListener(OnToggleWanFaValueChanged);
        togFanKui = GetToggle("Image_Bg/ToggleGroup/Toggle_FanKui");
        togFanKui.onValueChanged.AddListener(OnToggleFanKuiValueChanged);



        sliderMusic = GetSlider("Image_Bg/ViewGroup_Setting/Text_YinYue/Slider");
        sliderMusic.onValueChanged.AddListener(OnVolumeChange);
        sliderEffect = GetSlider("Image_Bg/ViewGroup_Setting/Text_YinXiao/Slider");
        sliderEffect.onValueChanged.AddListener(OnEffectVolumeChange);
        togChuPaiFanDa = GetToggle("Image_Bg/ViewGroup_Setting/Toggle");
        togChuPaiFanDa.onValueChanged.AddListener(OnToggleChuPaiFanDaValueChanged);
        toggleEffect = GetToggle("Image_Bg/ViewGroup_Setting/Text_YinXiao/Toggle_Effect");
        toggleEffect.onValueChanged.AddListener(OnToggleEffectValueChanged);
        toggleBg = GetToggle("Image_Bg/ViewGroup_Setting/Text_YinYue/Toggle_BG");
        toggleBg.onValueChanged.AddListener(OnToggleBGValueChanged);
        bgMusic1 = GetToggle("Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle1");
        bgMusic2 = GetToggle("Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle2");
        bgMusic3 = GetToggle("Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle3");
        bgMusic4 = GetToggle("Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle4");
        bgMusic5 = GetToggle("Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle5");
        // A saved index from 1 to 5 selects a background toggle, and 0, the default when nothing
        // is saved, selects none. These isOn writes happen before the bgMusic listeners are
        // attached below, so restoring the selection does not restart the music.
        int index = PlayerPrefs.GetInt("Setting_Bg_Index", 0);
        if (index == 1)
        {
            bgMusic1.isOn = true;
        }
        else if (index == 2)
        {
            bgMusic2.isOn = true;
        }
        else if (index == 3)
        {
            bgMusic3.isOn = true;
        }
        else if (index == 4)
        {
            bgMusic4.isOn = true;
        }
        else if (index == 5)
        {
            bgMusic5.isOn = true;
        }

        // Option 5 plays a local file and is offered only on Android. Its label shows the last
        // segment of the saved path, so a/b/song.mp3 shows song.mp3; on other platforms the toggle
        // is hidden.
        if (Application.platform == RuntimePlatform.Android)
        {
            string localfile = PlayerPrefs.GetString("backgroundmusic", "");
            if (!string.IsNullOrEmpty(localfile))
            {
                string[] fileArry = localfile.Split('/');
                if (fileArry.Length > 0)
                {
                    bgMusic5.transform.Find("Label").GetComponent<Text>().text = fileArry[fileArry.Length - 1];
                }

            }
            // Registered only on Android and cleared again in OnDestroy.
            App2UnityController.instance.onLocalMusicChoseBack = RefreshLocalMusicFileName;
        }
        else
        {


            bgMusic5.gameObject.SetActive(false);
        }

        bgMusic5.onValueChanged.AddListener(OnToggleBGMusic5Changed);
        bgMusic4.onValueChanged.AddListener(OnToggleBGMusic4Changed);
        bgMusic3.onValueChanged.AddListener(OnToggleBGMusic3Changed);
        bgMusic2.onValueChanged.AddListener(OnToggleBGMusic2Changed);
        bgMusic1.onValueChanged.AddListener(OnToggleBGMusic1Changed);
        bgMusic5.transform.Find("Button").GetComponent<Button>().onClick.AddListener(OnBtnLocalFileClicked);


        inputFieldFanKui = GetInputField("Image_Bg/ViewGroup_FanKui/InputField");
        btnSend = GetButton("Image_Bg/ViewGroup_FanKui/Button_Send");
        btnSend.onClick.AddListener(OnBtnSendClicked);

        viewGuiZe = GetGameObject("Image_Bg/ViewGroup_WanFa/view/ruleview");
        viewFanXing = GetGameObject("Image_Bg/ViewGroup_WanFa/view/fanview");
        viewJieSuan = GetGameObject("Image_Bg/ViewGroup_WanFa/view/jiesuanview");
        viewMaiMa = GetGameObject("Image_Bg/ViewGroup_WanFa/view/maimaview");
        togGuiZe = GetToggle("Image_Bg/ViewGroup_WanFa/toggroup/rule");
        togGuiZe.onValueChanged.AddListener(OnTogGuiZeValueChanged);
        togFanXing = GetToggle("Image_Bg/ViewGroup_WanFa/toggroup/fan");
        togFanXing.onValueChanged.AddListener(OnTogFanXingValueChanged);
        togJieSuan = GetToggle("Image_Bg/ViewGroup_WanFa/toggroup/jiesuan");
        togJieSuan.onValueChanged.AddListener(OnTogJieSuanValueChanged);
        togMaiMa = GetToggle("Image_Bg/ViewGroup_WanFa/toggroup/maima");
        togMaiMa.onValueChanged.AddListener(OnTogMaiMaValueChanged);
        // Runs last, after every listener is attached, so setting a slider or toggle here to a
        // value that differs from its current one fires its handler and applies the same setting
        // again.
        InitEvents();
    }


    /// <summary>
    /// Callback after a local file is chosen. Files that do not end in ".mp3" (any case) are
    /// rejected with a message, and their path is not kept. When the fifth option is already
    /// selected, the new file starts playing at once.
    /// </summary>
    public void RefreshLocalMusicFileName()
    {
        string localfile = PlayerPrefs.GetString("backgroundmusic", "");
        if (!string.IsNullOrEmpty(localfile))
        {
            if (!localfile.EndsWith(".mp3", true, CultureInfo.CurrentCulture))
            {
                // The rejected path is deleted, so a later OnToggleBGMusic5Changed reports that no
                // file is chosen instead of trying to play it.
                PlayerPrefs.DeleteKey("backgroundmusic");
                EC.dispatch(EventList.LOBBY_SHOW_MSG, "请选择MP3音频文件");
            }
            else
            {
                string[] fileArry = localfile.Split('/');
                if (fileArry.Length > 0)
                {
                    bgMusic5.transform.Find("Label").GetComponent<Text>().text = fileArry[fileArry.Length - 1];
                }
                if (bgMusic5.isOn)
                {
                    OnToggleBGMusic5Changed(true);
                }
            }

        }
    }

    /// <summary>
    /// Each sub-tab toggle shows its own view when on and hides it when off.
    /// </summary>
    public void OnTogMaiMaValueChanged(bool isOn)
    {
        viewMaiMa.SetActive(isOn);
    }

    public void OnTogJieSuanValueChanged(bool isOn)
    {
        viewJieSuan.SetActive(isOn);
    }

    public void OnTogFanXingValueChanged(bool isOn)
    {
        viewFanXing.SetActive(isOn);
    }

    public void OnTogGuiZeValueChanged(bool isOn)
    {
        viewGuiZe.SetActive(isOn);
    }


    public void OnBtnSendClicked()
    {
        string content = inputFieldFanKui.text;
        // Empty input sends nothing, but the field is cleared in both cases. The server's answer
        // is shown by LobbyDataLogic.OnHandleServerKefu.
        if (content.Length > 0)
        {
            C2SKefuMessage req = new C2SKefuMessage();
            req.msg = content;
            SocketMgr.lobby.SendMsg(MSG_ID.MSG_MESSAGE_REQ, req);
        }
        inputFieldFanKui.text = "";
    }

    void OnEffectVolumeChange(float value)
    {
        // Each slider move is saved, applied to AudioManager and flushed to storage with
        // PlayerPrefs.Save.
        PlayerPrefs.SetFloat("Setting_EffectVolume_Value", value);
        AudioManager.ins.effectVolume = value;
        PlayerPrefs.Save();
    }

    void OnVolumeChange(float value)
    {
        PlayerPrefs.SetFloat("Setting_Volume_Value", value);
        AudioManager.ins.BgVolume = value;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public void InitEvents()
    {
        // -1 serves as the never-saved marker, so a missing key leaves the slider at its scene
        // value.
        if (PlayerPrefs.GetFloat("Setting_Volume_Value", -1) != -1)
        {
            sliderMusic.value = PlayerPrefs.GetFloat("Setting_Volume_Value");
        }
        if (PlayerPrefs.GetFloat("Setting_EffectVolume_Value", -1) != -1)
        {
            sliderEffect.value = PlayerPrefs.GetFloat("Setting_EffectVolume_Value");
        }
        // A missing key reads as 0, so the toggle starts off.
        togChuPaiFanDa.isOn = PlayerPrefs.GetInt("Setting_ChuPaiFanDa") == 1;
        toggleBg.isOn = AudioManager.ins.playSoundBG;
        toggleEffect.isOn = AudioManager.ins.playSoundEffect;

        if (!string.IsNullOrEmpty(showIndex))
        {
            togFanKui.isOn = true;
        }
    }

    public void OnToggleChuPaiFanDaValueChanged(bool isOn)
    {
        PlayerPrefs.SetInt("Setting_ChuPaiFanDa", isOn ? 1 : 0);
    }

    public void OnToggleEffectValueChanged(bool isOn)
    {
        PlayerPrefs.SetInt("Setting_Effect_IsOn", isOn ? 1 : 0);
        AudioManager.ins.playSoundEffect = isOn;
    }

    /// <summary>
    /// Turning music back on replays the saved index, or index 1 when none was saved. Turning it
    /// off stops only the 101_lobby_bg track by name.
    /// </summary>
    public void OnToggleBGValueChanged(bool isOn)
    {
        PlayerPrefs.SetInt("Setting_Bg_IsOn", isOn ? 1 : 0);
        AudioManager.ins.playSoundBG = isOn;
        if (isOn)
        {
            int bgIndex = PlayerPrefs.GetInt("Setting_Bg_Index", 1);
            ConfigManager.ins.CheckBG(bgIndex);
        }
        else
        {
            AudioManager.ins.StopCommonBG("101_lobby_bg");
        }
    }

    public void OnBtnLocalFileClicked()
    {
        App2UnityController.instance.GetLocalMusicFile();
    }

    /// <summary>
    /// Options 1 to 4 stop the current track, force music on and let ConfigManager.CheckBG start
    /// track n. A call with isOn false does nothing.
    /// </summary>
    public void OnToggleBGMusic1Changed(bool isOn)
    {
        if (isOn)
        {
            AudioManager.ins.StopCommonBG();
            AudioManager.ins.playSoundBG = true;
            ConfigManager.ins.CheckBG(1);
        }
    }
    public void OnToggleBGMusic2Changed(bool isOn)
    {
        if (isOn)
        {
            AudioManager.ins.StopCommonBG();
            AudioManager.ins.playSoundBG = true;
            ConfigManager.ins.CheckBG(2);
        }
    }
    public void OnToggleBGMusic3Changed(bool isOn)
    {
        if (isOn)
        {
            AudioManager.ins.StopCommonBG();
            AudioManager.ins.playSoundBG = true;
            ConfigManager.ins.CheckBG(3);
        }
    }
    public void OnToggleBGMusic4Changed(bool isOn)
    {
        if (isOn)
        {
            AudioManager.ins.StopCommonBG();
            AudioManager.ins.playSoundBG = true;
            ConfigManager.ins.CheckBG(4);
        }
    }
    /// <summary>
    /// Works like options 1 to 4 but plays the saved local path; with no path saved, only a message
    /// is shown. Index 5 is stored in both cases, so Start selects this option again next time.
    /// </summary>
    public void OnToggleBGMusic5Changed(bool isOn)
    {
        if (isOn)
        {

            AudioManager.ins.StopCommonBG();
            AudioManager.ins.playSoundBG = true;
            string path = PlayerPrefs.GetString("backgroundmusic", "");
            if (string.IsNullOrEmpty(path))
            {
                EC.dispatch(EventList.LOBBY_SHOW_MSG, "请先选择本地音乐");
            }
            else
            {
                AudioManager.ins.PlayLocalMusicFile(path);
            }
            PlayerPrefs.SetInt("Setting_Bg_Index", 5);
        }
    }

    /// <summary>
    /// The three main tabs follow the same show-when-on pattern.
    /// </summary>
    public void OnToggleSettingValueChanged(bool isOn)
    {
        viewSetting.SetActive(isOn);
    }

    public void OnToggleWanFaValueChanged(bool isOn)
    {
        viewWanFa.SetActive(isOn);
    }

    public void OnToggleFanKuiValueChanged(bool isOn)
    {
        viewFanKui.SetActive(isOn);
    }

    /// <summary>
    /// obj as string gives null for data that is not a string, and InitEvents treats null like an
    /// empty string.
    /// </summary>
    public override void OnData(object obj)
    {
        base.OnData(obj);
        showIndex = obj as string;
    }

    /// <summary>
    /// Removes the local-music callback so that a later file choice no longer reaches this panel,
    /// then plays the button sound.
    /// </summary>
    public override void OnDestroy()
    {

        base.OnDestroy();

        App2UnityController.instance.onLocalMusicChoseBack = null;
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
}
