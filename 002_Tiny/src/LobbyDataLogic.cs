/*
 * Keeps the lobby socket session and the client-side data it feeds: the chat and broadcast
 * history, the shop product lists and the role counters. Instance creates the single object and
 * registers a handler for each server message. StartGameServer registers them again, reads host
 * and port from the role info and connects. On a successful connect the client sends its login and
 * sets the disconnect callback to StartGameServer, so a later disconnect leads back there until a
 * kickout clears the callback. Handlers parse each packet and then update RoleManager's role info,
 * append to the history or raise EC events for the UI, while HTTP requests for role info and
 * purchase checks run as coroutines on CoroutineManager.
 */
using UnityEngine;
using System.Collections;
using packet;
using LitJson;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Singleton that registers lobby socket handlers on first access of Instance and on each connect, and holds chat
/// history and shop product lists for the session.
/// </summary>
public class LobbyDataLogic
{
    /// <summary>
    /// One entry of the message history. Type 3 marks a player chat whose sender name is in extend;
    /// types 0 to 2 come from OnHandleServerBroadcast and leave extend empty.
    /// </summary>
    public class MessageDataInfo
    {
        public string msg;
        public int type = 1;
        public string extend;

        public MessageDataInfo(int _type, string _msg, string _ex)
        {
            type = _type;
            msg = _msg;
            extend = _ex;
        }

    }
    /// <summary>
    /// 本类单例
    /// </summary>
    private static LobbyDataLogic _instance;

    public string roomDestroyMsg = "";

    /// <summary>
    /// 钻石商城道具数据
    /// </summary>
    public List<S2CGetProducts> productsGem;
    /// <summary>
    /// 道具商城道具数据
    /// </summary>
    public List<S2CGetProducts> productsProp;

    /// <summary>
    /// Holds the newest entry last. AddAMessage caps the list at 200 entries by dropping the
    /// oldest, and the constructor's initial capacity matches that cap.
    /// </summary>
    public List<MessageDataInfo> messageDataList;

    private LobbyDataLogic()
    {
        productsGem = new List<S2CGetProducts>();
        productsProp = new List<S2CGetProducts>();
        messageDataList = new List<MessageDataInfo>(200);
    }

