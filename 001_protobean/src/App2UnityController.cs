/*
 * Bridges the Unity scene and the Android activity in both directions. Start fetches the current
 * activity from UnityPlayer. The outgoing methods call named Java methods on that activity and
 * return silently while it is null, so they do nothing off Android or before Start runs. Replies
 * come back as string arguments to the On… methods, which pass them to the public Action fields,
 * to EC.dispatch events or to PlayerPrefs. Paired calls share state here: the record start and
 * stop times, and roomId, which holds a parsed invitation until a listener takes it.
 */
using LitJson;
using UnityEngine;
using System;

public class App2UnityController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component; other code reaches the bridge through
    /// it.
    /// </summary>
    public static App2UnityController instance;
    /// <summary>
    /// -1 means no pending room; OnNative2Unity leaves a parsed id here when it is not positive or
    /// no listener is set.
    /// </summary>
    public int roomId = -1;

    private AndroidJavaObject androidjo;

    public Action<string> onWechatLogin;
    public Action<int> onReceiveInvitationAndEnterRoom;
    public Action onReceiveShareSuccessByWechat;
    public Action<string, string> onAndroidRecordVoiceCallback;
    public Action<string> onApplePayCallback;
    public Action<string> onChannelCallback;//回调渠道
    public Action onLocalMusicChoseBack;

    /// <summary>
    /// Stamped by StartRecordVoice and StopRecordVoice even when the activity is null; their
    /// difference becomes the duration sent with the recorded file.
    /// </summary>
    public DateTime startRecordTime;
    public DateTime stopRecordTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidjo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void ShowAndroidTime()
    {
        if (androidjo == null)
        {
            return;
        }

        // Reads a time string from the activity and shows it back as a toast.
        string str_android_time = androidjo.Call<String>("getNowTime");
        androidjo.Call("showToast", new object[] { str_android_time });
    }

    public void OnNative2Unity(string result)
    {
        // Only strings longer than three characters are parsed, so "1234" gives roomId 1234 and is
        // passed on, while "12" is ignored; roomId returns to -1 only after a positive id reaches
        // a listener.
        if (result != null && result.Length > 3)
        {
            roomId = int.Parse(result);
            if(roomId > 0 && onReceiveInvitationAndEnterRoom != null)
            {
                Debug.Log("onReceiveInvitationAndEnterRoom" + roomId);
                onReceiveInvitationAndEnterRoom(roomId);
                roomId = -1;
            }
        }
        Debug.Log("OnAndroidResult-->" + result);
    }

    public void OnNative2UnityWechatLogin(string result)
    {
        // Empty or null results raise no callback; the log line records only whether a result
        // arrived, never its content.
        if (result != null && result.Length > 0)
        {
            if (onWechatLogin != null)
            {
                onWechatLogin(result);
            }
        }
        Debug.Log("OnAndroid2UnityWechatLogin-->" + (string.IsNullOrEmpty(result) ? "empty" : "received"));
    }

    public void OnNative2UnityWechatShare(string result)
    {
        // Any non-empty result counts as a successful share; its content is not inspected.
        if (result != null && result.Length > 0)
        {
            if (onReceiveShareSuccessByWechat != null)
            {
                onReceiveShareSuccessByWechat();
            }
        }
        Debug.Log("OnNative2UnityWechatShare-->" + result);
    }

    /// <summary>
    /// 获取手机电量
    /// </summary>
    public void GetNativeBatteryLevel()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (androidjo == null)
            {
                return;
            }
            // The level is not returned here; it comes back later through
            // OnNative2UnityGetBatteryLevel.
            androidjo.Call("getBatteryLevel");
        }
    }

    public void OnNative2UnityGetBatteryLevel(string level)
    {
        Debug.Log("OnNative2UnityGetBatteryLevel-->" + level);
        // Forwards the level string unparsed as the SET_POWER event.
        EC.dispatch(EventList.SET_POWER,level);
    }

    #region 音乐选择：2016.9.19

    /// <summary>
    /// 请求选择手机里的音乐文件
    /// </summary>
    public void GetLocalMusicFile()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (androidjo == null)
            {
                return;
            }
            // Asks the activity for a file of any audio MIME type; the chosen path arrives in
            // OnNative2UnitySelectMusicFile.
            androidjo.Call("openFileManagerToGetFile", "audio/*");
        }
    }

    public void OnNative2UnitySelectMusicFile(string filePath)
    {
        if (!string.IsNullOrEmpty(filePath))
        {//文件路径非空处理  存储到本地
            // Saves the path as the background music and sets background index 5, then notifies
            // the listener; an empty path changes nothing.
            PlayerPrefs.SetString("backgroundmusic", filePath);

            PlayerPrefs.SetInt("Setting_Bg_Index", 5);//设置为音乐

            Debug.Log("OnNative2UnitySelectMusicFile:" + filePath);
            if (onLocalMusicChoseBack != null)
            {
                onLocalMusicChoseBack();
            }
        }
    }
    
    #endregion


    #region 语音聊天（2016.9.13）
    /// <summary>
    /// 启动录音：android
    /// </summary>
    /// <param name="fileName"></param>
    public void StartRecordVoice(string fileName)
    {
        // The time is taken before the null check, so the duration is measured even when no
        // recording can start.
        startRecordTime = DateTime.Now;
        if (androidjo == null)
        {
            return;
        }
        androidjo.Call("startRecord", fileName);
    }


    /// <summary>
    /// 停止录音
    /// </summary>
    /// <param name="isSend"></param>
    public void StopRecordVoice(bool isSend)
    {
        stopRecordTime = DateTime.Now;
        if (androidjo == null)
        {
            return;
        }
        // The flag travels as the string "True" or "False", since bool.ToString is used.
        androidjo.Call("stopRecord", isSend.ToString());
    }

    /// <summary>
    /// 录音结束回调
    /// </summary>
    /// <param name="file"></param>
    public void OnNativeRecordStopCallback(string file)
    {
        Debug.Log("OnNativeRecordStopCallback-->");
        // Files of two characters or fewer raise no callback. The duration is seconds as text:
        // start 10:00:00 and stop 10:00:03.5 give "3.5".
        if (file != null && file.Length > 2)
        {
            if (onAndroidRecordVoiceCallback != null)
            {
                onAndroidRecordVoiceCallback(file, (stopRecordTime - startRecordTime).TotalSeconds.ToString());
            }
        }
    }

    /// <summary>
    /// 播放保存的语音文件
    /// </summary>
    /// <param name="file"></param>
    public void PlayVoiceString(string file)
    {
        // Strings of two characters or fewer are ignored.
        if (file.Length > 2)
        {
            if (androidjo == null)
            {
                return;
            }
            androidjo.Call("saveVoiceAndPlay", file);
        }
    }

    /// <summary>
    /// 清空文件夹下的声音文件 android
    /// </summary>
    public void ClearVoiceDir()
    {
        if (androidjo == null)
        {
            return;
        }
        androidjo.Call("clearVoiceFile");
    }
    #endregion

    #region 微信sdk
    /// <summary>
    /// 调用（安卓）微信分享邀请
    /// </summary>
    /// <param name="title">title</param>
    /// <param name="desc">内容</param>
    /// <param name="url">地址</param>
    /// 
    public void SendWechatInvitation(string title, string desc, string url)
    {
        // Sharing and login are skipped entirely when Unity reports no network reachability.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (androidjo == null)
            {
                return;
            }
            androidjo.Call("sendWechatInvitation", new object[] { title, desc, url });
        }
    }

    /// <summary>
    /// 分享微信赠送朋友圈
    /// </summary>
    /// <param name="title"></param>
    /// <param name="desc"></param>
    /// <param name="url"></param>
    public void SendWechatMoments(string title, string desc, string url)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (androidjo == null)
            {
                return;
            }
            androidjo.Call("sendWechatMoments", new object[] { title, desc, url });
        }
    }

    /// <summary>
    /// 微信登录
    /// </summary>
    public void SendWechatLogin()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (androidjo == null)
            {
                return;
            }
            androidjo.Call("onWechatLogin");
        }
    }

    /// <summary>
    /// 分享图片
    /// </summary>
    /// <param name="filePath"></param>
    public void SendWechatShareImage(string filePath)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (androidjo == null)
            {
                return;
            }
            androidjo.Call("sendWechatToShareImage", filePath);
        }
    }
    #endregion

    #region 客服

    /// <summary>
    /// 调用设备浏览器打开Url
    /// </summary>
    /// <param name="visitUrl"></param>
    public void GotoNativeBrowser(string visitUrl)
    {
        if (androidjo == null)
        {
            return;
        }

        androidjo.Call("gotoBrowser", visitUrl);
    }
    #endregion

    #region 获取渠道

    /// <summary>
    /// 获取渠道id
    /// </summary>
    public void GetGetChannelId()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (androidjo == null)
            {
                return;
            }
            // The id comes back through OnNative2UnityGetChannelIdCallback, which passes it to
            // onChannelCallback unchanged.
            androidjo.Call("getChannelId");
        }
    }

    /// <summary>
    /// 渠道信息回调
    /// </summary>
    /// <param name="channelId"></param>
    public void OnNative2UnityGetChannelIdCallback(string channelId)
    {
        Debug.Log("channelId:" + channelId);
        if (onChannelCallback != null)
        {
            onChannelCallback(channelId);
        }
    }
    #endregion

    #region 支付

    public void StartWebPay(string jsonStr)
    {
        if (androidjo == null)
        {
            return;
        }
        // The JSON string is passed to the activity as is; the result returns through
        // OnNativePayCallback.
        androidjo.Call("webPay", jsonStr);
    }

    /// <summary>
    /// 调用支付的返回
    /// </summary>
    /// <param name="jsonResult"></param>
    public void OnNativePayCallback(string jsonResult)
    {
        Loger.Log(jsonResult);
        // Only a "msg" key in the reply is used, shown in the lobby through the LOBBY_SHOW_MSG
        // event; other keys are ignored.
        JsonData jsonObj = JsonMapper.ToObject(jsonResult);
        if (jsonObj.Keys.Contains("msg"))
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, jsonObj["msg"].ToString());
        }

    }


    public void StartApplePay(string jsonStr)
    {
    }

    /// <summary>
    /// 苹果原生支付回调
    /// </summary>
    /// <param name="json"></param>
    public void OnApplePayCallback(string json)
    {
        // The raw JSON is forwarded unparsed to onApplePayCallback.
        if (onApplePayCallback != null)
        {
            onApplePayCallback(json);
        }
    }


    public void OnApplePayCheckCallback(string json)
    {
    }
    #endregion

}
