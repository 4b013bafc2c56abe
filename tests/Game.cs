using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as the start joins it: the engine stand-in reset, the player's scenes, PCGameMain started.</summary>
static class Game
{
    /// <param name="before">What the device holds before the game starts (its platform, saved settings), set after the reset.</param>
    public static void Start(string serverUrl = "http://127.0.0.1:9/", Action before = null)
    {
        EngineHost.Reset();
        NewRun();
        before?.Invoke();
        Player.Start(serverUrl);
        EngineHost.Frame();
    }

    /// <summary>The game as a phone plays it (Application.platform Android: the back key, the native side).</summary>
    public static void StartOnPhone(string serverUrl) => Start(serverUrl, () => EngineHost.Platform = RuntimePlatform.Android);

    /// <summary>The game's statics that outlive EngineHost.Reset (a real run never meets a Reset), as a new run has them:
    /// - ConfigManager: its once-a-run flags (bundles preloaded, config fetched, announcement shown);
    /// - PlaybackManager: the replay switch;
    /// - AudioManager: its voice pools and its music holder (the holder went with the Reset);
    /// - the lobby and room sockets' count of unanswered beats and next beat time (the Reset set the clock back to 0).</summary>
    static void NewRun()
    {
        const BindingFlags statics = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
        Player.Logic("ConfigManager").GetField("instance", statics).SetValue(null, null);
        Player.Logic("PlaybackManager").GetField("ins", statics).SetValue(null, null);
        typeof(AudioManager).GetField("instance", statics).SetValue(null, null);
        foreach (SocketMgr socket in new[] { SocketMgr.lobby, SocketMgr.room })
        {
            socket.heatTimes = 0;
            typeof(SocketMgr).GetField("sendHeartPackTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(socket, 0f);
        }
    }

    /// <summary>The stand-in servers on free ports (set up by setup before the game starts), and the game started against them.</summary>
    public static GameServer.GameServerHost Serve(Action<GameServer.GameServerHost> setup = null)
    {
        var server = GameServer.GameServerHost.Start();
        setup?.Invoke(server);
        Start(server.BaseUrl);
        return server;
    }

    /// <summary>Fills in and sends the login screen's register form.</summary>
    public static void Register(string account, string password)
    {
        EngineHost.Click("LoginPanel/loginui/registerButton");
        EngineHost.Type("LoginPanel/registerui/usernameInputField", account);
        EngineHost.Type("LoginPanel/registerui/pwdinputfield", password);
        EngineHost.Click("LoginPanel/registerui/registerButton");
    }

    /// <summary>Registers the account on the login screen, then logs in with it, as a player types and clicks.</summary>
    public static void RegisterAndLogin(string account, string password)
    {
        Until(() => GameObject.Find("LoginPanel/loginui/registerButton") != null);
        Register(account, password);
        Until(() => GameObject.Find("LoginPanel/loginui/usernameInputField") != null);
        Login(account, password);
    }

    /// <summary>Logs in once the login screen has preloaded the bundles (as a player waits for it).</summary>
    public static void Login(string account, string password)
    {
        Assert.True(Until(() => (bool)Field("ConfigManager.ins.isLoadAssert")));
        EngineHost.Type("LoginPanel/loginui/usernameInputField", account);
        EngineHost.Type("LoginPanel/loginui/pwdinputfield", password);
        EngineHost.Click("LoginPanel/loginui/loginButton");
        Until(() => Text("lobbyCanvas/lobby/namebg/nametxt") == account);
    }

    /// <summary>The servers (as Serve sets them up), the game, and a new account logged in to the lobby.</summary>
    public static GameServer.GameServerHost Lobby(string account = "player1", Action<GameServer.GameServerHost> setup = null)
    {
        var server = Serve(setup);
        RegisterAndLogin(account, "pw-" + account);
        return server;
    }

    public static string Text(string path) => GameObject.Find(path)?.GetComponent<UnityEngine.UI.Text>()?.text;

    public static string TextOf(GameObject go, string path) => go.transform.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>A component of the game's own (GameLogic) on that object, found by its type name.</summary>
    public static Component Get(GameObject go, string typeName) =>
        go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == typeName);

    public static Component Get(string path, string typeName) => Get(GameObject.Find(path), typeName);

