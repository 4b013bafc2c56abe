/*
 * Tests the socket layer against a loopback TCP listener that acts as the server. The first test
 * connects the room socket, reads back the chat frame it sends, and writes an action-failed frame
 * that must reach a registered handler. The second test dispatches a message directly to check
 * handler removal during dispatch. The third connects to a closed port and expects a failure.
 * Connection results and replies arrive only while Update is pumped inside EngineHost.RunUntil.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using protobean;
using UnityEngine;
using Xunit;

public class SocketTests
{
    // A frame as the server sees it: int32 length of what follows, int16 cmdId, appID, versionID,
    // checkCode, protobuf body (big-endian).
    static byte[] ReadFrame(Stream s, out short cmdId)
    {
        // The length prefix counts only the bytes after it, so a value of 12 reads a 12-byte frame
        // with a 7-byte body.
        byte[] len = new byte[4];
        s.ReadExactly(len);
        byte[] frame = new byte[BinaryPrimitives.ReadInt32BigEndian(len)];
        s.ReadExactly(frame);
        cmdId = BinaryPrimitives.ReadInt16BigEndian(frame);
        // Offset 5 skips the 2-byte cmdId and the three one-byte header fields, leaving only the
        // protobuf body.
        return frame[5..];
    }

    [Fact]
    public void RoomSocket_SendsAFramedMessage_AndRunsTheHandlerOfTheFramedReply()
    {
        EngineHost.Reset();
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint when
        // connecting.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        SocketMgr room = SocketMgr.room;
        room.heatTimes = 0;
        bool connected = false;
        ProStcActionFailed reply = null;
        room.AddHander(ROOM_MSG_ID.ETYPE_STC_ACTION_FAILED, (id, msg) => reply = msg.ParseData<ProStcActionFailed>());

        room.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ok => connected = ok);
        using TcpClient server = listener.AcceptTcpClient();
        // Without this timeout, a frame that never arrives would block ReadExactly forever instead
        // of failing the test.
        server.ReceiveTimeout = 5000;
        Stream stream = server.GetStream();
        Assert.True(EngineHost.RunUntil(() => { room.Update(); return connected; }));

        room.SendMsg(ROOM_MSG_ID.C2S_ChatStr, new ProCtsChatStr { ChatStr = "hello" });
        short cmdId;
        byte[] body;
        do body = ReadFrame(stream, out cmdId); while (cmdId == (short)ROOM_MSG_ID.MsgCtsHeart); // the room's own heartbeat may come first
        Assert.Equal((short)ROOM_MSG_ID.C2S_ChatStr, cmdId);
        Assert.Equal("hello", ProtoBuf.Serializer.Deserialize<ProCtsChatStr>(new MemoryStream(body)).ChatStr);

        Game.WriteFrame(stream, ROOM_MSG_ID.ETYPE_STC_ACTION_FAILED, new ProStcActionFailed { ActionId = 2, FailedType = 1, FailedStr = "busy" });
        Assert.True(EngineHost.RunUntil(() => { room.Update(); return reply != null; }));
        Assert.Equal("busy", reply.FailedStr);

        room.CloseConnect();
        listener.Stop();
    }

    [Fact]
    public void AHandlerRemovingItselfOrAllHandlersOfItsMessage_LetsTheOthersRunOnce()
    {
        SocketMgr room = SocketMgr.room;
        ROOM_MSG_ID failed = ROOM_MSG_ID.ETYPE_STC_ACTION_FAILED;
        var ran = new List<int>();
        Action<int, NetMessage> first = null;
        // Declared null first so the lambda can pass itself to removeHander.
        first = (id, msg) => { ran.Add(1); room.removeHander(failed, first); };
        room.AddHander(failed, first);
        room.AddHander(failed, (id, msg) => { ran.Add(2); room.ClearHander(failed); });
        room.AddHander(failed, (id, msg) => ran.Add(3));

        // The first dispatch still runs all three handlers, even though the first removes itself
        // and the second clears the list. The second dispatch finds no handlers, so each number
        // appears once.
        room.ExecuteMessage((short)failed, new byte[0]);
        room.ExecuteMessage((short)failed, new byte[0]);
        Assert.Equal(new[] { 1, 2, 3 }, ran);
    }

    [Fact]
    public void ConnectToAPortNobodyListensOn_ReportsFailure()
    {
        EngineHost.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Binding and then stopping yields a port that was free a moment ago and now has no
        // listener.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        bool? connected = null;

        SocketMgr.lobby.Connect("127.0.0.1", port, ok => connected = ok);

        Assert.True(EngineHost.RunUntil(() => { SocketMgr.lobby.Update(); return connected != null; }));
        Assert.False(connected);
        Assert.Equal(NetSocket.SOCKET_STATE.CONNECT_FAIL, SocketMgr.lobby.State());
    }
}
