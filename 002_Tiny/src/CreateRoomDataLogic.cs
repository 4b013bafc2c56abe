/*
 * Lazily created singleton that, once a room has been created, fetches the game server port for it
 * and loads the room scene. GetServerIpList has no coroutine host of its own; CreateRoomCtrl
 * starts it. On success it stores the port and room id in RoleManager, and a one-shot sceneLoaded
 * handler then attaches RoomGameController.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreateRoomDataLogic
{
    private static CreateRoomDataLogic instance;
    private CreateRoomDataLogic() { }
    public static CreateRoomDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new CreateRoomDataLogic();
                
            }
            return instance;
        }
    }

    /// <summary>
    /// The request is disposed at the end of every path, after its text has been read.
    /// </summary>
    public IEnumerator GetServerIpList(int rid)
    {
        byte[] postBytes = PhpInfoFactory.GetGamePort(RoleManager.ins.roleInfo.uid,
            RoleManager.ins.roleInfo.token, 1, rid);
        WWW www = new WWW(Common.server_ip + PhpConst.GET_GAMEPORT_URL, postBytes);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result") && jd["result"].ToString() == "0")
            {
                S2CGetGamePort gamePort = JsonHelper.Decode<S2CGetGamePort>(www.text);
                RoleManager.ins.gamePort = gamePort;
                Loger.Log("获取服务器IP成功");
                RoleManager.ins.createRoominfo.rid = rid;
                // Subscribed before LoadScene so the handler is in place when the room scene
                // finishes loading.
                SceneManager.sceneLoaded += SceneManager_sceneLoaded;
                SceneManager.LoadScene("room");
            }
            else
            {
                Loger.Log(jd["msg"]);
                EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
            }
        }
        else
        {
            Loger.Log(www.error);
        }
        www.Dispose();
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name == "room")
        {
            //创建房间游戏流程(确保场景中有GameController)
            GameObject.Find("GameController").AddComponent<RoomGameController>();
        }
        // Unsubscribes after the first load event whatever the scene name, so each successful
        // request attaches at most one RoomGameController.
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }
}