    /// <summary>The object that holds a component of the game's own of that type name.</summary>
    public static GameObject Panel(string type) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => Get(g, type) != null);

    public static bool Until(Func<bool> done, float seconds = 10) => EngineHost.RunUntil(done, seconds);

    /// <summary>The game's log lines from now on, until cb is taken off Application.logMessageReceived.</summary>
    public static List<string> CaptureLog(out Application.LogCallback cb)
    {
        var logs = new List<string>();
        cb = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += cb;
        return logs;
    }

    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>A static field or property of a GameLogic type, or a member of it on a path ("RoomController.mySelf.gameData").</summary>
    public static object Field(string path)
    {
        string[] p = path.Split('.');
        object o = null;
        Type t = Player.Logic(p[0]);
        for (int i = 1; i < p.Length; i++)
        {
            var f = t.GetField(p[i], All);
            o = f != null ? f.GetValue(o) : t.GetProperty(p[i], All).GetValue(o);
            if (o == null) return null;
            t = o.GetType();
        }
        return o;
    }

    public static void SetField(string path, object value)
    {
        int dot = path.LastIndexOf('.');
        object o = Field(path.Substring(0, dot));
        o.GetType().GetField(path.Substring(dot + 1), All).SetValue(o, value);
    }

    /// <summary>The uid of the client's own login.</summary>
    public static int Uid => (int)Field("RoleManager.ins.roleInfo.uid");

    static readonly HttpClient http = new HttpClient();

    /// <summary>A web API (or control path) call as another client or the operator makes it; the reply.</summary>
    public static string Post(GameServer.GameServerHost server, string path, string json) =>
        http.PostAsync(server.BaseUrl + path, new StringContent(json, Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result;

    /// <summary>The stand-in's state (GET control/state) as JSON.</summary>
    public static string State(GameServer.GameServerHost server) => http.GetStringAsync(server.BaseUrl + "control/state").Result;

    /// <summary>Whether my account is logged in on the lobby socket.</summary>
    public static bool Online(GameServer.GameServerHost server) => State(server).Contains("{\"socket\":\"lobby\",\"userId\":" + Uid + "}");

    /// <summary>POST control/send: the stand-in sends me (the logged-in player) that message on the "room" or "lobby" socket,
    /// built from fields (msgId: its number or its name).</summary>
    public static string Send(GameServer.GameServerHost server, string socket, object msgId, object fields)
    {
        string reply = Post(server, "control/send", System.Text.Json.JsonSerializer.Serialize(new { socket, userId = Uid, msgId, fields }));
        Assert.Contains("\"result\":0", reply);
        return reply;
    }

    /// <summary>Another player's account, registered and logged in over the web API: its uid and token.</summary>
    public static JsonData OtherPlayer(GameServer.GameServerHost server, string name)
    {
        Post(server, "account/create/createAccount", "{\"account\":\"" + name + "\",\"password\":\"pw\"}");
        JsonData login = JsonMapper.ToObject(Post(server, "account/login", "{\"account\":\"" + name + "\",\"password\":\"pw\"}"));
        JsonData player = new JsonData();
        player["uid"] = login["uid"].ToString();
        player["token"] = (string)login["token"];
        return player;
    }

    /// <summary>Other players (accounts guest0, guest1 ...) sitting down in the room over the room socket, as their games do.</summary>
    public static List<TcpClient> SitDown(GameServer.GameServerHost server, int rid, int players)
    {
        var clients = new List<TcpClient>();
        for (int i = 0; i < players; i++)
        {
            JsonData p = OtherPlayer(server, "guest" + i);
            clients.Add(new TcpClient("127.0.0.1", server.RoomPort));
            WriteFrame(clients[i].GetStream(), protobean.ROOM_MSG_ID.C2S_Login, new protobean.ProCtsLogin { uid = int.Parse((string)p["uid"]), token = (string)p["token"], tableId = rid });
        }
        return clients;
    }

    /// <summary>A room socket frame: int32 length, int16 cmd, three bytes, protobuf body.</summary>
    public static void WriteFrame(Stream s, protobean.ROOM_MSG_ID cmdId, object body)
    {
        MemoryStream ms = new MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, body);
        byte[] frame = new byte[9 + ms.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, 5 + (int)ms.Length);
        BinaryPrimitives.WriteInt16BigEndian(frame.AsSpan(4), (short)cmdId);
        ms.ToArray().CopyTo(frame, 9);
        s.Write(frame);
    }

    /// <summary>Creates a room for that player (uid and token) over the web API; its number.</summary>
    public static int NewRoom(GameServer.GameServerHost server, JsonData player, int tableType) =>
        (int)JsonMapper.ToObject(Post(server, "proom/createroom", "{\"uid\":\"" + player["uid"] + "\",\"token\":\"" + player["token"] +
            "\",\"tableType\":" + tableType + ",\"WheelMax\":4,\"MaxMulti\":3}"))["rid"];
}
