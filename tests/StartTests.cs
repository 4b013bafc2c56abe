/*
 * Checks that Game.Start creates GameCenter with four manager components plus the login
 * controller, and that after the lobby scene loads and one frame runs, the lobby canvas layers
 * exist and GameCenter is still found.
 */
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
