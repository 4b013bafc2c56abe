using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A logged-in player in a freshly created room, the stand-in's control path, and the client's own log of what it sent.</summary>
static class RoomMore
{
    public const string Menu = "UI/Canvas/uiLayer/roommenu/";
    static readonly StringBuilder log = new StringBuilder();

    /// <summary>A room created from the lobby (Room, tests/RoomPlayTests.cs), my seat in it; bots join botJoinMs after I am ready.</summary>
    public static GameServer.GameServerHost Enter(string account, int botJoinMs = 100, bool swapThree = true)
    {
        if (!(Console.Out is Tee)) Console.SetOut(new Tee(Console.Out));
        var server = Room.Lobby(account);
        server.BotJoinMs = botJoinMs;
        Assert.True(Game.Until(() => Game.Online(server)));
        Room.Create(swapThree);
        Assert.True(Game.Until(() => Room.Heads().Any() && Room.Names().Contains(account) && Game.Text(Menu + "wifibg/roomnum") != "房号 : "));
        return server;
    }

    /// <summary>The phone's native side is there (as on Android): App2UnityController takes the activity, calls are recorded in NativeCalls.</summary>
    public static void Phone()
    {
        EngineHost.Platform = RuntimePlatform.Android;
        typeof(App2UnityController).GetMethod("Start", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(App2UnityController.instance, null);
    }

    public static int Rid(GameServer.GameServerHost server) => Room.Table(server).GetProperty("rid").GetInt32();

    /// <summary>How many times the client has logged sending that room message id since the log was cleared.</summary>
    public static int Sent(int id) { lock (log) return log.ToString().Split("SEND SOCKET:_").Skip(1).Count(x => x.StartsWith(id + "_")); }

    public static void ClearLog() { lock (log) log.Clear(); }
    public static string Log() { lock (log) return log.ToString(); }

    sealed class Tee : TextWriter
    {
        readonly TextWriter inner;
        public Tee(TextWriter inner) { this.inner = inner; }
        public override Encoding Encoding => inner.Encoding;
        public override void Write(char value) { lock (log) log.Append(value); }
        public override void Write(string value) { lock (log) log.Append(value); }
        public override void WriteLine(string value) { lock (log) log.Append(value).Append('\n'); }
    }
}

public class RoomMoreTests
{
    [Fact]
    public void MenuTopBarClockBatteryWifiRulesHelpAndSettings()
    {
        using var server = RoomMore.Enter("rm-menu", 60000);
        string menu = RoomMore.Menu;
        Assert.True(Game.Until(() => System.Text.RegularExpressions.Regex.IsMatch(Game.Text(menu + "wifibg/gametime") ?? "", @"^\d\d:\d\d$")));
        Assert.Equal("房号 : " + RoomMore.Rid(server), Game.Text(menu + "wifibg/roomnum"));
        Assert.Equal("0/2 局", Game.Text("UI/Canvas/TopBar/Image_Round/Text"));
        Assert.Equal("108", Game.Text("UI/Canvas/TopBar/Image_Remain/Text_Remain"));
        // The phone's battery callback sets the battery bar; the heartbeat's round trip the wifi bars.
        GameObject.Find("GameCenter").SendMessage("OnNative2UnityGetBatteryLevel", "50");
        Assert.Equal(24.5f, GameObject.Find(menu + "wifibg/battery/batteryleft").GetComponent<Image>().rectTransform.sizeDelta.x, 3);
        Room.Send(server, 69, new { TimeStamp = DateTime.Now.Ticks - 5000000 });
        Assert.True(Game.Until(() => Bar(0).Equals(Color.red) && Bar(1).a < 0.1f && Bar(2).a < 0.1f && Bar(3).a < 0.1f));
        // The rules panel, the invite through the phone, help and settings.
        EngineHost.Click("UI/Canvas/TopBar/Image_Round");
        Assert.True(Game.Until(() => GameObject.Find("wanfapanel")?.transform.Find("Image_BG/Image_1/Text_Content").GetComponent<Text>().text == "血流成河 换三张 呼叫转移 "));
        RoomMore.Phone();
        EngineHost.Click("UI/Canvas/TopBar/Button_WeChatInvite");
        Assert.Contains(EngineHost.NativeCalls, c => c.Contains("sendWechatInvitation") && c.Contains("房间号:" + RoomMore.Rid(server)) && c.Contains("share/invitation.php?rid="));
        EngineHost.Click(menu + "menutog");
        Assert.Null(GameObject.Find(menu + "wifibg"));
        EngineHost.Click(menu + "menuopen/menubg/roomhelp");
        Assert.True(Game.Until(() => Game.Get(GameObject.Find("help"), "HelpCtrl") != null));
        EngineHost.Click(menu + "menuopen/menubg/roomset");
        Assert.True(Game.Until(() => Game.Get(GameObject.Find("setting"), "SettingCtrl") != null));
        EngineHost.Frame();
        GameObject.Find("setting").transform.Find("mSlider").GetComponent<Slider>().value = 0.3f;
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Setting_Volume_Value"), 3);
        // With no heartbeat replies for more than five beats the room socket closes and the game goes back to the lobby.
        server.AnswerHeart = false;
        EngineHost.Wait(70);
        Assert.True(Game.Until(() => Game.Text("lobbyCanvas/lobby/namebg/nametxt") == "rm-menu"));
    }

