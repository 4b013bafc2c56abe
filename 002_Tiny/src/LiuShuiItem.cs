/*
 * Shows one round row with its round number and a replay button. When the row has a recordId, a
 * click posts uid, token, recordId and index as JSON. If the reply has result "0" and contains
 * "list", it stores the decoded playback data and switches PlaybackManager to playback mode at
 * this round. It then loads the room scene and attaches RoomGameController once that scene
 * finishes loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LiuShuiItem :BaseView
{
    private Text num;
    private Button btnReplay;
    public string recordId;
    private string numValue;

    public override void Start()
    {
        base.Start();

        num = GetText("num");
        num.text = numValue;

        GetButton("btn_replay", OnBtnReplayClicked);
    }

    /// <summary>
    /// 显示局数序号
    /// </summary>
    /// <param name="value"></param>
    public void SetNum(string value)
    {
        // The value is cached because SetNum can run before Start has found the text; Start
        // applies it later.
        numValue = value;

        if(num != null)
        {
            num.text = value;
        }
    }

    /// <summary>
    /// 查看回放
    /// </summary>
    public void OnBtnReplayClicked()
    {
        if (!string.IsNullOrEmpty(recordId))
        {
            StartCoroutine(GetPlaybackData());
        }
    }


	IEnumerator GetPlaybackData()
	{
		Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", RoleManager.ins.roleInfo.uid.ToString());
        dataHash.Add("token", RoleManager.ins.roleInfo.token);
        dataHash.Add("recordId", recordId);
		// The index sent is the row's round number, which starts at 1.
		dataHash.Add ("index", numValue);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = Encoding.UTF8.GetBytes(json);
        WWW www = new WWW(Common.server_ip + PhpConst.GET_ZHAN_JI_HUI_FAN, postBytes);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			Loger.Log (www.text);
			JsonData jd = JsonMapper.ToObject (www.text);
			if (jd.Keys.Contains ("result")) {
				if (jd ["result"].ToString () == "0") {
					if (jd.Keys.Contains ("list")) {//获取战绩回放数据
						PlaybackManager.Ins.playbackData = JsonHelper.Decode<S2CPlaybackData> (www.text);
						// numValue must hold digits, since it is parsed here as the current round.
						PlaybackManager.Ins.currrentIndex = int.Parse(numValue);//保存当前局号
						PlaybackManager.Ins.isPlaybackMode= true;//切换为回放模式
                        RoleManager.ins.gamePort = null;
						// Subscribing before LoadScene lets the handler catch this load.
						UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneManager_sceneLoaded;
						UnityEngine.SceneManagement.SceneManager.LoadScene ("room");
					}
				}
			}
			// A server message is shown whenever one is present, whether or not playback started.
			if (jd.Keys.Contains ("msg")) {
				EC.dispatch (EventList.LOBBY_SHOW_MSG, jd ["msg"].ToString ());
			}
		} else {
			EC.dispatch (EventList.LOBBY_SHOW_MSG, www.error);
		}
		www.Dispose ();
	}

		private void SceneManager_sceneLoaded(UnityEngine.SceneManagement.Scene arg0, UnityEngine.SceneManagement.LoadSceneMode arg1)
		{
			if (arg0.name == "room") {
				GameObject.Find ("GameController").AddComponent<RoomGameController> ();
			}
		// Unsubscribing after the first load keeps the handler from running on later scene loads,
		// even when that first scene is not "room".
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
		}
}
