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
    /// <summary>A type of the game's logic, from the GameLogic.dll that the player loads (Assembly.LoadFile gives one copy for
    /// each path, the one PCGameMain runs).</summary>
    public static Type Logic(string name) => Assembly.LoadFile(Application.dataPath + "/Dlls/GameLogic.dll").GetType(name);

    /// <summary>The scenes as the player holds them: each scene's named roots (blank placeholders).</summary>
    public static void DefineScenes()
    {
        EngineHost.DefineScene("login", () =>
        {
            // The register form's fields, read when it is sent.
            foreach (string field in new[] { "usernameInputField", "pwdinputfield" }) EngineHost.Placeholder("LoginPanel/registerui/" + field);
            new GameObject("Main").AddComponent(Logic("PCGameMain"));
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
        EngineHost.DefineAsset("shoppanel", "shopitem", "img_tip_youhui");
        EngineHost.DefineType(typeof(Texture2D), "img_tip_youhui");
        EngineHost.DefineOn("createroom", "typeGroup/bleed", "mode/huansanzhang", "mode/hujiaozhuanyi", "mode/jiabei");
        // Tabs in their groups, each panel's default tab on and the other tabs' views hidden; sound on, music track 1.
        EngineHost.DefineGroups("lobbysetting", "Image_Bg/ToggleGroup", "Image_Bg/ViewGroup_Setting/ToggleGroup", "Image_Bg/ViewGroup_WanFa/toggroup");
        EngineHost.DefineOn("lobbysetting", "Image_Bg/ToggleGroup/Toggle_Setting", "Image_Bg/ViewGroup_WanFa/toggroup/rule",
            "Image_Bg/ViewGroup_Setting/ToggleGroup/Toggle1", "Image_Bg/ViewGroup_Setting/Text_YinXiao/Toggle_Effect", "Image_Bg/ViewGroup_Setting/Text_YinYue/Toggle_BG");
        EngineHost.DefineOn("setting", "Toggle_Effect", "Toggle_BG");
        EngineHost.DefineHidden("lobbysetting", "Image_Bg/ViewGroup_WanFa", "Image_Bg/ViewGroup_FanKui",
            "Image_Bg/ViewGroup_WanFa/view/fanview", "Image_Bg/ViewGroup_WanFa/view/jiesuanview", "Image_Bg/ViewGroup_WanFa/view/maimaview");
        EngineHost.DefineGroups("shoppanel", "Image_Bg/Image_ShopWindow/ToggleGroup");
        EngineHost.DefineOn("shoppanel", "Image_Bg/Image_ShopWindow/ToggleGroup/Toggle_YuanBao");
        EngineHost.DefineGroups("huafeisaipanel", "Image_BG/ToggleGroup");
        EngineHost.DefineOn("huafeisaipanel", "Image_BG/ToggleGroup/Toggle_Today");
        EngineHost.DefineHidden("huafeisaipanel", "Image_BG/Scroll/Scroll_Tomorrow", "Image_BG/Scroll/Scroll_Rule");
        EngineHost.DefineGroups("messagebox", "Image_Bg/ToggleGroup");
        EngineHost.DefineOn("messagebox", "Image_Bg/ToggleGroup/Toggle_All");
        // Shown only at their phase, on their message or by their button (the settlement panel is the one the placeholder canvas holds).
        EngineHost.DefineHidden("room", "UI/Canvas/OperatePanel", "UI/Canvas/DingQuePanel", "UI/Canvas/Huan3ZhangPanel", "UI/Canvas/ReadyPanel",
            "UI/Canvas/JieSuanPanel/InfoNode/WoDeMaiMaPanel", "UI/Canvas/TopBar/Button_MaiMa", "UI/Canvas/broadcastbg/Image_Bg",
            "Zhuo/zhuo_004/zhuo_006_0", "Zhuo/zhuo_004/zhuo_006_1", "Zhuo/zhuo_004/zhuo_006_2", "Zhuo/zhuo_004/zhuo_006_3");
        EngineHost.DefineHidden("Prefabs/Room/HeadIcon", "Image_YuYing", "Eff_HeadIcon", "Text_ Offline", "Image_MaiMa");
        EngineHost.DefineHidden("roommenu", "RecordVoicePanel");
        EngineHost.DefineHidden("shoppanel", "BuyPropPopWindow", "BuyYuanBaoPopWindow");
        EngineHost.DefineHidden("sharepoppanel", "SecendPanel");
        EngineHost.DefineHidden("tuijianmapanel", "Image_Help", "Image_bg/Image_TuiJianMa");
        EngineHost.DefineAsset("myroom", "myroomitem");
        EngineHost.DefineAsset("huafeisaipanel", "huafeisaiitem", "TextGroup", "Image_BG_Rule_Text", "Image_BG_Rule_Phone");
        EngineHost.DefineChildren("Image_BG_Rule_Phone", "InputField_Phone1", "InputField_Phone2");
        EngineHost.DefineAsset("roommenu", "headchatitem", "faceicon", "worditem");
        EngineHost.DefineAsset("hupaitip", "mjtipitem");
        foreach (var model in new[] { "Model/shou/nanshou01", "Model/shou/nvshou01" })
            EngineHost.DefineAsset(model, "chupai", "chupai2", "hu", "fanpai", "lipai", "huansanzhang", "chui");
        // The voice bundle: "<sex>_peng" ..., and "<sex><suit>_<rank>" for each tile.
        EngineHost.DefineAsset("sc", new[] { "man", "woman" }.SelectMany(sex => new[] { "_peng", "_gang", "_hu", "_zimo" }
            .Concat(new[] { "wan", "tong", "tiao" }.SelectMany(suit => Enumerable.Range(1, 9).Select(r => suit + "_" + r)))
            .Select(n => sex + n)).ToArray());
        EngineHost.DefineAsset("Textures/Room/Timer/shumazi01", Enumerable.Range(0, 10).Select(i => "shumazi01_" + i).ToArray());
        EngineHost.DefineAsset("Textures/Room/ui_mjs", Enumerable.Range(1, 3)
            .SelectMany(s => Enumerable.Range(1, 9).Select(r => string.Format("ui_mjs_0x{0:X2}", s * 16 + r))).ToArray());
    }

    /// <summary>Starts the first scene against the server at serverUrl.</summary>
    public static void Start(string serverUrl)
    {
        Common.server_ip = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
        // The login screen's server choices (GAME_SERVERS: entry 0 and entry 1, comma-separated): this server by default.
        string servers = Environment.GetEnvironmentVariable("GAME_SERVERS") ?? Common.server_ip + "," + Common.server_ip;
        Logic("LoginController").GetField("sers_array").SetValue(null, servers.Split(',', StringSplitOptions.TrimEntries));
        DefineScenes();
        EngineHost.LoadFirstScene("login");
        EngineHost.Frame();
    }

    /// <summary>Runs one command line (as typed: a name may end in a space); returns false on quit.</summary>
    public static bool Run(string line)
    {
        var parts = line.TrimEnd('\r', '\n').Split(' ', 2);
        // A path may hold spaces ("Scroll View"): click takes the rest of the line, drag all but its last two words.
        string path = parts.Length > 1 ? parts[1] : "";
        var words = path.Split(' ', 2);
        string arg = words[0], rest = words.Length > 1 ? words[1] : "";
        try
        {
            switch (parts[0])
            {
                case "": break;
                case "click": EngineHost.Click(path); break;
                case "drag":
                    words = path.Split(' ');
                    EngineHost.Drag(EngineHost.FindForInput(string.Join(" ", words[..^2])), Num(words[^2]), Num(words[^1]));
                    break;
                case "key": EngineHost.Key(Enum.Parse<KeyCode>(arg, true)); break;
                case "type": EngineHost.Type(arg, rest); break;
                case "native": GameObject.Find("GameCenter").SendMessage(arg, rest); break;
                case "wait":
                    // Frames at the frame time in real time, as the screen runs them.
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    int frames = (int)Math.Round(Num(arg) / EngineHost.FrameTime);
                    for (int frame = 1; frame <= frames && !EngineHost.QuitRequested; frame++)
                    {
                        EngineHost.Frame();
                        Thread.Sleep(Math.Max(0, (int)(frame * EngineHost.FrameTime * 1000 - clock.ElapsedMilliseconds)));
                    }
                    break;
                case "dump": Console.WriteLine(EngineHost.Dump()); break;
                case "quit": EngineHost.Quit(); break; // as closing the window: OnApplicationQuit, PlayerPrefs saved
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
        catch (Exception e)
        {
            // As in the player, a failing touch or handler is logged and the game goes on.
            Console.WriteLine("error: " + e.Message);
        }
        return !EngineHost.QuitRequested;
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Main(string[] args)
    {
        string server = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:17179/";
        // The phone the player is (Android, IPhonePlayer); the PC player by default.
        if (Environment.GetEnvironmentVariable("GAME_PLATFORM") is string platform)
            EngineHost.Platform = Enum.Parse<RuntimePlatform>(platform, true);
        Start(server);
        // Frames go on while the player waits for input, as the screen keeps running.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string read;
            while ((read = Console.ReadLine()) != null) lines.Add(read);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted && !EngineHost.QuitRequested)
        {
            if (lines.TryTake(out var line, 30) && !Run(line)) break;
            EngineHost.Frame();
        }
    }
}
