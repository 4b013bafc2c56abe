/*
 * Sends protobuf messages over UDP and hands received datagrams to a NetHander from a background
 * thread. Outgoing datagrams carry a 2-byte id and a 2-byte command before the body, while
 * incoming ones are expected to start with only a 2-byte command. Update forwards to the handler's
 * Update, and Clear stops the receive thread and closes the client.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;
using System.Threading;
using Bytes;

/// <summary>
/// udp 连接
/// </summary>
public class UDPSocket
{
    UdpClient client;
    int id;
    string ip;
    int port;
    SocketRunable sr;
    Thread thread;
    NetHander handle;
    public UDPSocket(int id, string ip, int port, NetHander handle)
    {
        this.id = id;
        this.ip = ip;
        this.port = port;
        this.handle = handle;
    }

    /// <summary>
    /// 连接
    /// </summary>
    public void Connect()
    {
        if (client == null)
        {
            client = new UdpClient();
        }
        // UdpClient.Connect fixes the default remote host, so Send needs no endpoint and Receive
        // accepts datagrams only from that host.
        client.Connect(ip, port);

        sr = new SocketRunable();
        sr.client = client;
        sr.hander = handle;
        thread = new Thread(sr.run);
        thread.Start();
    }


    /// <summary>
    /// 定时更新
    /// </summary>
    public void Update()
    {
        handle.Update();
    }

    private static byte[] defaultByte = new byte[0];

    /// <summary>
    /// 发送protoMsg
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="ex"></param>
    public void SendMsg(int cmdId, IExtensible ex)
    {
        if (client == null)
        {
            return;
        }

        byte[] sendBytes = defaultByte;
        if (ex != null)
        {
            sendBytes = NetUtil.SerializeProtobuf(ex);
        }

        // Layout: bytes 0–1 hold the id, bytes 2–3 hold cmdId, and the body starts at byte 4; a
        // null message gives a 4-byte datagram.
        byte[] newBytes = new byte[sendBytes.Length + 4];
        byte[] idBytes = BytesUtil.Short2Byte((short)id);
        byte[] cmdBytes = BytesUtil.Short2Byte((short)cmdId);
        idBytes.CopyTo(newBytes, 0);
        cmdBytes.CopyTo(newBytes, 2);
        sendBytes.CopyTo(newBytes, 4);
        client.Send(newBytes, newBytes.Length);
    }

    /// <summary>
    /// 清楚连接
    /// </summary>
    public void Clear()
    {
        if (sr != null)
        {
            sr.isStop = true;
        }

        if (thread != null)
        {
            // The receive loop blocks in Receive, so the isStop flag alone cannot end it; closing
            // the client ends the Receive and the loop returns.
            client.Close();
            thread.Join();
            thread = null;
        }

        if (client != null)
        {
            client.Close();
            client = null;
        }
    }

    /// <summary>
    /// Shares the client with the owning UDPSocket; isStop is set from the calling thread and read
    /// by this loop.
    /// </summary>
    private class SocketRunable
    {
        public bool isStop;

        public UdpClient client;

        public NetHander hander;

        public void run()
        {
            while (true)
            {
                if (isStop)
                {
                    return;
                }

                IPEndPoint remote = null;
                byte[] data;
                // Once isStop is set, any exception from Receive ends the loop; otherwise a
                // SocketException skips to the next receive, and any other exception escapes the
                // thread.
                try { data = client.Receive(ref remote); } catch (System.Exception) when (isStop) { return; } catch (SocketException) { continue; }
                // Datagrams too short to hold a command are dropped.
                if (data == null || data.Length < 2)
                {
                    continue;
                }
                byte[] cmdBytes = new byte[2];
                System.Array.Copy(data, 0, cmdBytes, 0, 2);
                short cmdId = BytesUtil.Byte2Short(cmdBytes);
                byte[] body = new byte[data.Length - 2];
                System.Array.Copy(data, 2, body, 0, data.Length - 2);
                hander.AddMessage(cmdId, 0, 0, 0, body);
            }
        }
    }
}
