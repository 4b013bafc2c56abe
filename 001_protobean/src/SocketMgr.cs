/*
 * Manages one network connection per instance, with two lazily created instances, room and lobby.
 * Connect starts a GameSocket that passes incoming messages through this instance's NetHander.
 * Update, which the owner must call regularly, drives the socket and reports connection success,
 * failure or close through one-shot callbacks. While connected it also sends heartbeats: room
 * heartbeats go out every HEART_PACK_TIME seconds and escalate to a warning, then a socket close,
 * as the count sent grows. Lobby heartbeats go out much less often.
 */
using UnityEngine;
using System;
using NetSocket;
using packet;
using protobean;

/// <summary>
/// 消息内容处理类
/// </summary>
public class SocketMgr
{
    public static float HEART_PACK_TIME = 10;       // 心跳包时间
    private static SocketMgr roomInstance;        // room
    private static SocketMgr lobbyInstance;       // lobby

    private GameSocket socket;                  //socket
    private NetHander netHandler = new NetHander();

    private Action<bool> OnConn;                      // 连接remote后的回调 
    public Action OnDisConn;                      // 断开连接后的回调

    public bool debug = true;                      //  调试模式 
    public string serverName = "";

    #region room && lobby

    private SocketMgr()
    {
        // Every construction assigns the shared static serializer in NetUtil, so creating either
        // instance sets it for both.
        NetUtil.serizlizeObj = new MySerialize();
    }

    // 添加自定义消息回调
    public void AddHander(MSG_ID msgID, Action<int, NetMessage> handler)
    {
        netHandler.AddHander((int)msgID, handler);
    }

    // 添加自定义房间消息回调
    public void AddHander(ROOM_MSG_ID msgID, Action<int, NetMessage> handler)
    {
        netHandler.AddHander((int)msgID, handler);
    }

    public void removeHander(MSG_ID msgID, Action<int, NetMessage> handler)
    {
        netHandler.RemoveHander((int)msgID, handler);
    }

    public void removeHander(ROOM_MSG_ID msgID, Action<int, NetMessage> handler)
    {
        netHandler.RemoveHander((int)msgID, handler);
    }

    public void ClearHander(MSG_ID msgID)
    {
        netHandler.RemoveAllHander((int)msgID);
    }

    public void ClearHander(ROOM_MSG_ID msgID)
    {
        netHandler.RemoveAllHander((int)msgID);
    }

    public void ClearHander()
    {
        netHandler.RemoveAllHander();
    }

    /// <summary>  
    /// 获取单例。  
    /// </summary>  
    public static SocketMgr room
    {
        get
        {
            if (roomInstance == null)
            {
                roomInstance = new SocketMgr();
            }

            return roomInstance;
        }
    }

    /// <summary>  
    /// 获取单例。大厅用  
    /// </summary>  
    public static SocketMgr lobby
    {
        get
        {
            if (lobbyInstance == null)
            {
                lobbyInstance = new SocketMgr();
            }

            return lobbyInstance;
        }
    }

    #endregion

    /**
     * 连接服务器
     */
    public void Connect(string ip, int port, Action<bool> onConn)
    {
        Loger.Log("连接服务器");
        NetSocket.SOCKET_STATE state = State();
        // The callback is stored before the early return, so calling Connect while already
        // connected replaces any pending callback, and the next Update reports true to the new
        // one.
        OnConn = onConn;
        if (state == SOCKET_STATE.CONNECTING || state == SOCKET_STATE.CONNECT_OK)
        {
            return;
        }

        // Any existing socket is cleared before a new one takes its place; handler registrations
        // survive because netHandler is reused.
        if (socket != null)
        {
            socket.Clear();
        }
        socket = new GameSocket(ip, port, netHandler);
        socket.debug = debug;
        socket.Connect();

        isShowFailPanel = false;
    }

    /// <summary>
    /// 处理心跳回复
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="msg"></param>
    private void HandleHeart(int msgID, NetMessage msg)
    {
        Loger.Log("收到后端的心跳包");
    }

    public int ping { get; private set; }

    public int heatTimes = 0;
    private float sendHeartPackTime = 0;
    private int lobbySendHeartJumpTimes = 0;

    private void OnHeartBeat(int cmdId, NetMessage msg)
    {
        // sendHeartPackTime minus the interval is the time of the last heartbeat tick, so ping is
        // the delay since that tick in milliseconds: a tick at 100.0 and a reply at 100.25 give
        // 250.
        ping = (int)((Time.realtimeSinceStartup - (sendHeartPackTime - HEART_PACK_TIME)) * 1000);
    }

