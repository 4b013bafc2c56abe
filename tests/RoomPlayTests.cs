using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A logged-in player in a room of the stand-in (made by the lobby's create-room panel), and the stand-in's
/// control path to send that player room messages.</summary>
internal static class Room
{
    /// <summary>The servers (with short bot and claim timings) and the game; an account logged in to the lobby.</summary>
    public static GameServer.GameServerHost Lobby(string account) => Game.Lobby(account, server =>
    {
        server.BotJoinMs = 100;
        server.BotActMs = 100;
        server.DealWaitMs = 3000;
        server.ClaimWaitMs = 300;
    });

    /// <summary>A room created with the lobby's panel (its default rules), my seat in it.</summary>
    public static GameServer.GameServerHost Enter(string account)
    {
        var server = Lobby(account);
        Create();
        return server;
    }

    /// <summary>Joins a room by its number on the lobby's keypad.</summary>
    public static void Join(int rid)
    {
        EngineHost.Click("lobbyCanvas/lobby/roomop/join");
        Assert.True(Game.Until(() => Game.Panel("JoinRoomController") != null));
        foreach (char d in rid.ToString()) EngineHost.Click(Game.Panel("JoinRoomController").transform.Find("Button" + d).gameObject);
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "room" && Game.Field("RoomController.mySelf.gameData") != null));
    }

    public static void Create(bool swapThree = true)
    {
        EngineHost.Click("lobbyCanvas/lobby/roomop/create");
        Assert.True(Game.Until(() => Game.Panel("CreateRoomCtrl") != null));
        var swap = Game.Panel("CreateRoomCtrl").transform.Find("mode/huansanzhang").GetComponent<UnityEngine.UI.Toggle>();
        if (swap.isOn != swapThree) EngineHost.Click(swap.gameObject);
        EngineHost.Click(Game.Panel("CreateRoomCtrl").transform.Find("createbtn").gameObject);
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "room" && Game.Field("RoomController.mySelf.gameData") != null));
    }

    /// <summary>The names on the seats' head badges, and the shown ready marks.</summary>
    public static string[] Names() => Heads().Select(h => h.transform.Find("Text_Name").GetComponent<UnityEngine.UI.Text>().text).ToArray();
    public static GameObject[] Heads() => Kids("UI/Canvas/HeadIcon").Where(h => h.activeInHierarchy).ToArray();
    public static GameObject Head(string name) => Heads().First(h => h.transform.Find("Text_Name").GetComponent<UnityEngine.UI.Text>().text == name);
    public static System.Collections.Generic.List<GameObject> Ready() => Kids("UI/Canvas/GangJieSuanText").Where(g => g.name == "Image_ReadyLabel" && g.activeInHierarchy).ToList();
    public static GameObject[] Kids(string path)
    {
        var t = GameObject.Find(path)?.transform;
        return t == null ? new GameObject[0] : Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToArray();
    }

    /// <summary>A wall for the stand-in's next deal: 13 tiles for each seat from server seat 0, then the draws, then
    /// the rest of the 108 tiles.</summary>
    public static System.Collections.Generic.List<int> Wall(int[] seat0, int[] seat1, int[] seat2, int[] seat3, params int[] draws)
    {
        var wall = seat0.Concat(seat1).Concat(seat2).Concat(seat3).Concat(draws).ToList();
        foreach (int t in Enumerable.Range(1, 3).SelectMany(s => Enumerable.Range(1, 9).Select(r => s * 16 + r)))
            for (int k = wall.Count(x => x == t); k < 4; k++) wall.Add(t);
        Assert.Equal(108, wall.Count);
        return wall;
    }

    /// <summary>The tile values shown under an object (tiles are named mj_0xNN).</summary>
    public static int[] Tiles(string path) => Kids(path).Where(g => g.name.StartsWith("mj_0x") && g.activeInHierarchy)
        .Select(g => Convert.ToInt32(g.name.Substring(5, 2), 16)).ToArray();
    public static int[] Hand() => Tiles("Orth/HandCardPosSeat_1").OrderBy(x => x).ToArray();
    public static GameObject Tile(int value) => Kids("Orth/HandCardPosSeat_1").Last(g => g.name.StartsWith(string.Format("mj_0x{0:X2}", value)));

    /// <summary>Taps a tile of my hand twice (lift, then play), as the player does.</summary>
    public static void Play(int value)
    {
        var tile = Tile(value);
        EngineHost.Click(tile);
        EngineHost.Wait(0.5f);
        EngineHost.Click(tile);
        EngineHost.Wait(0.5f);
    }

    /// <summary>The stand-in's state of my room as JSON.</summary>
    public static System.Text.Json.JsonElement Table(GameServer.GameServerHost server) =>
        System.Text.Json.JsonDocument.Parse(Game.State(server)).RootElement.GetProperty("rooms")[0];
    public static int[] ServerHand(GameServer.GameServerHost server, int seat = 0) =>
        Table(server).GetProperty("seats")[seat].GetProperty("hand").EnumerateArray().Select(e => e.GetInt32()).OrderBy(x => x).ToArray();

    /// <summary>POST control/send: the stand-in sends me (the logged-in player) that room message, built from fields.</summary>
    public static string Send(GameServer.GameServerHost server, object msgId, object fields) => Game.Send(server, "room", msgId, fields);
}

