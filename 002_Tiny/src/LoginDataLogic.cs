/*
 * Lazily created singleton that logs in to the game server. Its constructor registers the
 * login-reply handler on the lobby socket. StartGameServer turns the role's imip into a host and
 * port and connects, and a successful connect sends the role's user id and token.
 */
using System;
using System.Text.RegularExpressions;
using packet;
using UnityEngine;

public class LoginDataLogic
{
    /// <summary>
    /// 登录 完成
    /// </summary>
    void HandleServerLogin(int msgid, NetMessage msg)
    {
        Loger.Log("登录成功了");
        S2CUserLogin s2c = msg.ParseData<S2CUserLogin>();
        Loger.Log(s2c.result);

    }


    /// <summary>
    /// Private, so instances come only through ins and the handler is registered once.
    /// </summary>
    private LoginDataLogic()
    {
        Init();
    }

    void Init()
    {
        SocketMgr.lobby.AddHander(MSG_ID.LOGIN_RSP, HandleServerLogin);
    }

    /// <summary>
    /// 登录游戏服务器
    /// </summary>
    public void StartGameServer()
    {
        //拿到imip
        string imip = RoleManager.ins.roleInfo.imip ?? "";
        imip= Regex.Replace(imip, "http://", "");

        Loger.Log(imip);

        if (string.IsNullOrEmpty(imip))
        {
            Loger.LogError("imip是空的,无法连服务器");
            return;
        }
        string[] sArray = Regex.Split(imip, ":");
        string myip = sArray[0];
        int myport = int.Parse(sArray[1]);
        SocketMgr.lobby.Connect(myip, myport, OnConnect);

    }

    /// <summary>
    /// 连接成功 回调
    /// </summary>
    /// <param name="success"></param>
    void OnConnect(bool success)
    {
        // On failure nothing is sent and no retry is made.
        Loger.Log(success);
        if (success)
        {
            SendUserLogin();
        }
    }

    /// <summary>
    /// 向服务器发送登录信息
    /// </summary>
    void SendUserLogin()
    {
        C2SUserLogin user = new C2SUserLogin();
        user.userID = RoleManager.ins.roleInfo.uid;
        user.token = RoleManager.ins.roleInfo.token;
        SocketMgr.lobby.SendMsg(MSG_ID.GSConst_UserLogin, user);
    }

    private static LoginDataLogic instance = null;

    public static LoginDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new LoginDataLogic();
            }
            return instance;
        }
    }
}
