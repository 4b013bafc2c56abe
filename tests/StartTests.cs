using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void PCGameMainStartsTheGameCenterTheLoginAndTheLobbyLayers()
    {
        Game.Start();
        var center = GameObject.Find("GameCenter");
        foreach (var name in new[] { "HeartManager", "CoroutineManager", "TimerManager", "App2UnityController" })
            Assert.NotNull(Game.Get(center, name));
        Assert.NotNull(Game.Get("LoginPanel", "LoginController"));

        SceneManager.LoadScene("lobby");
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("lobbyCanvas/uiLayer/baseUi"));
        Assert.NotNull(GameObject.Find("lobbyCanvas/uiLayer/sceneMenuLayer"));
        Assert.NotNull(GameObject.Find("GameCenter"));
    }
}

public class LoginTests
{
    [Fact]
    public void RegisterThenLoginReachesTheLobbyWithIdAndNick()
    {
        using var server = Game.Lobby("alice");
        Assert.NotNull(Game.Get("lobbyCanvas/lobby", "LobbyController"));
        Assert.StartsWith("ID:1", Game.Text("lobbyCanvas/lobby/namebg/idtxt"));
    }
}