public class RoomPlayTests
{
    static GameObject Find(string path) => GameObject.Find(path);
    /// <summary>The turn light of a seat (zhuo_006_N, counted from the east seat).</summary>
    static bool Light(int i) => Find("Zhuo").transform.Find("zhuo_004/zhuo_006_" + i).gameObject.activeSelf;

    [Fact]
    public void EnterTheRoomSeatsPlayersComingReadyOfflineLeavingAndLoginElsewhere()
    {
        using var server = Room.Lobby("enter1");
        server.BotJoinMs = 600000;
        Assert.True(Game.Until(() => Game.Online(server)));
        Room.Create();
        // Room login, the rules from tableOther, my seat with name and coins, my ready mark, the invite button.
        Assert.True(Game.Until(() => Room.Ready().Count == 1));
        Assert.Equal("血流成河", Find("Zhuo/Text_RoomType").GetComponent<TextMesh>().text);
        Assert.Equal("换三张 · 3番封顶", Find("Zhuo/Text_RoomNum").GetComponent<TextMesh>().text);
        Assert.Equal(new[] { "enter1" }, Room.Names());
        Assert.True(Find("UI/Canvas/TopBar/Button_WeChatInvite").activeSelf);
        Assert.Contains("\"ready\":true", Game.State(server));

        // Another player comes (server seat 2 = my Seat_3), gets ready, goes offline and back, leaves.
        Room.Send(server, 71, new { PlayerInfo = new { Uid = 555, SeatId = 2, Coin = 12, Sex = 2, Name = "guest", PicUrl = "2", PlayerState = 1, Extend = "" } });
        Room.Send(server, 75, new { SeatId = 2 });
        Assert.True(Game.Until(() => Room.Ready().Count == 2));
        Assert.Equal(new[] { "enter1", "guest" }, Room.Names());
        var head = Room.Head("guest");
        Assert.Equal("12", head.transform.Find("Text_Coin").GetComponent<UnityEngine.UI.Text>().text);
        Room.Send(server, 104, new { seatId = 2, NetState = 1 });
        Assert.True(Game.Until(() => head.transform.Find("Text_ Offline").gameObject.activeSelf));
        Room.Send(server, 104, new { seatId = 2, NetState = 0 });
        Assert.True(Game.Until(() => !head.transform.Find("Text_ Offline").gameObject.activeSelf));
        Room.Send(server, 72, new { Uid = 555 });
        Assert.True(Game.Until(() => Room.Names().Length == 1));

        // The same account logs in to the room elsewhere: the tip, and this socket is closed.
        Room.Send(server, 67, new { });
        Assert.True(Game.Until(() => Game.Text("UI/Canvas/TipMsgPanel/Text") == "异地登录！"));
        Assert.True(Game.Until(() => !Game.State(server).Contains("\"socket\":\"room\"")));
        EngineHost.Wait(2);
        Assert.Equal("room", SceneManager.GetActiveScene().name);

        // Kicked back to the login screen, the player logs in again: the next room logs in as this login.
        Game.Send(server, "lobby", "SERVER_Kickout", new { reason = "Reason_DupLogin" });
        Assert.True(Game.Until(() => Game.Get("LoginPanel", "LoginController") != null));
        Game.Login("enter1", "pw-enter1");
        Room.Create();
        Assert.True(Game.Until(() => Room.Names().Contains("enter1")));
        Assert.True(Game.Until(() => Game.State(server).Contains("{\"socket\":\"room\",\"userId\":" + Game.Uid + "}")));
    }
    [Fact]
    public void DealDiceWallSwapThreeDingQueDrawDiscardBigTipAndTimer()
    {
        using var server = Room.Lobby("deal1");
        // The lobby's "出牌放大" switch on (its settings panel).
        EngineHost.Click("lobbyCanvas/lobby/bottom/systemset");
        Assert.True(Game.Until(() => Game.Panel("LobbySettingCtrl") != null));
        EngineHost.Click(Game.Panel("LobbySettingCtrl").transform.Find("Image_Bg/ViewGroup_Setting/Toggle").gameObject);
        server.NextWall = Room.Wall(new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x21, 0x22, 0x23, 0x24, 0x31, 0x32 },
            new[] { 0x18, 0x19, 0x19, 0x25, 0x25, 0x26, 0x26, 0x27, 0x33, 0x33, 0x34, 0x34, 0x35 },
            new[] { 0x11, 0x12, 0x13, 0x27, 0x28, 0x28, 0x29, 0x29, 0x35, 0x36, 0x36, 0x37, 0x37 },
            new[] { 0x14, 0x15, 0x16, 0x21, 0x22, 0x23, 0x24, 0x25, 0x31, 0x32, 0x33, 0x34, 0x35 }, 0x17);
        Room.Create();

