/*
 * Holds app-wide flags in one lazily created instance. Init copies saved sound settings from
 * PlayerPrefs into AudioManager and hooks the native channel callback. CheckBG remembers the
 * chosen music scene and plays its track only while background music is on.
 */
using UnityEngine;
using LitJson;

public class ConfigManager
{

    #region 字段
    static ConfigManager instance;

    public bool isFangda = false;

    public bool isGetConfig = false;
    public bool isOpenPay = false;

    public bool isFreeRoom = false;

    public bool isLoadAssert = false;

    public bool isShowAnnounce = false;
    public string strNotice = "本游戏仅为休闲娱乐使用 请勿作他用";

    public bool isIosCheck = false;

    public string channelid = "yz";


    #endregion

    //获取实例
    public static ConfigManager ins
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigManager();
            }
            return instance;
        }
    }

    ConfigManager() { }

    public void Init() {
        // -1 means never saved, so a stored volume overrides AudioManager only when one exists.
        if (PlayerPrefs.GetFloat("Setting_Volume_Value", -1) != -1)
        {
            AudioManager.ins.BgVolume = PlayerPrefs.GetFloat("Setting_Volume_Value");
        }

        if (PlayerPrefs.GetFloat("Setting_EffectVolume_Value", -1) != -1)
        {
            AudioManager.ins.effectVolume = PlayerPrefs.GetFloat("Setting_EffectVolume_Value");
        }

        // Missing keys read as 1, so both switches default to on; any other stored value reads as
        // off.
        AudioManager.ins.playSoundBG = PlayerPrefs.GetInt("Setting_Bg_IsOn", 1) == 1 ? true : false;
        AudioManager.ins.playSoundEffect = PlayerPrefs.GetInt("Setting_Effect_IsOn", 1) == 1 ? true : false;
        App2UnityController.instance.onChannelCallback = RefreshChannelId;

    }
    public void CheckBG(int sceneType)
    {//设置场景背景音乐
        // Saved before the on/off check, so SettingCtrl can replay this scene when music is turned
        // back on.
        PlayerPrefs.SetInt("Setting_Bg_Index", sceneType);//记录用户设置的背景音乐

        if (!AudioManager.ins.playSoundBG)//背景音乐开关没有打开
        {
            return;
        }
        // Types 1–4 use fixed tracks and 5 a stored file name; any other value is saved but plays
        // nothing.
        if (sceneType == 1)
        {

            AudioManager.ins.PlayCommonBG("101_lobby_bg");
        }
        else if (sceneType == 2)
        {

            AudioManager.ins.PlayCommonBG("102_room_bg");
        }
        else if (sceneType == 3)
        {
            AudioManager.ins.PlayCommonBG("120_bgmusic");
        }
        else if (sceneType == 4)
        {
            AudioManager.ins.PlayCommonBG("121_bgmusic");
        }
        else if (sceneType == 5)
        {
            string fileName = PlayerPrefs.GetString("backgroundmusic");
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            else
            {
                AudioManager.ins.PlayLocalMusicFile(fileName);
            }
        }
    }

    public void RefreshChannelId(string _channelId) {
        // Null or empty ids keep the current value, so "yz" stays until a real id arrives.
        if (!string.IsNullOrEmpty(_channelId))
        {
            channelid = _channelId;
        }
    }
}