    public static LobbyDataLogic Instance
    {
        get
        {
            // Init runs on first creation and again on each StartGameServer (closing the socket
            // clears the handlers; adding one twice is ignored).
            if (_instance == null)
            {
                _instance = new LobbyDataLogic();
                _instance.Init();
            }
            return _instance;
        }
    }
    private void Init()
    {
        // Each message ID maps to one handler below; the handler gets the ID and the raw
        // NetMessage and parses the body itself.
        SocketMgr.lobby.AddHander(MSG_ID.MSG_USER_LOGIN, OnHandleServerLogin);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_USER_KICKOUT, OnHandleServerKickout);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_USER_CHAT, OnHandleServerChat);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_USER_BROADCAST_REQ, OnHandleServerBroadcast);

        SocketMgr.lobby.AddHander(MSG_ID.MSG_TIPS_REQ, OnHandleServerTipMessage);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_MESSAGE, OnHandleServerKefu);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_USER_MAIL_REQ, OnHandleServerMail);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_GET_OFFLINE_MESSAGE, OnHandleServerOfflineMessage);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_PROP_SYNC, OnHandleServerPropSync);
        SocketMgr.lobby.AddHander(MSG_ID.MSG_INFO_SYNC, OnHandleServerInfoSync);

        // Purchase results reported by the native side arrive here, and OnApplePayCallback then
        // starts the server-side receipt check.
        App2UnityController.instance.onApplePayCallback = OnApplePayCallback;

    }

    public void StartGameServer()
    {
        Init();
        string serverIP = RoleManager.ins.roleInfo.imip ?? "";
        serverIP = Regex.Replace(serverIP, "http://", "");
        Loger.Log(serverIP);
        // An empty address only logs an error and leaves the socket untouched; no retry is
        // scheduled.
        if (string.IsNullOrEmpty(serverIP))
        {
            Loger.LogError("imip是空的,无法连服务器");
        }
        else
        {
            string[] serverInfo = Regex.Split(serverIP, ":");
            string ip = serverInfo[0];
            int port = int.Parse(serverInfo[1]);
            SocketMgr.lobby.Connect(ip, port, OnConnect);
        }
    }

    public void StopLobbySocket()
    {

        // The socket is closed only from the CONNECTED state, so a call while connecting or
        // already closed does nothing.
        if (SocketMgr.lobby.State() == NetSocket.SOCKET_STATE.CONNECTED)
        {
            SocketMgr.lobby.CloseConnect();
        }
    }

    /// <summary>
    /// Connect result callback. On failure nothing is sent and OnDisConn is not set, so no
    /// reconnect starts from here.
    /// </summary>
    void OnConnect(bool success)
    {
        Loger.Log(success);
        if (success)
        {
            // Login goes out first, and the disconnect hook is installed only after a successful
            // connect.
            SendUserLogin();
            SocketMgr.lobby.OnDisConn = OnServerDisconnect;
        }
    }


    public void OnServerDisconnect()
    {
        Loger.Log("OnLobbyServerDisconnect........");
        // Reconnect path: it registers the handlers again and connects to the same imip, and the
        // success callback sends a fresh login through OnConnect.
        StartGameServer();
    }

    void SendUserLogin()
    {
        C2SUserLogin req = new C2SUserLogin();
        // The lobby server checks the uid and token already held in the role info; a rejected
        // token comes back as ERR_TOKEN in OnHandleServerLogin.
        req.userID = RoleManager.ins.roleInfo.uid;
        req.token = RoleManager.ins.roleInfo.token;

        SocketMgr.lobby.SendMsg(MSG_ID.MSG_USER_LOGIN_REQ, req);
    }

    /// <summary>
    /// Appends an entry, trims the history to the newest 200 and raises two UI events:
    /// REFRESH_MESSAGE_BOX_CONTENT with the entry itself, and REFRESH_ALARM_TIP with a prefixed
    /// line. For example, type 3 with msg "hi" and ex "A" gives "【A】:hi", and any other type gives
    /// "【系统】:hi".
    /// </summary>
    public void AddAMessage(int type, string msg, string ex = "")
    {
        MessageDataInfo d = new MessageDataInfo(type, msg, ex);
        messageDataList.Add(d);
        // The count is checked after the add, so the list briefly holds 201 entries; removing
        // index 0 then drops the oldest and leaves exactly 200.
        if (messageDataList.Count > 200)
        {
            messageDataList.RemoveAt(0);
        }
        EC.dispatch(EventList.REFRESH_MESSAGE_BOX_CONTENT, d);
        //处理告警消息公告

        string tipMsg = "";
        if (d.type == 3)
        {
            tipMsg = string.Format("【{0}】:", d.extend) + d.msg;
        }
        else
        {
            tipMsg = "【系统】:" + d.msg;
        }

        if (tipMsg.Length > 0)
        {
            EC.dispatch(EventList.REFRESH_ALARM_TIP, tipMsg);
        }
    }
    /// <summary>
    /// 发送聊天
    /// </summary>
    /// <param name="content"></param>
    public void SendChat(string content)
    {
        // Chat always goes out on the normal channel, and the server's result arrives in
        // OnHandleServerChat.
        C2SChat req = new C2SChat();
        req.channel = ChatChannel.CHANNEL_NORMAL;
        req.content = content;
        SocketMgr.lobby.SendMsg(MSG_ID.MSG_USER_CHAT_REQ, req);
    }

    /// <summary>
    /// 客服发送
    /// </summary>
    /// <param name="content"></param>
    public void SendKeFu(string content)
    {
        C2SKefuMessage req = new C2SKefuMessage();
        req.msg = content;
        SocketMgr.lobby.SendMsg(MSG_ID.MSG_MESSAGE_REQ, req);
    }
    /// <summary>
    /// 客户端请求在线人数
    /// </summary>
    public void RequestOnlineNum()
    {
        C2SOnlineNum req = new C2SOnlineNum();
        req.userID = RoleManager.ins.roleInfo.uid;
        SocketMgr.lobby.SendMsg(MSG_ID.MSG_USER_ONLINE_NUM_REQ, req);
    }

    public void OnHandleServerHeart(int msgid, NetMessage msg)
    {

    }
    /// <summary>
    /// ERR_TOKEN sends the player back to the login scene at once. Any other failure only shows a
    /// message and keeps the socket.
    /// </summary>
    void OnHandleServerLogin(int msgid, NetMessage msg)
    {
        S2CUserLogin  sdata = msg.ParseData<S2CUserLogin>();
        
        if (sdata.result == ErrNo.OK)
        {
            Loger.Log("大厅服务器登录成功了");
        }
        else if (sdata.result == ErrNo.ERR_TOKEN)
        {
            Loger.Log("Token 不正确");
            SceneManager.LoadScene("login");
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "大厅服务器登录失败 ");

        }
    }
    /// <summary>
    /// 收到被踢下线消息
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerKickout(int msgid, NetMessage msg)
    {
        S2CKickout sdata = msg.ParseData<S2CKickout>();
        // The socket is torn down before the message shows, and the reconnect-on-disconnect path
        // is dropped first, so it does not take the user back in.
        SocketMgr.lobby.OnDisConn = null;
        SocketMgr.lobby.OnDestroy();
        string reason = "未知原因，被踢下线";
        // The checks are separate ifs; a reason that matches none of them keeps the default text.
        if (sdata.reason == KickoutEnum.KICK_DUPLICATE)
        {
            reason = "异地登录";
        }
        if (sdata.reason == KickoutEnum.KICK_TIMEOUT)
        {
            reason = "长时间未操作被踢下线";
        }
        if (sdata.reason == KickoutEnum.KICK_FORE)
        {
            reason = "强制下线";
        }
        EC.dispatch(EventList.LOBBY_SHOW_MSG, reason);
        
        // The one-second wait in ChangeToLoginScene gives the LOBBY_SHOW_MSG text time to appear
        // before the scene changes.
        CoroutineManager.ins.StartCoroutine(ChangeToLoginScene());
    }

    IEnumerator ChangeToLoginScene()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("login");
    }

    /// <summary>
    /// 收到聊天信息
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerChat(int msgid, NetMessage msg)
    {
        S2CChat s_chat = msg.ParseData<S2CChat>();
        if (s_chat.result == ErrNo.OK)
        {
            // A successful chat is stored as type 3 with the sender's name as extend, which
            // AddAMessage uses as the bracketed prefix. Result codes not listed below are ignored.
            AddAMessage(3, s_chat.content, s_chat.userName);
        }
        else if (s_chat.result == ErrNo.ERR_PARAM)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "参数错误!");
        }
        else if (s_chat.result == ErrNo.ERR_TOKEN)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "token错误!");
        }
        else if (s_chat.result == ErrNo.WORLDCHAT_NO_LABA)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "您没有喇叭卡，可前往商城购买");
        }
        else if (s_chat.result == ErrNo.ERR_CHATSTOP)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "被禁言！");
        }
        else if (s_chat.result == ErrNo.ERR_NOTEXIST)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "对方不在线！");
        }
    }

    /// <summary>
    /// 收到广播信息
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerBroadcast(int msgid, NetMessage msg)
    {
        // Only types up to 2 enter the history, and larger types are dropped. These types keep
        // their own number, so they never collide with chat type 3.
        S2CBroadcast s_broadcast = msg.ParseData<S2CBroadcast>();
        //0-系统公告  1战况广播 2-喇叭广播 
        if ((int)s_broadcast.type <= 2)
        {
            AddAMessage((int)s_broadcast.type, s_broadcast.msg);
        }
    }
    /// <summary>
    ///飘字提示 
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerTipMessage(int msgid, NetMessage msg)
    {
        S2CUserLogin sdata = msg.ParseData<S2CUserLogin>();
        if (sdata.result == ErrNo.OK)
        {
            Loger.Log("大厅服务器登录成功了");
        }
        else
        {
            Loger.Log("大厅服务器登录失败  " + sdata.result);
        }
    }
    /// <summary>
    /// 客服回复
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerKefu(int msgid, NetMessage msg)
    {
        S2CKefuMessage sdata = msg.ParseData<S2CKefuMessage>();
        // A non-empty reply text is shown as it is; an empty one counts as confirmation and shows
        // the success text.
        if (sdata.msg.Length > 0)
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, sdata.msg);
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "发送成功！");
        }
    }
    /// <summary>
    /// 邮件
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerMail(int msgid, NetMessage msg)
    {
        S2CMail sdata = msg.ParseData<S2CMail>();

        // Each mail type adds one to a single unread counter, and SYSTEM and OTHER share unread_1.
        // The red-dot event is raised even when the type matches none of these.
        if (sdata.mailType == MailType.SYSTEM)
        {
            RoleManager.ins.roleInfo.unread.unread_1 += 1;
        }
        else if (sdata.mailType == MailType.ACTIVITY)
        {
            RoleManager.ins.roleInfo.unread.unread_2 += 1;
        }
        else if (sdata.mailType == MailType.LOVER)
        {
            RoleManager.ins.roleInfo.unread.unread_3 += 1;
        }
        else if (sdata.mailType == MailType.REPLY)
        {
            RoleManager.ins.roleInfo.unread.unread_4 += 1;
        }
        else if (sdata.mailType == MailType.OTHER)
        {
            RoleManager.ins.roleInfo.unread.unread_1 += 1;
        }
        EC.dispatch(EventList.LOBBY_MAIL_RED_DOT);

    }
    /// <summary>
    /// 离线信息
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerOfflineMessage(int msgid, NetMessage msg)
    {
        S2CUserLogin sdata = msg.ParseData<S2CUserLogin>();
        if (sdata.result == ErrNo.OK)
        {
            Loger.Log("大厅服务器登录成功了");
        }
        else
        {
            Loger.Log("大厅服务器登录失败  " + sdata.result);
        }
    }
    /// <summary>
    /// 道具数据同步[目前只处理喇叭]
    /// </summary>
    /// <param name="msgid"></param>
    /// <param name="msg"></param>
    public void OnHandleServerPropSync(int msgid, NetMessage msg)
    {
        S2CPropSync sdata = msg.ParseData<S2CPropSync>();
        // Only prop ID 7 is synced. Its count replaces prop_7 outright, REFRESH_LABA lets the UI
        // redraw, and other prop IDs are ignored.
        if (sdata.propID == 7)
        {
            RoleManager.ins.roleInfo.prop.prop_7 = sdata.propNum;
            EC.dispatch(EventList.REFRESH_LABA);
        }
    }
    public void OnHandleServerInfoSync(int msgid, NetMessage msg)
    {
        // msg carries a JSON object in which gem and coin are each optional. Values go through
        // ToString and int.Parse, so {"gem":5} sets gem to 5 and leaves coin unchanged, and an
        // empty msg changes nothing.
        S2CInfoSync sdata = msg.ParseData<S2CInfoSync>();
        if (!string.IsNullOrEmpty(sdata.msg))
        {
            JsonData obj = JsonMapper.ToObject(sdata.msg);
            if (obj.Keys.Contains("gem"))
            {
                RoleManager.ins.roleInfo.gem = int.Parse((obj["gem"]).ToString());
            }
            if (obj.Keys.Contains("coin"))
            {
                RoleManager.ins.roleInfo.coin = int.Parse((obj["coin"]).ToString());
            }
        }
    }
    /// <summary>
    /// Coroutine started by RequestRoleInfoAndShowPanel. It posts the body built by PhpInfoFactory
    /// for otherUid, and when the response has result "0" it decodes the whole body as
    /// S2CAccountInfo and opens the role info panel with it. Transport errors are only logged, and
    /// other result values open nothing.
    /// </summary>
    public IEnumerator RequeseRoleInfo(int otherUid)
    {
        RoleManager rm = RoleManager.ins;
        byte[] postBytes = PhpInfoFactory.GetRoleInfo(rm.roleInfo.uid, rm.roleInfo.token, otherUid, false);

        //使用www类
        WWW www = new WWW(Common.server_ip + PhpConst.ROLE_INFO_URL, postBytes);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("result"))
            {
                // result is compared as text, so a JSON number 0 and a string "0" both match.
                if (jd["result"].ToString() == "0")
                {
                    S2CAccountInfo ai = JsonHelper.Decode<S2CAccountInfo>(www.text);
                    UIManager.ins.ShowUI(UIConst.ROLE_INFO_RES_URL, "RoleInfoCtrl", ai);
                }
            }
        }
        else
        {
            Loger.Log(www.error);
        }
    }

    public void RequestRoleInfoAndShowPanel(int otherUid)
    {
        CoroutineManager.ins.StartCoroutine(RequeseRoleInfo(otherUid));
    }

    /// <summary>
    /// Posts the receipt data to the server so the purchase is delivered. The body is a JSON object
    /// with uid, token, orderId, receipt and transaction, and the same JSON is handed back to the
    /// native side at the end.
    /// </summary>
    IEnumerator CheckPayTruth(string orderId, string receipt, string transaction)
    {
        RoleManager rm = RoleManager.ins;
        Dictionary<string, string> dataHash = new Dictionary<string, string>();
        dataHash.Add("uid", rm.roleInfo.uid.ToString());
        dataHash.Add("token", rm.roleInfo.token);
        dataHash.Add("orderId", orderId);
        dataHash.Add("receipt", receipt);
        dataHash.Add("transaction", transaction);
        string json = JsonMapper.ToJson(dataHash);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(json);
        //使用www类
        WWW www = new WWW(Common.server_ip + PhpConst.REQUEST_DELIVER_GOODS, postBytes);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Loger.Log(www.text);
            JsonData jd = JsonMapper.ToObject(www.text);
            if (jd.Keys.Contains("msg"))
            {
                // A "msg" field in the reply is shown to the player; without it nothing is shown.
                EC.dispatch(EventList.LOBBY_SHOW_MSG, jd["msg"].ToString());
            }
        }
        else
        {
            Loger.Log(www.error);
        }
        // Runs after both a server reply and a transport error, and it passes the request JSON
        // rather than the reply, so the native side learns that the check finished whatever its
        // outcome.
        App2UnityController.instance.OnApplePayCheckCallback(json);

    }

    public void OnApplePayCallback(string json)
    {
        JsonData data = JsonMapper.ToObject(json);
        // All three keys are required. If one is missing, no server check starts and only an error
        // message is shown.
        if (data.Keys.Contains("orderId") && data.Keys.Contains("receipt") && data.Keys.Contains("transaction"))
        {
            string orderId = data["orderId"].ToString();
            string receipt = data["receipt"].ToString();
            string transaction = data["transaction"].ToString();
            CoroutineManager.ins.StartCoroutine(CheckPayTruth(orderId, receipt, transaction));
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "参数错误");
        }
    }
}