        // Deal: 13 tiles each, the dice show the server's points, the wall counted down to 56.
        Assert.True(Game.Until(() => Room.Hand().Length == 13 && Room.Tiles("MaJiangPos/HandCardPosSeat_4").Length == 13));
        var dice = Room.Table(server).GetProperty("dice").EnumerateArray().Select(e => "sz_00" + e.GetInt32() + "(Clone)");
        Assert.Equal(dice, Room.Kids("Zhuo/SaiZi").Select(g => g.name));
        Assert.Equal("56", Game.Text("UI/Canvas/TopBar/Image_Remain/Text_Remain"));
        Assert.Equal(56, Enumerable.Range(1, 4).Sum(i => Room.Kids("Zhuo/Dummy00" + i + "/PaiQiangPosSeat_" + i).Length));

        // Swap three: the suggestion (three of the fewest suit that has three), sent with OK; the new tiles come in.
        Assert.True(Game.Until(() => Find("UI/Canvas/Huan3ZhangPanel") != null));
        Assert.True(Game.Until(() => Find("Zhuo/Timer/Sprite1").GetComponent<SpriteRenderer>().sprite?.name == "shumazi01_1"));
        EngineHost.Frame();
        EngineHost.Click("UI/Canvas/Huan3ZhangPanel/Image_BG/Button_OK");
        Assert.True(Game.Until(() => Room.Table(server).GetProperty("phase").GetString() == "que" && Room.Hand().Length == 13));
        var got = Room.Hand().ToList();
        foreach (int t in new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x24, 0x31, 0x32 }) Assert.True(got.Remove(t));
        Assert.Contains(string.Join(",", got.Select(t => t.ToString("X2"))), new[] { "18,19,19", "14,15,16" });
        Assert.Equal(Room.ServerHand(server), Room.Hand());

        // Ding que: tong (one left) is suggested; the choice is sent; every seat's mark; my tong tile moved aside.
        DingQue("Tong");
        Assert.True(Game.Until(() => Room.Table(server).GetProperty("phase").GetString() == "play" && Room.Hand().Length == 14));
        Assert.Equal(2, Room.Table(server).GetProperty("seats")[0].GetProperty("que").GetInt32());
        var ques = Room.Table(server).GetProperty("seats").EnumerateArray().Select(x => "tips_" + x.GetProperty("que").GetInt32());
        Assert.Equal(ques, Enumerable.Range(0, 4).Select(i => Room.Heads()[i].transform.Find("Image_XuanQue").GetComponent<UnityEngine.UI.Image>().sprite.name));
        var hand = Room.Kids("Orth/HandCardPosSeat_1");
        Assert.True(Room.Tile(0x24).transform.localPosition.x < hand.Take(13).Where(g => g != Room.Tile(0x24)).Min(g => g.transform.localPosition.x));

        // My turn: the drawn tile, the wall one less, my seat's light; the timer counts from 15 and calls its half (7 left):
        // the "let me think" voice.
        Assert.Equal("55", Game.Text("UI/Canvas/TopBar/Image_Remain/Text_Remain"));
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(0, 4).Select(Light));
        Assert.True(Game.Until(() => Room.Kids("Main Camera").Any(g => g.name == "Audio:1letmethink"), 40));
        Assert.Equal("shumazi01_7", Find("Zhuo/Timer/Sprite2").GetComponent<SpriteRenderer>().sprite.name);

        // A tile of another suit may not go first while a void-suit tile is held.
        Room.Play(0x17);
        Assert.Equal("请优先出缺牌哦", Game.Text("UI/Canvas/TipMsgPanel/Text"));
        Assert.Equal(14, Room.ServerHand(server).Length);
        // The void tile is dragged out: the server's echo removes it from my hand, it lies on the table with its voice,
        // shown large; the light moves on.
        EngineHost.Drag(Room.Tile(0x24), 0, 150);
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_1").Contains(0x24) && Room.Hand().Length == 13));
        Assert.Contains(Room.Kids("Main Camera"), g => g.name == "Audio:mantong_4");
        Assert.True(Game.Until(() => Light(1) && !Light(0)));
        Assert.Equal(Room.ServerHand(server), Room.Hand());
        Assert.Equal(new[] { 0x24 }, Room.Tiles("Orth/OutCardTipPos/OutCardTipPosSeat_1"));
        // The next seat's discard is shown large instead.
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_2").Length == 1));
        Assert.Equal(Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_2"), Room.Tiles("Orth/OutCardTipPos/OutCardTipPosSeat_2"));
        // Keys pressed on the PC player leave the game as it is.
        EngineHost.Key(KeyCode.C);
        EngineHost.Frame(2);
        Assert.Contains(0x24, Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_1"));
    }
    static object Offer(params int[] typeCard) =>
        new { ActionList = Enumerable.Range(0, typeCard.Length / 2).Select(i => new { WaitActionType = typeCard[2 * i], WaitActionCard = typeCard[2 * i + 1], ActionSubType = 0 }).ToArray() };
    /// <summary>The offer panel shows exactly these claim buttons (of Hu, Gang, Peng).</summary>
    static bool Offered(params string[] shown) => new[] { "Hu", "Gang", "Peng" }.All(b =>
        (Find("UI/Canvas/OperatePanel/Btns/Btn_" + b)?.activeInHierarchy ?? false) == shown.Contains(b));
    /// <summary>Waits for the void-suit suggestion (only that suit's light on), then takes it.</summary>
    static void DingQue(string suit)
    {
        Assert.True(Game.Until(() => new[] { "Wan", "Tong", "Tiao" }.All(b =>
            (Find("UI/Canvas/DingQuePanel/Btns/Button_" + b + "/Light")?.activeInHierarchy ?? false) == (b == suit))));
        EngineHost.Click("UI/Canvas/DingQuePanel/Btns/Button_" + suit);
    }
    static GameObject[] MeldTiles(int i)
    {
        var melds = Room.Kids("MaJiangPos/ExtraCardPos/ExtraCardPosSeat_1");
        if (melds.Length <= i) return new GameObject[0];
        var t = melds[i].transform;
        return Enumerable.Range(0, t.childCount).Select(k => t.GetChild(k).gameObject).ToArray();
    }
    static int[] Meld(int i) => MeldTiles(i).Select(g => Convert.ToInt32(g.name.Substring(5, 2), 16)).ToArray();
    static bool Rotated(GameObject tile) => (bool)Game.Get(tile, "Card").GetType().GetField("isRotateExtraCard").GetValue(Game.Get(tile, "Card"));

    [Fact]
    public void ClaimsConcealedGangOfSeveralGangMoneyPengAddedGangRobbedPassAndHu()
    {
        using var server = Room.Lobby("claim1");
        server.ClaimWaitMs = 2000;
        // Me (banker): 0x21 x3 + 0x22 x4 (two concealed kongs once 0x21 is drawn), 0x15 x3; seat 1 discards 0x15 first
        // (its void suit), seat 2 0x27, seat 3 0x39.
        server.NextWall = Room.Wall(new[] { 0x21, 0x21, 0x21, 0x22, 0x22, 0x22, 0x22, 0x15, 0x15, 0x15, 0x18, 0x19, 0x19 },
            new[] { 0x15, 0x23, 0x23, 0x25, 0x25, 0x26, 0x31, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36 },
            new[] { 0x27, 0x11, 0x11, 0x12, 0x12, 0x13, 0x13, 0x14, 0x31, 0x32, 0x37, 0x37, 0x38 },
            new[] { 0x39, 0x11, 0x12, 0x13, 0x14, 0x16, 0x16, 0x24, 0x24, 0x26, 0x27, 0x28, 0x29 },
            0x21, 0x17, 0x35, 0x16, 0x36, 0x38, 0x28);
        Room.Create(swapThree: false);
        DingQue("Tiao");
        Assert.True(Game.Until(() => Room.Hand().Length == 14));

        // Two concealed kongs offered with my draw: the chooser, one picked; four tiles laid, three face down.
        Room.Send(server, 86, Offer(12, 0x21, 12, 0x22));
        Assert.True(Game.Until(() => Offered("Gang")));
        EngineHost.Click("UI/Canvas/OperatePanel/Btns/Btn_Gang");
        Assert.Equal(2, Room.Kids("UI/Canvas/OperatePanel/Image_GangView").Length);
        EngineHost.Click(Room.Kids("UI/Canvas/OperatePanel/Image_GangView")[0]);
        Assert.True(Game.Until(() => Meld(0).Length == 4 && Room.Hand().Length == 11));
        Assert.Equal(new[] { 0x21, 0x21, 0x21, 0x21 }, Meld(0));
        Assert.Equal(3, MeldTiles(0).Count(t => (bool)Game.Get(t, "Card").GetType().GetField("isCoverExtraCard").GetValue(Game.Get(t, "Card"))));
        Assert.Equal(Room.ServerHand(server), Room.Hand());
        // The kong's money.
        Room.Send(server, 90, new { WinLossList = new object[] { new { SeatId = 0, WinLoss = 6 }, new { SeatId = 1, WinLoss = -2 }, new { SeatId = 2, WinLoss = -2 }, new { SeatId = 3, WinLoss = -2 } } });
        Assert.True(Game.Until(() => Room.Kids("UI/Canvas/GangJieSuanText").Count(g => g.name == "GangText") == 4));
        Assert.Equal(new[] { "+6", "-2", "-2", "-2" }, Room.Kids("UI/Canvas/GangJieSuanText").Where(g => g.name == "GangText").Select(g => g.GetComponent<UnityEngine.UI.Text>().text));
        Assert.Equal("6", Room.Heads()[0].transform.Find("Text_Coin").GetComponent<UnityEngine.UI.Text>().text);

        // Peng on seat 1's 0x15: three tiles, the one taken turned toward the giver (Seat_2), the discard gone.
        Room.Play(0x18);
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_2").Contains(0x15)));
        Room.Send(server, 86, Offer(11, 0x15));
        Assert.True(Game.Until(() => Offered("Peng")));
        EngineHost.Click("UI/Canvas/OperatePanel/Btns/Btn_Peng");
        Assert.True(Game.Until(() => Meld(1).Length == 3));
        Assert.True(Rotated(MeldTiles(1)[0]));
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_2").Length == 0));
        Assert.Equal(Room.ServerHand(server), Room.Hand());
        // Kong added to the peng with the fourth 0x15 (robbed at the end).
        Room.Send(server, 86, Offer(12, 0x15));
        Assert.True(Game.Until(() => Offered("Gang")));
        EngineHost.Click("UI/Canvas/OperatePanel/Btns/Btn_Gang");
        Assert.True(Game.Until(() => Meld(1).Length == 4 && Room.Hand().Length == 8));
        Assert.Contains("\"gangs\":[33,21]", Game.State(server));

        // Pass on seat 2's discard; the table goes on.
        Room.Play(0x16);
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_3").Contains(0x27)));
        Room.Send(server, 86, Offer(11, 0x27));
        Assert.True(Game.Until(() => Offered("Peng")));
        EngineHost.Click("UI/Canvas/OperatePanel/Btns/Btn_Pass");
        // Hu on seat 3's 0x39: the tile laid down by my hand, the coins moved.
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_4").Contains(0x39)));
        Assert.True(Offered());
        Room.Send(server, 86, Offer(13, 0x39));
        Assert.True(Game.Until(() => Offered("Hu")));
        EngineHost.Click("UI/Canvas/OperatePanel/Btns/Btn_Hu");
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/HuCardPos/HuCardPosSeat_1").Contains(0x39)));
        Assert.True(Game.Until(() => !Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_4").Contains(0x39)));
        Assert.Equal("7", Room.Heads()[0].transform.Find("Text_Coin").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("\"won\":true", Game.State(server));

        // The network drops; back in the lobby, joining the room by its number again restores the table from the
        // snapshot: the added kong rebuilt, and robbed: its sideways tile goes, a peng stays.
        int rid = Room.Table(server).GetProperty("rid").GetInt32();
        SocketMgr.room.CloseConnect();
        Assert.True(Game.Until(() => Game.Get("lobbyCanvas/lobby", "LobbyController") != null));
        EngineHost.Frame(2);
        Room.Join(rid);
        Assert.True(Game.Until(() => Meld(1).Length == 4 && Room.Tiles("MaJiangPos/HuCardPos/HuCardPosSeat_1").Contains(0x39)));
        Room.Send(server, 89, new { SeatId = 0, Card = 0x15 });
        Assert.True(Game.Until(() => Meld(1).Length == 3));
    }
    static bool Marked(int tile)
    {
        var t = Room.Tile(tile).transform;
        return Enumerable.Range(0, t.childCount).Any(i => t.GetChild(i).name == "diamond" && t.GetChild(i).gameObject.activeSelf);
    }
    static GameObject HuTip() => Room.Kids("UI/Canvas").FirstOrDefault(g => g.name == "hupaitip(Clone)");
    static string[] HuTipItems() => Room.Kids("UI/Canvas/hupaitip(Clone)/bg").Where(g => g.activeInHierarchy).Select(g =>
        g.transform.Find("majiangdi/majiang").GetComponent<UnityEngine.UI.Image>().sprite?.name + " " +
        g.transform.Find("bei").GetComponent<UnityEngine.UI.Text>().text + " " + g.transform.Find("zhang").GetComponent<UnityEngine.UI.Text>().text).ToArray();

    [Fact]
    public void HuTipsMarkTheDiscardsThatKeepTheHandReadyAndShowTheWinningTilesWithFanAndCount()
    {
        using var server = Room.Lobby("tips1");
        // Me: 123 456 wan, 123 tong, 45 tong, 77 tong; drawing 9-wan: dropping it waits on 3- and 6-tong.
        server.NextWall = Room.Wall(new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x21, 0x22, 0x23, 0x24, 0x25, 0x27, 0x27 },
            new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x28, 0x29, 0x35, 0x36, 0x37 },
            new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x21, 0x22, 0x38, 0x39, 0x39 },
            new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x24, 0x25, 0x31, 0x31, 0x38 },
            0x19, 0x31, 0x32, 0x33, 0x34);
        Room.Create(swapThree: false);
        DingQue("Tiao");
        Assert.True(Game.Until(() => Room.Hand().Length == 14));
        Assert.True(Game.Until(() => Marked(0x19)));
        Assert.False(Marked(0x27));

        // Lifting the marked tile shows what then wins: 3-tong (one in my hand: 3 left) and 6-tong (4 left), 1 fan each.
        EngineHost.Click(Room.Tile(0x19));
        Assert.True(Game.Until(() => HuTip()?.activeSelf == true));
        Assert.Equal(new[] { "ui_mjs_0x23 1 3", "ui_mjs_0x26 1 4" }, HuTipItems());
        EngineHost.Click(Room.Tile(0x27));
        Assert.False(HuTip().activeSelf);

        // After the discard the hold button shows the same; released, it hides.
        Room.Play(0x19);
        Assert.True(Game.Until(() => Room.Hand().Length == 13 && Find("UI/Canvas/uiLayer/roommenu/hupai")?.activeInHierarchy == true));
        EngineHost.PointerDown(Find("UI/Canvas/uiLayer/roommenu/hupai"));
        EngineHost.Frame();
        Assert.True(HuTip().activeSelf);
        Assert.Equal(new[] { "ui_mjs_0x23 1 3", "ui_mjs_0x26 1 4" }, HuTipItems());
        EngineHost.PointerUp(Find("UI/Canvas/uiLayer/roommenu/hupai"));
        EngineHost.Frame();
        Assert.False(HuTip().activeSelf);
        // My next draw: the held button no longer shows the list of the hand before it.
        Assert.True(Game.Until(() => Room.Hand().Length == 14));
        EngineHost.PointerDown(Find("UI/Canvas/uiLayer/roommenu/hupai"));
        EngineHost.Frame();
        Assert.False(HuTip().activeSelf);
    }

    static bool Rule(string name, params int[] tiles) =>
        (bool)Player.Logic("CheckHu").GetMethod(name).Invoke(null, new object[] { tiles.OrderBy(x => x).ToList() });

    [Fact]
    public void CheckHuOneSuitIsTheSameSuitAndJiangDuiIsAllTwoFiveEight()
    {
        Assert.True(Rule("IsQingYiSe", 0x11, 0x11, 0x12, 0x13, 0x14, 0x19));
        Assert.False(Rule("IsQingYiSe", 0x18, 0x19, 0x19, 0x21, 0x21, 0x21));
        Assert.True(Rule("IsJiangDui", 0x12, 0x12, 0x12, 0x15, 0x15, 0x15, 0x18, 0x18, 0x18, 0x22, 0x22, 0x22, 0x35, 0x35));
        Assert.False(Rule("IsJiangDui", 0x12, 0x12, 0x12, 0x15, 0x15, 0x15, 0x18, 0x18, 0x18, 0x23, 0x23, 0x23, 0x35, 0x35));
    }
    static GameObject Kid(string path, string name) => Room.Kids(path).FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    [Fact]
    public void SettlementPanelTagsHistoryContinueAndTheLastRoundsTotalWithItsShare()
    {
        using var server = Room.Enter("end1");
        Assert.True(Game.Until(() => Room.Hand().Length == 13));
        object End()
        {
            var seats = Room.Table(server).GetProperty("seats");
            object Info(int seat, int chip) => new { SeatId = seat, WinLossChip = chip, TotalChip = chip, Extend = "", BuyHorseCard = seat == 0 ? 0x15 : 0,
                BuyHorseIndex = 4, Card = seats[seat].GetProperty("hand").EnumerateArray().Select(e => e.GetInt32()).ToArray() };
            return new
            {
                PlayerInfoList = new[] { Info(0, 6), Info(1, -2), Info(2, -2), Info(3, -2) },
                Records = new[] { new { WinLossCard = 0x15, WinLossChip = 6, WinType = 2, CardType = 3, WinLossMulti = 2, IsAfterThree = true,
                    IsGrabThree = false, IsSkyWin = false, IsEarthWin = false, OtherSeatId = new[] { -1 }, Extend = "", GangCount = 1 } },
            };
        }
        // The extra tags (seat 1 found "花猪": glyph "b").
        Room.Send(server, 109, new { WinLossList = new[] { new { SeatId = 1, WinLossTypeList = new[] { 7 }, WinLossChipList = new[] { -4 } } } });
        Assert.True(Game.Until(() => Kid("UI/Canvas/GangJieSuanText", "EndInfo") != null));
        Assert.Equal("b", Game.TextOf(Kid("UI/Canvas/GangJieSuanText", "EndInfo"), "GangText"));

        // The round's settlement: other seats' hands laid open, then the panel with each seat's result and my record row.
        var seat1Hand = Room.ServerHand(server, 1);
        Room.Send(server, 97, End());
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/HandCardPosSeat_2").OrderBy(x => x).SequenceEqual(seat1Hand)));
        Assert.True(Game.Until(() => Kid("UI/Canvas", "JieSuanPanel") != null));
        EngineHost.Frame();
        var panel = Kid("UI/Canvas", "JieSuanPanel");
        Assert.Equal(new[] { "end1 +6", "机器人2 -2", "机器人3 -2", "机器人4 -2" },
            Enumerable.Range(0, 4).Select(i => Game.TextOf(panel, "InfoNode/Image_Seat_" + i + "/Text_Name") + " " + Game.TextOf(panel, "InfoNode/Image_Seat_" + i + "/Text_Total_Num")));
        Assert.Equal("第5张", Game.TextOf(panel, "InfoNode/Image_Seat_0/Image_Pai_BG/Text"));
        Assert.Equal("ui_mjs_0x15", panel.transform.Find("InfoNode/Image_Seat_0/Image_Pai_BG/Image_MJ").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(panel.transform.Find("InfoNode/Image_Seat_1/Image_Pai_BG").gameObject.activeSelf);
        var row = Room.Kids("UI/Canvas/JieSuanPanel/InfoNode/Image_Seat_0/Scroll View/Viewport/Content").Single();
        Assert.Equal("自摸(清一色 杠上开花 1根) 2番 6分 三家", string.Join(" ", Enumerable.Range(1, 4).Select(i => Game.TextOf(row, "Text_" + i))));
        Assert.False(panel.transform.Find("InfoNode/Button_TotalJieSuan").gameObject.activeSelf);

        // The history panel (C2S 31 ui=1, the server's rounds).
        EngineHost.Click(panel.transform.Find("InfoNode/Button_LiShiJieSuan").gameObject);
        Assert.True(Game.Until(() => Kid("UI/Canvas", "LiShiJieSuanPanel") != null));
        Assert.Contains("6分", Room.Kids("UI/Canvas/LiShiJieSuanPanel/Image_BG/Scroll View/Viewport/Content").Where(g => g.name.StartsWith("Image_Item")).Select(g => Game.TextOf(g, "Text_Fen")));

        // Continue: ready again; the next (last) round is dealt.
        EngineHost.Click(panel.transform.Find("InfoNode/Button_Continue").gameObject);
        Assert.True(Game.Until(() => Kid("UI/Canvas", "JieSuanPanel") == null && Room.Table(server).GetProperty("round").GetInt32() == 2 && Room.Hand().Length == 13));
        Assert.Equal("2/2 局", Game.Text("UI/Canvas/TopBar/Image_Round/Text"));
        Room.Send(server, 97, End());
        Assert.True(Game.Until(() => Kid("UI/Canvas", "JieSuanPanel") != null));
        EngineHost.Frame();
        // The last round: the total settlement (C2S 31 ui=2) with each player's sum, and its share picture.
        EngineHost.Click("UI/Canvas/JieSuanPanel/InfoNode/Button_TotalJieSuan");
        Assert.True(Game.Until(() => Kid("UI/Canvas", "totaljisuanpanel") != null));
        EngineHost.Frame();
        Assert.Equal(new[] { "end1 12", "机器人2 -4", "机器人3 -4", "机器人4 -4" }, Room.Kids("UI/Canvas/totaljisuanpanel/Image_BG/Scroll View/Viewport/Content")
            .Select(g => Game.TextOf(g, "Text_Name") + " " + Game.TextOf(g, "Text_Num")));
        string shot = System.IO.Path.Combine(AppContext.BaseDirectory, "screenShotPng.png");
        System.IO.File.Delete(shot);
        EngineHost.Click("UI/Canvas/totaljisuanpanel/Image_BG/Button_Share");
        Assert.True(System.IO.File.Exists(shot));
    }
}
