/*
 * Queues incoming network messages and dispatches each one to the callbacks registered for its
 * command id. AddMessage may be called from another thread. Update runs on the main thread, drains
 * the queue in arrival order and passes every message to Execute. Handlers are stored per command
 * id, added without duplicates by AddHander and removed one at a time or in bulk. Parse is a hook
 * that returns null here, and Deserialize forwards to NetUtil, which needs its serializer assigned
 * first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ProtoBuf;

public class NetHander {

    /// <summary>
    /// Maps each command id to its callbacks in the order they were added; after RemoveHander
    /// removes the last callback, the id stays present with an empty list.
    /// </summary>
    Dictionary<int, List<Action<int, NetMessage>>> msgHandler = new Dictionary<int, List<Action<int, NetMessage>>>();
    Queue msgQueue = new Queue();

    //添加一条消息到消息队列
    public void AddMessage(Int16 cmdId, byte appID, byte versionID, byte checkCode, byte[] data)
    {
        NetMessage msg = new NetMessage { cmdId = cmdId, appID = appID, versionID = versionID, checkCode = checkCode, data = data };
        // The socket's receive thread adds while the main thread polls, so both lock the queue.
        lock (msgQueue) msgQueue.Enqueue(msg);
    }

    //从列队中取出一条
    protected NetMessage PollMessage()
    {
        object obj;
        // Returns null when the queue is empty, which is how Update knows to stop.
        lock (msgQueue) obj = msgQueue.Count <= 0 ? null : msgQueue.Dequeue();
        if (obj == null) return null;
        return (NetMessage)obj;
    }

    public void Execute(NetMessage message)
    {
        // Messages whose id has no registered entry are dropped without any log.
        if (msgHandler.ContainsKey(message.cmdId))
        {
            Loger.Log(string.Format("S--->C [MSG_ID:0x{0:X}] ", message.cmdId));
            // A copy, so a handler may remove itself or the command's handlers while it runs.
            List<Action<int, NetMessage>> handlers = new List<Action<int, NetMessage>>(msgHandler[message.cmdId]);
            for (int i = 0; i < handlers.Count; ++i)
            {
                // This line is logged once per handler, so a message with three handlers produces
                // three of these lines after the header line.
                Loger.Log(string.Format("S--->C [MSG_ID:0x{0:X}] : {1}", message.cmdId, message.ToString()));
                handlers[i].Invoke(message.cmdId, message);
            }
        }
    }


    public void Update()
    {
        // Loops until the queue is empty, so messages added by the other thread while the loop
        // runs are also handled in this same call.
        while (true)
        {
            NetMessage msg = PollMessage();
            if (msg == null)
            {
                break;
            }
            Execute(msg);
        }
    }
    public virtual IExtensible Parse(int cmdId, byte[] data)
    {
        return null;
    }

    public void AddHander(int cmdId, Action<int, NetMessage> handler)
    {
        if (!msgHandler.ContainsKey(cmdId))
        {
            msgHandler[cmdId] = new List<Action<int, NetMessage>>();
        }
        else
        {
            // IndexOf uses delegate equality, so adding the same method on the same target twice
            // is ignored apart from a log message.
            if (msgHandler[cmdId].IndexOf(handler) != -1)
            {
                Debug.Log("重复加了网络回调 : " + cmdId);
                return;
            }
        }
        msgHandler[cmdId].Add(handler);
    }

    public void RemoveHander(int cmdId, Action<int, NetMessage> handler)
    {
        if (msgHandler.ContainsKey(cmdId))
        {
            if (msgHandler[cmdId].IndexOf(handler) != -1)
            {
                msgHandler[cmdId].Remove(handler);
            }
        }
    }

    /// <summary>
    /// Unlike RemoveHander, this also removes the id key itself.
    /// </summary>
    public void RemoveAllHander(int cmdId)
    {
        if (msgHandler.ContainsKey(cmdId))
        {
            msgHandler[cmdId].Clear();
            msgHandler.Remove(cmdId);
        }
    }

    public void RemoveAllHander()
    {
        msgHandler.Clear();
    } 

    public T Deserialize<T>(byte[] data)
    {
        return NetUtil.DeSerializeProtobuf<T>(data);
    }
}