    // 待续链接 
    public void OnResumeSocket()
    {
        // This requires an earlier Connect, because socket is used without a null check;
        // DetermindeConnected has the same requirement.
        socket.ResumeSocket();
    }

    public void ExecuteMessage(short cmdId, byte[] data)
    {
        // Builds a message locally and runs it through the same handlers as network traffic,
        // without touching the socket.
        NetMessage msg = new NetMessage();
        msg.cmdId = cmdId;
        msg.data = data;
        netHandler.Execute(msg);
    }

    /// <summary>  
    /// 连接状态更新  
    /// </summary>  
    public void Update()
    {
        if (socket == null)
        {
            return;
        }

        //不能使用unity的update和coroutine
        socket.Update();

        switch (socket.state)
        {
            case SOCKET_STATE.NONE:
                break;
            case SOCKET_STATE.CONNECT_OK:
                if (OnConn != null)
                {
                    OnConn(true);
                    OnConn = null;
                }

                // 心跳包
                if (Time.realtimeSinceStartup > sendHeartPackTime)
                {
                    if (this == roomInstance)
                    {
                        // heatTimes counts room heartbeats sent, and nothing in this class resets
                        // it; above 2 the player sees a reconnect notice, and above 5 the socket
                        // is closed.
                        if (heatTimes > 5)
                        {
                            OnDestroy();
                        }
                        else if (heatTimes > 2)
                        {
                            EC.dispatch(EventList.ROOM_SHOW_MSG, "网络似乎有点问题，正在重连中...");
                        }

                        // 房间心跳
                        ProCtsHeart vo = new ProCtsHeart();
                        vo.TimeStamp = System.DateTime.Now.Ticks;
                        SendMsg(ROOM_MSG_ID.MsgCtsHeart, vo);
                        heatTimes++;
                    }
                    else if (this == lobbyInstance)
                    {
                        // The lobby counter grows on every interval: the first lobby heartbeat
                        // goes out on the seventh tick and then on every sixth, which with the
                        // 10-second interval is once a minute.
                        if (lobbySendHeartJumpTimes > 5)
                        {
                            lobbySendHeartJumpTimes = 0;

                            // 大厅心跳
                            C2SHeart vo = new C2SHeart();
                            SendMsg(MSG_ID.CLIENT_Heart, vo);
                        }

                    }

                    sendHeartPackTime = Time.realtimeSinceStartup + HEART_PACK_TIME;
                    lobbySendHeartJumpTimes++;
                }

                break;
            case SOCKET_STATE.CONNECT_FAIL:
                if (OnConn != null)
                {
                    OnConn(false);
                    OnConn = null;
                }
                break;
            case SOCKET_STATE.CONNECT_CLOSE:
                // OnDisConn is cleared after it fires, so it has to be assigned again for each new
                // connection.
                if (OnDisConn != null)
                {
                    OnDisConn();
                    OnDisConn = null;
                }
                break;
        }
    }

    /// <summary>
    /// 重新连接
    /// </summary>
    public void Reconnect()
    {

    }

    public void CloseConnect()
    {
        // Unlike OnDestroy, this also removes every registered handler.
        ClearHander();
        if (socket != null)
        {
            socket.CloseSocket();
        }
    }

    /// <summary>  
    /// 销毁  
    /// </summary>  
    public void OnDestroy()
    {
        if (socket != null)
        { socket.CloseSocket(); }
    }

    bool isShowFailPanel = false;

    /**
     * 连接状态
     */
    public SOCKET_STATE State()
    {
        if (socket == null)
        {
            return SOCKET_STATE.NONE;
        }
        return socket.state;
    }

    public void SendMsg(MSG_ID cmdId, ProtoBuf.IExtensible ex)
    {
        // Messages sent while not connected are dropped rather than queued, and only a notice
        // event is raised.
        if (State() == SOCKET_STATE.CONNECT_OK)
        {
            Loger.Log("SEND SOCKET:", (int)cmdId, cmdId.ToString());
            socket.Send((int)cmdId, ex, true);
        }
        else
        {
            Loger.Log("Socket Not Connect!");
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "糟糕，网络已断开");
        }
    }

    public void SendMsg(ROOM_MSG_ID cmdId, ProtoBuf.IExtensible ex)
    {
        if (State() == SOCKET_STATE.CONNECT_OK)
        {
            Loger.Log("SEND SOCKET:", (int)cmdId, cmdId.ToString());
            socket.Send((int)cmdId, ex, true);
        }
        else
        {
            Loger.Log("Socket Not Connect!");
            EC.dispatch(EventList.ROOM_SHOW_MSG, "糟糕，网络已断开");
        }
    }

    public void DetermindeConnected()
    {
        socket.DetermineConnected();
    }


}
