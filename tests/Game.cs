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

    /// <summary>A component of the game's own (GameLogic) on that object, found by its type name.</summary>
    public static Component Get(GameObject go, string typeName) =>
        go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == typeName);

    public static Component Get(string path, string typeName) => Get(GameObject.Find(path), typeName);

    public static bool Until(Func<bool> done, float seconds = 10) => EngineHost.RunUntil(done, seconds);
}
