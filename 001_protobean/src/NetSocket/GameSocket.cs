using System;
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using Bytes;

namespace NetSocket
{
    /// <summary>
    /// tcp 连接. A frame is, big-endian: int32 length of what follows, int16 cmdId, byte appID,
    /// byte versionID, byte checkCode, then the protobuf body. Frames read on the receive thread
    /// are queued on the NetHander and handled on the main thread by Update.
    /// </summary>
    public class GameSocket
    {
        private const int HEAD_LEN = 5;     // cmdId + appID + versionID + checkCode

        public bool debug;
        string ip;
        int port;
        NetHander handle;
        // The client this socket currently uses; a receive thread whose client is no longer it
        // has been cleared or closed and leaves the state alone (SetState).
        volatile TcpClient client;
        volatile SOCKET_STATE _state = SOCKET_STATE.NONE;
        readonly object stateLock = new object();

        public GameSocket(string ip, int port, NetHander handle)
        {
            this.ip = ip;
            this.port = port;
            this.handle = handle;
        }

        public SOCKET_STATE state
        {
            get { return _state; }
        }

        /// <summary>
        /// 连接. Returns at once: the connect and the reads run on a thread, and the state goes
        /// from CONNECTING to CONNECT_OK or CONNECT_FAIL.
        /// </summary>
        public void Connect()
        {
            TcpClient c = new TcpClient();
            lock (stateLock)
            {
                client = c;
                _state = SOCKET_STATE.CONNECTING;
            }
            Thread thread = new Thread(() => Run(c));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run(TcpClient c)
        {
            try
            {
                c.Connect(ip, port);
            }
            catch (Exception e)
            {
                if (SetState(c, SOCKET_STATE.CONNECT_FAIL))
                {
                    Loger.LogError("connect " + ip + ":" + port + " fail: " + e.Message);
                }
                return;
            }
            if (!SetState(c, SOCKET_STATE.CONNECT_OK))
            {
                c.Close();
                return;
            }

            try
            {
                NetworkStream stream = c.GetStream();
                byte[] lenBytes = new byte[4];
                // Read until the remote closes (a read of 0 bytes) or the socket is closed here.
                while (ReadFully(stream, lenBytes))
                {
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32BigEndian(lenBytes)];
                    if (!ReadFully(stream, frame))
                    {
                        break;
                    }
                    byte[] body = new byte[frame.Length - HEAD_LEN];
                    Array.Copy(frame, HEAD_LEN, body, 0, body.Length);
                    handle.AddMessage(BytesUtil.Byte2Short(frame), frame[2], frame[3], frame[4], body);
                }
            }
            catch (Exception e)
            {
                if (c == client)
                {
                    Loger.LogError("socket " + ip + ":" + port + " error: " + e.Message);
                }
            }
            SetState(c, SOCKET_STATE.CONNECT_CLOSE);
        }

        private bool SetState(TcpClient c, SOCKET_STATE s)
        {
            lock (stateLock)
            {
                if (c != client)
                {
                    return false;
                }
                _state = s;
                return true;
            }
        }

        private static bool ReadFully(NetworkStream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// 定时更新: runs the received messages' handlers.
        /// </summary>
        public void Update()
        {
            handle.Update();
        }

        /// <summary>
        /// 发送protoMsg. log: whether a debug socket logs this send.
        /// </summary>
        public void Send(int cmdId, IExtensible ex, bool log)
        {
            TcpClient c = client;
            if (c == null || _state != SOCKET_STATE.CONNECT_OK)
            {
                return;
            }

            byte[] body = NetUtil.SerializeProtobuf(ex) ?? new byte[0];
            byte[] frame = new byte[4 + HEAD_LEN + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, HEAD_LEN + body.Length);
            BytesUtil.Short2Byte((short)cmdId).CopyTo(frame, 4);
            body.CopyTo(frame, 4 + HEAD_LEN);
            if (debug && log)
            {
                Loger.Log(string.Format("C--->S [MSG_ID:0x{0:X}] {1} bytes", cmdId, body.Length));
            }

            try
            {
                c.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Loger.LogError("socket " + ip + ":" + port + " send error: " + e.Message);
                CloseSocket();
            }
        }

        /// <summary>
        /// Closes the connection; the state becomes CONNECT_CLOSE, so SocketMgr reports the
        /// disconnect.
        /// </summary>
        public void CloseSocket()
        {
            Stop(SOCKET_STATE.CONNECT_CLOSE);
        }

        /// <summary>
        /// 清除连接: closes it without a disconnect; the state goes back to NONE.
        /// </summary>
        public void Clear()
        {
            Stop(SOCKET_STATE.NONE);
        }

        // Closing the client ends a blocked read, and the receive thread, which no longer owns
        // the client, ends without touching the state.
        private void Stop(SOCKET_STATE s)
        {
            TcpClient c;
            lock (stateLock)
            {
                c = client;
                client = null;
                _state = s;
            }
            if (c != null)
            {
                c.Close();
            }
        }

        /// <summary>
        /// 续连: after a pause, a connection that failed or closed is made again.
        /// </summary>
        public void ResumeSocket()
        {
            if (_state == SOCKET_STATE.CONNECT_FAIL || _state == SOCKET_STATE.CONNECT_CLOSE)
            {
                Clear();
                Connect();
            }
        }

        /// <summary>
        /// A connection that the system no longer holds open is taken as closed.
        /// </summary>
        public void DetermineConnected()
        {
            TcpClient c = client;
            if (_state == SOCKET_STATE.CONNECT_OK && (c == null || !c.Connected))
            {
                CloseSocket();
            }
        }
    }
}
