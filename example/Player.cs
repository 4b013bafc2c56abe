// The start: plays the Unity player's part for the game (the engine itself is the stand-in in stubs/UnityEngine).
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
    /// <summary>The scenes as the player holds them: each scene's named roots (blank placeholders).</summary>
    public static void DefineScenes()
    {
        EngineHost.DefineScene("login", () =>
        {
            EngineHost.Placeholder("LoginPanel");
            var main = Assembly.LoadFile(Application.dataPath + "/Dlls/GameLogic.dll").GetType("PCGameMain");
            new GameObject("Main").AddComponent(main);
        });
        EngineHost.DefineScene("lobby", "lobbyCanvas/lobby");
        EngineHost.DefineScene("room", "UI/Canvas", "GameController", "Orth/Camera_Orth", "Orth/HandCardPosSeat_1",
            "Zhuo", "Shou", "MaJiangPos");
        DefineArt();
    }

    /// <summary>The names of the art the game takes out of its bundles and sliced textures by name (all blank here).</summary>
    static void DefineArt()
    {
        EngineHost.DefineAsset("mailpanel", "mailpanelitem");
        EngineHost.DefineAsset("shoppanel", "shopitem");
        EngineHost.DefineAsset("myroom", "myroomitem");
        EngineHost.DefineAsset("huafeisaipanel", "huafeisaiitem", "TextGroup", "Image_BG_Rule_Text", "Image_BG_Rule_Phone");
        EngineHost.DefineAsset("roommenu", "headchatitem");
        EngineHost.DefineAsset("Textures/Room/Timer/shumazi01", Enumerable.Range(0, 10).Select(i => "shumazi01_" + i).ToArray());
        EngineHost.DefineAsset("Textures/Room/ui_mjs", Enumerable.Range(1, 3)
            .SelectMany(s => Enumerable.Range(1, 9).Select(r => string.Format("ui_mjs_0x{0:X2}", s * 16 + r))).ToArray());
    }

    /// <summary>Starts the first scene against the server at serverUrl.</summary>
    public static void Start(string serverUrl)
    {
        Common.server_ip = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
        DefineScenes();
        EngineHost.LoadFirstScene("login");
        EngineHost.Frame();
    }

    /// <summary>Runs one command line; returns false on quit.</summary>
    public static bool Run(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        string arg = parts.Length > 1 ? parts[1] : null;
        string rest = parts.Length > 2 ? parts[2] : "";
        switch (parts[0])
        {
            case "click": EngineHost.Click(arg); break;
            case "drag":
                var d = rest.Split(' ');
                EngineHost.Drag(GameObject.Find(arg), Num(d[0]), Num(d[1]));
                break;
            case "key": EngineHost.Key(Enum.Parse<KeyCode>(arg, true)); break;
            case "type": EngineHost.Type(arg, rest); break;
            case "native": GameObject.Find("GameCenter").SendMessage(arg, rest); break;
            case "wait": EngineHost.RunUntil(() => false, Num(arg)); break;
            case "dump": Console.WriteLine(EngineHost.Dump()); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + parts[0]); break;
        }
        return !EngineHost.QuitRequested;
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Main(string[] args)
    {
        string server = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:17179/";
        Start(server);
        // Frames go on while the player waits for input, as the screen keeps running.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string read;
            while ((read = Console.ReadLine()) != null) lines.Add(read);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            if (lines.TryTake(out var line, 30) && !Run(line)) break;
            EngineHost.Frame();
        }
    }
}