    /// <summary>A snapshot of a round in progress (as after a reconnect), sent twice: one hand model a seat, my peng turned
    /// toward the seat that gave it, discards, void suits, the open offer, and the vote with its countdown agreeing once.</summary>
    [Fact]
    public void ResumeSnapshotRebuildsTheTableTheOfferAndTheVote()
    {
        using var server = RoomMore.Enter("rm-resume", 60000);
        int rid = RoomMore.Rid(server);
        string other = JsonSerializer.Serialize(new { GameType = 4, IsChangeCard = true, IsForwardCall = true, IsOneNine = false, IsSkyEarth = false,
            IsMenQing = false, IsJiangDui = false, IsZhongZhang = false, MaxMulti = 3, Rid = rid, WheelMax = 2, Uid = Game.Uid, LeftTime = 3600, BuyHorseTime = 0, TouchCardType = 0 });
        object Bot(int seat) => new { Uid = 90001 + seat, SeatId = seat, Name = "b" + seat, Sex = 2, PicUrl = "2", PlayerState = 6, CheckType = seat, CardsCount = 13, Extend = "", CardOut = new[] { 0x20 + seat } };
        var snapshot = new
        {
            SeatId = 0, TableId = rid, TableOther = other, TableState = 1, CardCount = 60, DealSeatId = 0, CurrentGameCount = 1, CurrentBetSeatId = 1, PreBetSeatId = 1, PreCard = 0x21,
            Users = new object[] { new { Uid = Game.Uid, SeatId = 0, Name = "rm-resume", Sex = 1, PicUrl = "1", PlayerState = 6, CheckType = 3, CardsCount = 10, Extend = "",
                CardHands = new[] { 0x11, 0x12, 0x13, 0x16, 0x17, 0x18, 0x21, 0x21, 0x26, 0x27 }, CardOut = new[] { 0x39 },
                SelfDuiInfoList = new[] { new { Card = 0x15 } }, PengInfoList = new[] { new { Card = 0x15, Uid = 90003 } },
                WaitActionList = new[] { new { WaitActionType = 11, WaitActionCard = 0x21 } } }, Bot(1), Bot(2), Bot(3) },
            VoteInfo = new { FireUid = 90002, CountDown = 2, voteList = new[] { new { SeatId = 1, Agree = 1 } } },
        };
        Room.Send(server, 70, snapshot);
        Room.Send(server, 70, snapshot);
        Assert.True(Game.Until(() => Room.Hand().Length == 10 && Room.Heads().Length == 4 && Game.Panel("JieSanPanel") != null));
        EngineHost.Frame();
        Assert.Equal(4, Room.Kids("Shou").Length);
        Assert.Equal(new[] { 0x11, 0x12, 0x13, 0x16, 0x17, 0x18, 0x21, 0x21, 0x26, 0x27 }, Room.Hand());
        Assert.Equal(new[] { 0x39 }, Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_1"));
        Assert.Equal(new[] { 0x22 }, Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_3"));
        // The peng given by server seat 2 (client Seat_3, two seats on) has its middle tile turned.
        var meld = Room.Kids("MaJiangPos/ExtraCardPos/ExtraCardPosSeat_1/ExtraCardPos");
        Assert.Equal(new[] { false, true, false }, meld.Select(t => (bool)Game.Get(t, "Card").GetType().GetField("isRotateExtraCard").GetValue(Game.Get(t, "Card"))).ToArray());
        Assert.True(GameObject.Find("UI/Canvas/OperatePanel/Btns/Btn_Peng").activeInHierarchy);
        Assert.Null(GameObject.Find("UI/Canvas/ReadyPanel"));
        // Each seat's void-suit mark (mine tiao, server seat N's suit N).
        Assert.Equal(new[] { "tips_3", "tips_1", "tips_2", "tips_3" }, Room.Heads().Select(h => h.transform.Find("Image_XuanQue"))
            .Select(q => q.gameObject.activeSelf ? q.GetComponent<Image>().sprite.name : ""));
        // The vote in progress: the countdown runs out and my panel agrees exactly once.
        RoomMore.ClearLog();
        EngineHost.Wait(4);
        Assert.Equal(1, RoomMore.Sent(26));
        // The rules panel names the game type as the type table does (type 4: 血战到底).
        EngineHost.Click("UI/Canvas/TopBar/Image_Round");
        Assert.True(Game.Until(() => GameObject.Find("wanfapanel")?.transform.Find("Image_BG/Image_1/Text_Content").GetComponent<Text>().text == "血战到底 换三张 呼叫转移 "));
    }

    /// <summary>A face, a quick phrase and a hand gesture picked in the chat panel go to the table and come back on my seat.</summary>
    [Fact]
    public void ChatFacesPhrasesAndGesturesShowOnTheSendersSeat()
    {
        using var server = RoomMore.Enter("rm-chat", 60000);
        EngineHost.Click(RoomMore.Menu + "chatvoice/chatbtn");
        Assert.True(Game.Until(() => GameObject.Find("faceicon5") != null));
        EngineHost.Click(GameObject.Find("faceicon5"));
        string bubble = "UI/Canvas/HeadIcon/HeadIcon(Clone)/headchatitem(Clone)";
        Assert.True(Game.Until(() => Room.Kids(bubble).Any(k => k.name == "icon" && k.activeSelf)));
        Assert.Equal(1, RoomMore.Sent(17));
        // A hand gesture plays on my seat's hand model.
        EngineHost.Click(RoomMore.Menu + "chatvoice/chatbtn");
        Assert.True(Game.Until(() => GameObject.Find("Button_Anim_52") != null));
        RoomMore.ClearLog();
        EngineHost.Click(GameObject.Find("Button_Anim_52"));
        Assert.True(Game.Until(() => RoomMore.Log().Contains("=> 52\n")));
        Assert.Equal(1, RoomMore.Sent(17));
        // A quick phrase shows its text in the bubble.
        EngineHost.Click(RoomMore.Menu + "chatvoice/chatbtn");
        EngineHost.Click(RoomMore.Menu + "chatpanel/tog/wordtog");
        Assert.True(Game.Until(() => GameObject.Find("worditem28") != null));
        EngineHost.Click(GameObject.Find("worditem28"));
        Assert.True(Game.Until(() => Game.Text(bubble + "/chat/Text") == Common.wordlist[1]));
    }

    /// <summary>The phone's recording callback uploads the voice; the room's voice message shows the icon on the speaker's seat and the voice is fetched for the phone to play.</summary>
    [Fact]
    public void VoiceIsUploadedThenShownAndFetchedForThePhone()
    {
        using var server = RoomMore.Enter("rm-voice");
        Assert.True(Game.Until(() => Room.Heads().Length == 4));
        RoomMore.Phone();
        EngineHost.PointerDown(GameObject.Find(RoomMore.Menu + "chatvoice/voicebtn"));
        EngineHost.PointerUp(GameObject.Find(RoomMore.Menu + "chatvoice/voicebtn"));
        Assert.Contains(EngineHost.NativeCalls, c => c.Contains("startRecord(testFileName)"));
        Assert.Contains(EngineHost.NativeCalls, c => c.Contains("stopRecord(True)"));
        GameObject.Find("GameCenter").SendMessage("OnNativeRecordStopCallback", "AAECAwQFBgc=");
        // The stand-in broadcasts the voice to the table; I send the same to my seat as from the bot on server seat 1.
        Assert.True(Game.Until(() => RoomMore.Log().Contains("voice")));
        string url = server.BaseUrl + "voice/1";
        Room.Send(server, 117, new { Uid = 90002, SeatId = 1, VoiceUrl = url, VoiceTime = 3 });
        Assert.True(Game.Until(() => EngineHost.NativeCalls.Any(c => c.Contains("saveVoiceAndPlay(AAECAwQFBgc=)"))));
        Assert.Contains(Room.Heads(), h => h.transform.Find("Image_YuYing").gameObject.activeSelf && h.transform.Find("Text_Name").GetComponent<Text>().text != "rm-voice");
    }

    /// <summary>The lobby socket's broadcast and chat scroll across the room's marquee.</summary>
    [Fact]
    public void MarqueeShowsTheLobbysBroadcastsAndChatsInTheRoom()
    {
        using var server = RoomMore.Enter("rm-marquee", 60000);
        Game.Send(server, "lobby", "SERVER_Broadcast", new { type = 0, msg = "今晚维护" });
        Assert.True(Game.Until(() => Game.Text("UI/Canvas/broadcastbg/Image_Mask/Text") == "【系统】:今晚维护"));
        Game.Send(server, "lobby", "SERVER_Chat", new { result = "GENERAL_SUCCESS", content = "来一局", userName = "小明" });
        Assert.True(Game.Until(() => Game.Text("UI/Canvas/broadcastbg/Image_Mask/Text") == "【小明】:来一局"));
        EngineHost.Wait(10);
        Assert.False(GameObject.Find("UI/Canvas/broadcastbg/Image_Bg")?.activeInHierarchy ?? false);
    }

    /// <summary>Buy a horse: the offer shows the button, the request is answered with the tip and the seat marks; the settlement
    /// shows my horse tile, its share of my win and my horse's own rows.</summary>
    [Fact]
    public void BuyAHorseAfterTheOffer()
    {
        using var server = RoomMore.Enter("rm-horse");
        Assert.True(Game.Until(() => Room.Table(server).GetProperty("playing").GetBoolean()));
        Room.Send(server, 114, new { });
        Assert.True(Game.Until(() => GameObject.Find("UI/Canvas/TopBar/Button_MaiMa") != null));
        EngineHost.Click("UI/Canvas/TopBar/Button_MaiMa");
        Assert.True(Game.Until(() => GameObject.Find("UI/Canvas/TopBar/Button_MaiMa") == null));
        Assert.StartsWith("买马成功，买中第", Game.Text("UI/Canvas/TipMsgPanel/Text"));
        Assert.True(Room.Head("rm-horse").transform.Find("Image_MaiMa").gameObject.activeSelf);
        // The settlement carries the horse: my horse tile, my zimo's horse share (the horse on server seat 2 hit),
        // and my horse's own row (its rider, server seat 1, won from server seat 3).
        Room.Send(server, 97, new
        {
            PlayerInfoList = new[] { 0, 1, 2, 3 }.Select(i => new { SeatId = i, WinLossChip = i == 0 ? 10 : -2, BuyHorseCard = i == 0 ? 0x15 : 0, BuyHorseIndex = 4 }).ToArray(),
            Records = new[] { new { WinType = 2, WinLossChip = 6, OtherSeatId = new[] { -1 }, CardType = 1, WinLossMulti = 1, BuyHorseSeatId = new[] { 2 } } },
            BuyHorseInfo = new { BuyHorseCard = 0x15, BuyHorseSeatId = 1, Records = new[] { new { WinType = 1, WinLossChip = 4, OtherSeatId = new[] { 3 }, CardType = 1, WinLossMulti = 2 } } },
        });
        Assert.True(Game.Until(() => Game.Panel("JieSuanPanel") != null));
        var seat = Game.Panel("JieSuanPanel").transform.Find("InfoNode/Image_Seat_0");
        Assert.Equal("第5张", seat.Find("Image_Pai_BG/Text").GetComponent<Text>().text);
        var row = seat.Find("Scroll View/Viewport/Content").GetChild(0);
        Assert.Equal(new[] { "+2", "对家买中" }, new[] { 5, 6 }.Select(i => row.Find("Text_" + i).GetComponent<Text>().text));
        Assert.Equal("+2", seat.Find("MaiMa/Text_MaiMa_Num").GetComponent<Text>().text);
        var horse = Game.Panel("JieSuanPanel").transform.Find("InfoNode/WoDeMaiMaPanel");
        Assert.False(horse.gameObject.activeSelf);
        EngineHost.Click(seat.Find("MaiMa/Button").gameObject);
        Assert.True(horse.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "胡(平胡)", "2番", "4分", "上家" }, new[] { 1, 2, 3, 4 }.Select(i => horse.Find("Scroll View/Viewport/Content").GetChild(0).Find("Text_" + i).GetComponent<Text>().text));
        Assert.Equal(new[] { "+4", "买中 下家" }, new[] { "Text_TotalNum", "Text_MaiZhong" }.Select(n => horse.Find(n).GetComponent<Text>().text));
        EngineHost.Click(horse.Find("Button_Close").gameObject);
        Assert.False(horse.gameObject.activeSelf);
        // A later settlement on the open panel: records naming no other seat, and only its own horse row.
        Room.Send(server, 97, new
        {
            PlayerInfoList = new[] { 0, 1, 2, 3 }.Select(i => new { SeatId = i, WinLossChip = 0 }).ToArray(),
            Records = new[] { new { WinType = 1, WinLossChip = 2, OtherSeatId = new int[0], CardType = 1, WinLossMulti = 1 } },
            BuyHorseInfo = new { BuyHorseCard = 0x15, BuyHorseSeatId = 1, Records = new[] { new { WinType = 1, WinLossChip = 3, OtherSeatId = new int[0], CardType = 1, WinLossMulti = 1 } } },
        });
        var content = horse.Find("Scroll View/Viewport/Content");
        Assert.True(Game.Until(() => content.childCount == 1 && content.GetChild(0).Find("Text_3").GetComponent<Text>().text == "3分"));
        Assert.Equal("", seat.Find("Scroll View/Viewport/Content").GetChild(0).Find("Text_4").GetComponent<Text>().text);
    }

    /// <summary>The score log: the request, the panel of rounds with the net total, and its history button.</summary>
    [Fact]
    public void ScoreLogListsTheRoundsWithTheNetTotal()
    {
        using var server = RoomMore.Enter("rm-log", 60000);
        RoomMore.ClearLog();
        EngineHost.Click("UI/Canvas/TopBar/Button_DuiJu");
        Assert.True(Game.Until(() => Game.Panel("DuiJuJieLiuShuiPanel") != null));
        Assert.Equal(1, RoomMore.Sent(33));
        Room.Send(server, 113, new { Records = new[] {
            new { WinType = 1, WinLossChip = 0, OtherSeatId = new int[0], CardType = 1, WinLossMulti = 1 },
            new { WinType = 1, WinLossChip = 4, OtherSeatId = new[] { 1 }, CardType = 1, WinLossMulti = 2 },
            new { WinType = 2, WinLossChip = -2, OtherSeatId = new[] { -1 }, CardType = 1, WinLossMulti = 1 } } });
        string panel = "UI/Canvas/DuiJuPanel/Image_BG/";
        Assert.True(Game.Until(() => Room.Kids(panel + "Scroll View/Viewport/Content").Count(k => k.activeInHierarchy) == 3));
        var rows = Room.Kids(panel + "Scroll View/Viewport/Content");
        Assert.Equal(new[] { "被自摸(平胡)", "1番", "-2分", "三家" }, new[] { 1, 2, 3, 4 }.Select(i => rows[0].transform.Find("Text_" + i).GetComponent<Text>().text));
        Assert.Equal(new[] { "胡(平胡)", "2番", "4分", "下家" }, new[] { 1, 2, 3, 4 }.Select(i => rows[1].transform.Find("Text_" + i).GetComponent<Text>().text));
        Assert.Equal("", rows[2].transform.Find("Text_4").GetComponent<Text>().text);
        Assert.Equal("+2", Game.Text(panel + "TopLabel/Text_DanQianShuYin"));
        // Closed and opened again, its buttons still answer.
        EngineHost.Click(panel + "Button_Close");
        Assert.True(Game.Until(() => Game.Panel("DuiJuJieLiuShuiPanel") == null));
        EngineHost.Click("UI/Canvas/TopBar/Button_DuiJu");
        Assert.True(Game.Until(() => Game.Panel("DuiJuJieLiuShuiPanel") != null));
        EngineHost.Click(Game.Panel("DuiJuJieLiuShuiPanel").transform.Find("Image_BG/TopLabel/Button_LiShiJieSuan").gameObject);
        Assert.True(Game.Until(() => Game.Text("UI/Canvas/TipMsgPanel/Text") == "暂无数据"));
        Assert.Equal(1, RoomMore.Sent(31));
    }

    /// <summary>Leaving before the first round: the owner chooses to dissolve; the lobby works again afterwards.</summary>
    [Fact]
    public void OwnerDissolvesBeforeTheFirstRoundAndTheLobbyWorksAgain()
    {
        using var server = RoomMore.Enter("rm-leave", 60000);
        EngineHost.Click(RoomMore.Menu + "menutog");
        EngineHost.Click(RoomMore.Menu + "menuopen/menubg/roomexit");
        Assert.True(Game.Until(() => Game.Panel("PopWindowSmallPanel")?.transform.Find("Image_BG/Button_OK/Text").GetComponent<Text>().text == "解散房间"));
        EngineHost.Click(Game.Panel("PopWindowSmallPanel").transform.Find("Image_BG/Button_OK").gameObject);
        Assert.True(Game.Until(() => Game.Text("lobbyCanvas/lobby/namebg/nametxt") == "rm-leave"));
        Assert.DoesNotContain("\"rid\"", Game.State(server).Substring(Game.State(server).IndexOf("\"rooms\"")));
        EngineHost.Click("lobbyCanvas/lobby/roomop/create");
        Assert.True(Game.Until(() => Game.Panel("CreateRoomCtrl") != null));
    }

    /// <summary>After the last round the settlement's button leaves the room; the lobby works again.</summary>
    [Fact]
    public void LeavingAfterTheLastRoundGoesBackToTheLobby()
    {
        using var server = RoomMore.Enter("rm-last");
        foreach (string round in new[] { "1/2 局", "2/2 局" })
        {
            Assert.True(Game.Until(() => Room.Hand().Length == 13 && Game.Text("UI/Canvas/TopBar/Image_Round/Text") == round, 20));
            Room.Send(server, 97, new { PlayerInfoList = new[] { 0, 1, 2, 3 }.Select(i => new { SeatId = i, WinLossChip = 0 }).ToArray() });
            Assert.True(Game.Until(() => Game.Panel("JieSuanPanel") != null));
            EngineHost.Click(Game.Panel("JieSuanPanel").transform.Find("InfoNode/Button_Continue").gameObject);
        }
        Assert.True(Game.Until(() => Game.Text("lobbyCanvas/lobby/namebg/nametxt") == "rm-last"));
        EngineHost.Click("lobbyCanvas/lobby/roomop/create");
        Assert.True(Game.Until(() => Game.Panel("CreateRoomCtrl") != null));
    }

    /// <summary>Leaving during play becomes the vote, counted as the panel counts it (the asker is the first agree), with two
    /// other players and a bot at the table: one refusal leaves it open, a second ends it. Asked again, the bot agrees; after a
    /// resume the snapshot's answers leave the asker out; a third agree dissolves the room, one player unanswered.</summary>
    [Fact]
    public void LeavingDuringPlayAsksTheVoteAndDissolvesTheRoom()
    {
        using var server = RoomMore.Enter("rm-vote", 60000);
        int rid = RoomMore.Rid(server);
        var guests = Game.SitDown(server, rid, 2);
        try
        {
            Assert.True(Game.Until(() => Room.Heads().Length == 3));
            server.BotJoinMs = 100;
            foreach (var g in guests) Game.WriteFrame(g.GetStream(), protobean.ROOM_MSG_ID.C2S_Ready, new protobean.ProCtsReady());
            Assert.True(Game.Until(() => Room.Table(server).GetProperty("playing").GetBoolean() && Game.Text("UI/Canvas/TopBar/Image_Round/Text") == "1/2 局"));
            void Answer(int guest, int agree) => Game.WriteFrame(guests[guest].GetStream(), protobean.ROOM_MSG_ID.C2S_RespDestroyTable, new protobean.ProCtsRespDestroyTable { Agree = agree, FireUid = Game.Uid });
            GameObject[] Seats(string part) => Enumerable.Range(0, 4).Select(i => Game.Panel("JieSanPanel")?.transform.Find("Image_BG/Item_Seat_" + i + "/" + part).gameObject).ToArray();
            int Answered() => Seats("Text_XuanZeing").Count(t => t != null && !t.activeSelf);
            int Refused() => Seats("Image_Label").Count(l => l?.GetComponent<Image>().sprite?.name == "label_reject");
            void Ask()
            {
                EngineHost.Click(RoomMore.Menu + "menuopen/menubg/roomexit");
                Assert.True(Game.Until(() => Answered() == 2));
            }
            EngineHost.Click(RoomMore.Menu + "menutog");
            Ask();
            var panel = Game.Panel("JieSanPanel").transform;
            Assert.Equal("rm-vote发起投票解散牌局", panel.Find("Image_BG/Text_Title").GetComponent<Text>().text);
            Assert.False(panel.Find("Image_BG/Button_Accept").GetComponent<Button>().interactable);
            // The bot has agreed (two agrees); one refusal leaves the vote open, so the second is still counted and ends it.
            Answer(0, 0);
            Assert.True(Game.Until(() => Refused() == 1));
            Answer(1, 0);
            Assert.True(Game.Until(() => Refused() == 2));
            Assert.True(Game.Until(() => Game.Panel("JieSanPanel") == null));
            // Asked again, the bot agrees; resumed, the panel counts the asker and the bot once each and stays open.
            Ask();
            SocketMgr.room.CloseConnect();
            Assert.True(Game.Until(() => Game.Get("lobbyCanvas/lobby", "LobbyController") != null));
            EngineHost.Frame(2);
            Room.Join(rid);
            Assert.True(Game.Until(() => Answered() == 2));
            EngineHost.Wait(1);
            Assert.Equal(2, Answered());
            // The third agree passes the vote, the other player unanswered.
            Answer(0, 1);
            Assert.True(Game.Until(() => Game.Get("lobbyCanvas/lobby", "LobbyController") != null, 15));
            Assert.True(Game.Until(() => Game.Text("lobbyCanvas/lobby/TipMsgPanel/Text") == "投票通过，房间已解散"));
        }
        finally { foreach (var g in guests) g.Dispose(); }
    }

    /// <summary>A round played and recorded, the room dissolved; its replay from the lobby's records feeds one step a second
    /// through the room's handlers, with speed up and down, pause and resume, and restart (one hand model a seat).</summary>
    [Fact]
    public void ReplayARecordedRoundStepByStep()
    {
        using var server = RoomMore.Enter("rm-replay");
        Assert.True(Game.Until(() => GameObject.Find("UI/Canvas/Huan3ZhangPanel")?.activeInHierarchy == true, 20));
        EngineHost.Frame();
        Assert.True(Game.Until(() => GameObject.Find("Zhuo/Timer/Sprite1").GetComponent<SpriteRenderer>().sprite?.name == "shumazi01_1"));
        EngineHost.Click("UI/Canvas/Huan3ZhangPanel/Image_BG/Button_OK");
        string[] suits = { "", "Wan", "Tong", "Tiao" };
        bool Lit(int q) => Room.Kids("UI/Canvas/DingQuePanel/Btns/Button_" + suits[q]).Any(k => k.name == "Light" && k.activeInHierarchy);
        Assert.True(Game.Until(() => new[] { 1, 2, 3 }.Count(Lit) == 1, 20));
        int que = new[] { 1, 2, 3 }.First(Lit);
        EngineHost.Click("UI/Canvas/DingQuePanel/Btns/Button_" + suits[que]);
        Assert.True(Game.Until(() => Room.Hand().Length == 14, 20));
        int[] mine = Room.Hand();
        Room.Play(mine.Any(t => t / 16 == que) ? mine.First(t => t / 16 == que) : mine[mine.Length - 1]);
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_2").Length == 1, 20));
        // Server seat 1 declares a concealed kong of its highest tile.
        int[] kongHand = Room.ServerHand(server, 1);
        Room.Send(server, 88, new { SeatId = 1, Card = kongHand.Last(), Type = 3, OtherSeatId = 1 });
        Room.Send(server, 97, new { PlayerInfoList = new[] { 0, 1, 2, 3 }.Select(i => new { SeatId = i, WinLossChip = 0 }).ToArray() });
        Room.Send(server, 110, new { IsDestroy = 1, TipStr = "房间已解散" });
        Assert.True(Game.Until(() => Game.Text("lobbyCanvas/lobby/namebg/nametxt") == "rm-replay", 15));
        EngineHost.Click("lobbyCanvas/lobby/bottom/zhanji");
        Assert.True(Game.Until(() => GameObject.Find("zhanjiitem(Clone)") != null));
        EngineHost.Frame();
        EngineHost.Click(GameObject.Find("zhanjiitem(Clone)"));
        Assert.True(Game.Until(() => GameObject.Find("btn_replay") != null));
        EngineHost.Frame();
        EngineHost.Click(GameObject.Find("btn_replay"));
        Assert.True(Game.Until(() => Game.Panel("PlaybackBehaviour") != null && Room.Hand().Length == 13, 15));
        // The table as it was played: no ready marks, the tiles left counted from the replay's 56.
        Assert.Empty(Room.Ready());
        Assert.InRange(int.Parse(Game.Text("UI/Canvas/TopBar/Image_Remain/Text_Remain")), 50, 56);
        // Steps come one a second: my draw, then my discard lands on the table.
        Assert.True(Game.Until(() => Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_1").Length == 1, 15));
        var ui = GameObject.Find("playBackPanel(Clone)") ?? GameObject.Find("playBackPanel");
        EngineHost.Click(ui.transform.Find("btnAdd").gameObject);
        Assert.Equal(2f, Time.timeScale);
        EngineHost.Click(ui.transform.Find("btnReduce").gameObject);
        EngineHost.Click(ui.transform.Find("btnReduce").gameObject);
        Assert.Equal(0.5f, Time.timeScale);
        EngineHost.Click(ui.transform.Find("btnPause").gameObject);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Click(ui.transform.Find("btnUnPause").gameObject);
        Assert.Equal(0.5f, Time.timeScale);
        // The other hands lie face up as the replay began, once restarted too.
        var seat2 = GameObject.Find("MaJiangPos/HandCardPosSeat_2").transform;
        double faceUp = Math.Round(seat2.localRotation.eulerAngles.x);
        EngineHost.Click(ui.transform.Find("btnRestore ").gameObject);
        EngineHost.Frame();
        Assert.Empty(Room.Tiles("MaJiangPos/OutCardPos/OutCardPosSeat_1"));
        Assert.Equal(4, Room.Kids("Shou").Length);
        Assert.Equal(faceUp, Math.Round(seat2.localRotation.eulerAngles.x));
        // The replayed kong takes its own tiles out of that seat's open hand (Seat_2), not the leftmost ones.
        for (int i = 0; i < 3; i++) EngineHost.Click(ui.transform.Find("btnAdd").gameObject);
        Assert.True(Game.Until(() => Room.Kids("MaJiangPos/ExtraCardPos/ExtraCardPosSeat_2").Length == 1, 30));
        Assert.Equal(kongHand.Where(t => t != kongHand.Last()), Room.Tiles("MaJiangPos/HandCardPosSeat_2").OrderBy(t => t));
    }

    static Color Bar(int i) => GameObject.Find(RoomMore.Menu + "wifibg/wifi/wifi" + i).GetComponent<Image>().color;
}
