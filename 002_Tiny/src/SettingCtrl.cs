/*
 * Settings popup. Start fetches the sliders and toggles, then InitEvents loads saved volumes into
 * the sliders before attaching their listeners and copies AudioManager's on/off switches onto the
 * toggles. Each change writes its PlayerPrefs key and updates AudioManager; ConfigManager.Init
 * reads the same keys at startup.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingCtrl : BaseView
{

    private Button close;
    private Toggle fangyan;//方言开关
    private Toggle fangdatishi;//防止放大

    private Toggle toggleEffect;//音效开关
    private Toggle toggleBg;//背景音乐

    private Button musicAdd;
    private Button musicMinus;
    private Button effectAdd;
    private Button effectMinus;

    private Slider musicSlider;//背景音乐滑动条
    private Slider effectSlider;//音效滑动条
    public override void Start()
    {
        base.Start();
        this.close = GetButton("bg/close", OnClose, true, true);
        this.fangyan = GetToggle("fanyan",true);
        this.fangdatishi = GetToggle("fangda",true);

        this.musicAdd = GetButton("m+");
        this.musicMinus = GetButton("m-");
        this.effectAdd = GetButton("e+");
        this.effectMinus = GetButton("e-");

        this.musicSlider = GetSlider("mSlider");
        this.effectSlider = GetSlider("eSlider");

        toggleEffect = GetToggle("Toggle_Effect", true);
        toggleEffect.onValueChanged.AddListener(OnToggleEffectValueChanged);

        toggleBg = GetToggle("Toggle_BG", true);
        toggleBg.onValueChanged.AddListener(OnToggleBGValueChanged);


        InitEvents();
    }
    private void InitEvents()
    {
        // Slider values are set before their listeners are attached, so restoring them does not
        // write the prefs back.
        if (PlayerPrefs.GetFloat("Setting_Volume_Value", -1) != -1)
        {
            musicSlider.value = PlayerPrefs.GetFloat("Setting_Volume_Value");
        }

        if (PlayerPrefs.GetFloat("Setting_EffectVolume_Value", -1) != -1)
        {
            effectSlider.value = PlayerPrefs.GetFloat("Setting_EffectVolume_Value");
        }
        musicSlider.onValueChanged.AddListener(OnVolumeChange);
        effectSlider.onValueChanged.AddListener(OnEffectVolumeChange);


        fangyan.onValueChanged.AddListener(OnFangyan);
        fangdatishi.onValueChanged.AddListener(OnFangda);

        // The toggle listeners were attached in Start, so setting isOn here runs them whenever the
        // stored state differs from the prefab's.
        toggleBg.isOn = AudioManager.ins.playSoundBG;
        toggleEffect.isOn = AudioManager.ins.playSoundEffect;
    }

    public void OnToggleEffectValueChanged(bool isOn)
    {
        PlayerPrefs.SetInt("Setting_Effect_IsOn", isOn == true ? 1 : 0);
        AudioManager.ins.playSoundEffect = isOn;
    }

    public void OnToggleBGValueChanged(bool isOn)
    {
        PlayerPrefs.SetInt("Setting_Bg_IsOn", isOn == true ? 1 : 0);
        AudioManager.ins.playSoundBG = isOn;
        if (isOn)
        {
            // Replays the last scene recorded by CheckBG, with 1 as the default when none was
            // saved.
            int index = PlayerPrefs.GetInt("Setting_Bg_Index", 1);

            ConfigManager.ins.CheckBG(index);
        }
        else
        {
            AudioManager.ins.StopCommonBG("102_room_bg");
        }

    }
    private void OnFangda(bool value)
    {
        ConfigManager.ins.isFangda = value;
    }

    private void OnFangyan(bool value)
    {

    }
    private void OnVolumeChange(float value)
    {
        PlayerPrefs.SetFloat("Setting_Volume_Value", value);
        // The raw slider value is stored, but anything under 0.1 is applied as silence: 0.05 is
        // saved yet plays at 0.
        if (value < 0.1)
        {
            value = 0;
        }
        AudioManager.ins.BgVolume = value;
        // Writes the prefs out on every change instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    private void OnEffectVolumeChange(float value)
    {
        PlayerPrefs.SetFloat("Setting_EffectVolume_Value", value);
        AudioManager.ins.effectVolume = value;
        PlayerPrefs.Save();
    }

    private void OnClose()
    {
        // Closing tears the view down first, then plays the button sound on the main camera.
        OnDestroy();
        ButtonEffect.PlayBtnVoiceOnMainCamera();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
