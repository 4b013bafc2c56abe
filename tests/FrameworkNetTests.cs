/*
 * xUnit tests of the framework's network and start-up code, run against real loopback sockets and
 * the EngineHost scene. A UDP channel is checked against a UdpClient playing the server, and
 * HttpTool downloads from a one-file HttpListener that supports Range and gzip. The hot-update
 * loaders load the built GameCore and GameLogic DLLs until a GameCenter object appears. The native
 * bridge's callbacks and outgoing calls are traced for Android and Windows. Scene() resets the
 * engine host and loads an empty scene, which tests call before adding components.
 * EngineHost.RunUntil pumps frames until a callback has set a result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Bytes;
using protobean;
using UnityEngine;
using Xunit;

public class FrameworkNetTests
{
    // A scene of its own for a component that the game's scenes would place.
    internal static void Scene()
    {
        EngineHost.Reset();
        EngineHost.DefineScene("framework");
        EngineHost.LoadFirstScene("framework");
    }

    [Fact]
    public void UdpChannel_SendsIdCmdBody_HandsReceivedCmdBodyToItsHandler_AndClearEndsTheThread()
    {
        SocketMgr lobby = SocketMgr.lobby; // puts the serializer on NetUtil
        using UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        server.Client.ReceiveTimeout = 5000;
        NetHander handler = new NetHander();
        string got = null;
        handler.AddHander(90, (id, msg) => got = id + ":" + msg.ParseData<ProCtsChatStr>().ChatStr);
        UDPSocket udp = new UDPSocket(7, "127.0.0.1", ((IPEndPoint)server.Client.LocalEndPoint).Port, handler);
        udp.Connect();

        udp.SendMsg(90, new ProCtsChatStr { ChatStr = "up" });
        IPEndPoint from = null;
        byte[] dgram = server.Receive(ref from);
        // Datagram layout: 2 bytes of channel id (7), 2 bytes of command (90), then the protobuf
        // body.
        Assert.Equal(7, BytesUtil.Byte2Short(dgram[..2]));
        Assert.Equal(90, BytesUtil.Byte2Short(dgram[2..4]));
        Assert.Equal("up", NetUtil.DeSerializeProtobuf<ProCtsChatStr>(dgram[4..]).ChatStr);

        server.Send(new byte[] { 1 }, 1, from); // shorter than a command id: skipped
        // A reply carries no channel id, only the 2-byte command and then the body.
        byte[] reply = BytesUtil.Short2Byte(90).Concat(NetUtil.SerializeProtobuf(new ProCtsChatStr { ChatStr = "down" })).ToArray();
        server.Send(reply, reply.Length, from);
        // Update is pumped inside the wait, because the handler runs only when Update is called.
        // The wait lasts at most 5 s.
        Assert.True(SpinWait.SpinUntil(() => { udp.Update(); return got != null; }, 5000));
        Assert.Equal("90:down", got);

        // Reads the private field named "thread" by reflection; renaming that field breaks this
        // test.
        Thread receive = (Thread)typeof(UDPSocket).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(udp);
        udp.Clear();
        // Clear must have ended the receive thread by the time it returns.
        Assert.False(receive.IsAlive);

        // The same object must connect and send again after Clear.
        udp.Connect(); // a reconnect after Clear
        udp.SendMsg(91, null);
        Assert.Equal(91, BytesUtil.Byte2Short(server.Receive(ref from)[2..4]));
        udp.Clear();
    }

    [Fact]
    public void UdpChannel_KeepsReceivingAfterItsPeerWasUnreachable()
    {
        UdpClient gone = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        int port = ((IPEndPoint)gone.Client.LocalEndPoint).Port;
        // Closing the client leaves a port with no listener for the first send.
        gone.Close();
        NetHander handler = new NetHander();
        bool got = false;
        handler.AddHander(90, (id, msg) => got = true);
        UDPSocket udp = new UDPSocket(7, "127.0.0.1", port, handler);
        udp.Connect();
        udp.SendMsg(90, null); // nobody listens yet: the receive reports the port unreachable
        // Gives the unreachable-port error time to reach the receive loop before a server appears.
        Thread.Sleep(200);

        using UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        server.Client.ReceiveTimeout = 5000;
        udp.SendMsg(90, null);
        IPEndPoint from = null;
        server.Receive(ref from);
        // A datagram holding only the command, with an empty body, must still reach the handler.
        server.Send(BytesUtil.Short2Byte(90), 2, from);
        Assert.True(SpinWait.SpinUntil(() => { udp.Update(); return got; }, 5000));
        udp.Clear();
    }

    // Serves one file with Range support, gzipped when the client asks for it, as a download server does.
    static HttpListener FileServer(byte[] content, out string url)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        // The listener is stopped at once. It only finds a free port, since an HttpListener prefix
        // needs a concrete one.
        probe.Stop();
        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        url = "http://127.0.0.1:" + port + "/pack.zip";
        new Thread(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once the listener stops, which ends this thread.
                try { ctx = http.GetContext(); } catch (Exception) { return; }
                string range = ctx.Request.Headers["Range"];
                // Only the open-ended form is parsed: "bytes=20000-" becomes "20000-" after
                // Substring(6), then 20000.
                int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
                byte[] body = content[from..];
                if ((ctx.Request.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
                {
                    MemoryStream packed = new MemoryStream();
                    using (GZipStream gz = new GZipStream(packed, CompressionMode.Compress)) gz.Write(body);
                    body = packed.ToArray();
                    ctx.Response.AddHeader("Content-Encoding", "gzip");
                }
                // A ranged request gets 206 with only the bytes from the offset; gzip is applied
                // to that slice.
                ctx.Response.StatusCode = range == null ? 200 : 206;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return http;
    }

    [Fact]
    public void HttpDownload_ResumesAPartialFile_AndCallsBackOnSuccessAndOnError()
    {
        FrameworkNetTests.Scene();
        byte[] content = new byte[50000];
        new System.Random(5).NextBytes(content);
        using HttpListener http = FileServer(content, out string url);
        string save = Path.Combine(Directory.CreateTempSubdirectory("http").FullName, "pack.zip");
        // The first 20000 bytes are already on disk. The finished file must equal all 50000, so
        // the download has to continue from there.
        File.WriteAllBytes(save, content[..20000]);

        string result = null;
        HttpTool.ins.Load(new HttpTool.Data(url, save, content.Length), null, o => result = "done", e => result = e);
        Assert.True(EngineHost.RunUntil(() => result != null));
        Assert.Equal("done", result);
        Assert.Equal(content, File.ReadAllBytes(save));
        EngineHost.Frame();
        // One frame after success, the HttpTool object has been removed.
        Assert.Null(GameObject.Find("HttpTool"));

        result = null;
        File.WriteAllBytes(save, new byte[0]); // an empty file, the size not given
        HttpTool.ins.Load(new HttpTool.Data(url, save), null, o => result = "done", e => result = e);
        Assert.True(EngineHost.RunUntil(() => result != null));
        Assert.Equal(content, File.ReadAllBytes(save));

        result = null;
        // With the listener stopped, the next download fails, and its error callback receives the
        // fixed message asserted below.
        http.Stop();
        HttpTool.ins.Load(new HttpTool.Data(url, save + ".2", content.Length), null, o => result = "done", e => result = e);
        Assert.True(EngineHost.RunUntil(() => result != null));
        Assert.Equal("您当前的不能同步数据了，请退出游戏重新登录！", result);
    }

    /// <summary>
    /// Packs one DLL into a zip at target as its only entry, named after the DLL file, and creates
    /// the folder first.
    /// </summary>
    static void Zip(string dll, string target)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        using FileStream fs = File.Create(target);
        using ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create);
        using Stream entry = zip.CreateEntry(Path.GetFileName(dll)).Open();
        entry.Write(File.ReadAllBytes(dll));
    }

    [Fact]
    public void HotUpdateLoaders_LoadTheGameDlls_AndStartTheGameAsPCGameMainDoes()
    {
        string dlls = Application.dataPath + "/Dlls/";
        string bytes = Application.dataPath + "/StreamingAssets/bytes/";
        // The loaders read zipped DLLs from StreamingAssets/bytes. The finally block removes that
        // folder so later tests don't find it.
        Zip(dlls + "GameCore.dll", bytes + "GameCore.bytes");
        Zip(dlls + "GameLogic.dll", bytes + "GameLogic.bytes");
        try
        {
            Scene();
            new GameObject("Loader").AddComponent<DllLoader>();
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("GameCenter") != null));
            Assert.NotNull(Game.Get("GameCenter", "TimerManager"));
            // The game logic must come from the loaded GameLogic assembly.
            Assert.Equal("GameLogic", DllLoader.logicAssembly.GetName().Name);
        }
        finally { Directory.Delete(bytes, true); }

        Scene();
        EngineHost.DefineBytes("gamelogic", File.ReadAllBytes(dlls + "GameLogic.dll")); // the bundle's TextAsset
        bool completed = false;
        // The member name onCompelte is the game's own. It is reset to null at the end so later
        // loads don't call this test's lambda.
        DllManager.onCompelte = () => completed = true;
        DllManager.Init();
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("GameCenter") != null));
        Assert.True(completed);
        Assert.NotNull(Game.Get("GameCenter", "HeartManager"));
        DllManager.onCompelte = null;
    }

    [Fact]
    public void NativeBridge_CallbacksReachTheirHandlers_AndCallsGoToThePhoneOnlyOnAndroid()
    {
        Game.StartOnPhone("http://127.0.0.1:9/");
        GameObject center = GameObject.Find("GameCenter");
        App2UnityController bridge = center.GetComponent<App2UnityController>();
        var seen = new List<string>();
        bridge.onReceiveInvitationAndEnterRoom = id => seen.Add("room " + id);
        bridge.onWechatLogin = code => seen.Add("login " + code);
        bridge.onReceiveShareSuccessByWechat = () => seen.Add("shared");
        bridge.onChannelCallback = id => seen.Add("channel " + id);
        bridge.onAndroidRecordVoiceCallback = (file, seconds) => seen.Add("voice " + file);
        bridge.onLocalMusicChoseBack = () => seen.Add("music " + PlayerPrefs.GetString("backgroundmusic"));
        Action<object> power = level => seen.Add("power " + level);
        Action<object> msg = text => seen.Add("msg " + text);
        EC.AddListener(EventList.SET_POWER, power);
        EC.AddListener(EventList.LOBBY_SHOW_MSG, msg);
        try
        {
            bridge.GetNativeBatteryLevel();
            bridge.StartRecordVoice("v1.amr");
            bridge.StopRecordVoice(true);
            bridge.SendWechatInvitation("t", "d", "u");
            bridge.StartWebPay("{\"id\":1}");
            // Each line is given to Player.Run after "native"; it holds a callback name and its
            // argument.
            foreach (string line in new[] { "OnNative2Unity 123456", "OnNative2UnityWechatLogin code1", "OnNative2UnityWechatShare ok",
                "OnNative2UnityGetBatteryLevel 80", "OnNative2UnityGetChannelIdCallback ch9", "OnNativeRecordStopCallback v1.amr",
                "OnNative2UnitySelectMusicFile /sd/song.mp3", "OnNativePayCallback {\"msg\":\"未支付\"}" })
                Player.Run("native " + line);
        }
        finally
        {
            EC.RemoveListener(EventList.SET_POWER, power);
            EC.RemoveListener(EventList.LOBBY_SHOW_MSG, msg);
        }
        // The entries follow the order of the lines, one per callback.
        Assert.Equal(new[] { "room 123456", "login code1", "shared", "power 80", "channel ch9", "voice v1.amr", "music /sd/song.mp3", "msg 未支付" }, seen);
        Assert.Equal(5, PlayerPrefs.GetInt("Setting_Bg_Index")); // the music setting now names the chosen file
        string activity = "com.unity3d.player.UnityPlayer.currentActivity.";
        // Only calls made on currentActivity are compared. Arguments are formatted as .NET prints
        // them, so true appears as "True".
        Assert.Equal(new[] { "getBatteryLevel()", "startRecord(v1.amr)", "stopRecord(True)", "sendWechatInvitation(t, d, u)", "webPay({\"id\":1})" },
            EngineHost.NativeCalls.Where(c => c.StartsWith(activity)).Select(c => c.Substring(activity.Length)));

        EngineHost.Platform = RuntimePlatform.WindowsPlayer;
        EngineHost.NativeCalls.Clear();
        App2UnityController pc = new GameObject("GameCenter2").AddComponent<App2UnityController>();
        // A frame lets the new bridge start before it is called.
        EngineHost.Frame();
        pc.GetNativeBatteryLevel();
        pc.StartRecordVoice("v2.amr");
        // On a Windows player the bridge makes no native calls at all.
        Assert.Empty(EngineHost.NativeCalls);
    }
}
