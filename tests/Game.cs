using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as the start joins it: the engine stand-in reset, the player's scenes, PCGameMain started.</summary>
static class Game
{
    public static void Start(string serverUrl = "http://127.0.0.1:9/")
    {
        EngineHost.Reset();
        Player.Start(serverUrl);
        EngineHost.Frame();
    }

    /// <summary>The stand-in servers on free ports, and the game started against them.</summary>
    public static GameServer.GameServerHost Serve()
    {
        var server = GameServer.GameServerHost.Start();
        Start(server.BaseUrl);
        return server;
    }

    /// <summary>Registers the account on the login screen, then logs in with it, as a player types and clicks.</summary>
    public static void RegisterAndLogin(string account, string password)
    {
        Until(() => GameObject.Find("LoginPanel/loginui/registerButton") != null);
        EngineHost.Click("LoginPanel/loginui/registerButton");
        EngineHost.Type("LoginPanel/registerui/usernameInputField", account);
        EngineHost.Type("LoginPanel/registerui/pwdinputfield", password);
        EngineHost.Click("LoginPanel/registerui/registerButton");
        Until(() => GameObject.Find("LoginPanel/loginui/usernameInputField") != null);
        Login(account, password);
    }

    public static void Login(string account, string password)
    {
        EngineHost.Type("LoginPanel/loginui/usernameInputField", account);
        EngineHost.Type("LoginPanel/loginui/pwdinputfield", password);
        EngineHost.Click("LoginPanel/loginui/loginButton");
        Until(() => Text("lobbyCanvas/lobby/namebg/nametxt") == account);
    }

    /// <summary>The servers, the game, and a new account logged in to the lobby.</summary>
    public static GameServer.GameServerHost Lobby(string account = "player1")
    {
        var server = Serve();
        RegisterAndLogin(account, "pw-" + account);
        return server;
    }

    public static string Text(string path) => GameObject.Find(path)?.GetComponent<UnityEngine.UI.Text>()?.text;

    /// <summary>A component of the game's own (GameLogic) on that object, found by its type name.</summary>
    public static Component Get(GameObject go, string typeName) =>
        go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == typeName);

    public static Component Get(string path, string typeName) => Get(GameObject.Find(path), typeName);

    public static bool Until(Func<bool> done, float seconds = 10) => EngineHost.RunUntil(done, seconds);
}
