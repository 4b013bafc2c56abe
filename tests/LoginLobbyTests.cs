/*
 * Drives the game end to end against a local game server: the version check and preload, register,
 * guest and WeChat login into the lobby, the lobby socket's traffic, the back key, chat and room
 * invitations. Each test starts a server, either bare or through Game helpers, then starts the
 * game. It waits on scene objects with Game.Until, which polls a condition and returns false if it
 * never holds, and acts through EngineHost clicks, typing and key presses. Server state comes back
 * as JSON text from Game.State and is checked by substring. Process-wide settings changed here (an
 * environment variable, the heartbeat period, a log callback) are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 5, jobs 1-10: the login screen, the lobby and its socket, through the game as the start joins it.</summary>
public class LoginLobbyTests
{
    /// <summary>
    /// Path prefixes of the login panel and the lobby in the scene hierarchy; Lobby.TrimEnd('/')
    /// names the lobby object itself for component lookups.
    /// </summary>
    const string Login = "LoginPanel/loginui/", Lobby = "lobbyCanvas/lobby/";

    [Fact] // job 1
    public void VersionCheck_CurrentVersionPreloadsWithTheProgressBar_AndTheServerChoiceSetsTheServerAddress()
    {
        // The server is started bare so that GAME_SERVERS can be set before the game starts.
        using var server = GameServer.GameServerHost.Start();
        // The start's setting of the server choices.
        Environment.SetEnvironmentVariable("GAME_SERVERS", "http://127.0.0.1:9/," + server.BaseUrl);
        // The variable is cleared in finally even if Start throws, so other tests see no server
        // list. The dropdown checked further down relies on the list having been read during
        // Start.
        try { Game.Start(server.BaseUrl); }
        finally { Environment.SetEnvironmentVariable("GAME_SERVERS", null); }
        // The player has no manifest bundle ("StreamingAssets"): its download fails, and the preload goes on without it.
        var steps = new List<float>();
        // The listener records every slider value from here on. At least two values are needed,
        // never decreasing and ending at 1.
        GameObject.Find("LoginPanel/Slider").GetComponent<Slider>().onValueChanged.AddListener(steps.Add);
        // The WeChat button appearing marks the end of the preload.
        Assert.True(Game.Until(() => GameObject.Find("LoginPanel/Button_WechatLogin") != null));
        Assert.True(steps.Count > 1);
        // Comparing the list with its sorted copy shows the values never go down. Equal neighbours
        // still pass, e.g. [0.2, 0.5, 0.5, 1].
        Assert.Equal(steps.OrderBy(v => v), steps);
        Assert.Equal(1f, steps[^1]);
        // Once preloading is done, the slider and the version tip are gone, so Find returns null
        // for both.
        Assert.Null(GameObject.Find("LoginPanel/Slider"));
        Assert.Null(GameObject.Find("LoginPanel/Image_VersionTip"));

        // Option 1 is the second entry of GAME_SERVERS, the local server. Option 0 is the first
        // entry. The dropdown keeps the order of the variable.
        EngineHost.Type(Login + "severDropdown", "1");
        Assert.Equal(server.BaseUrl, Common.server_ip);
        EngineHost.Type(Login + "severDropdown", "0");
        Assert.Equal("http://127.0.0.1:9/", Common.server_ip);
    }

    [Fact] // job 1: the other answers of the version check
    public void VersionCheck_AnotherVersionShowsTheUpdatePanel_NoServerShowsTheNetworkError()
    {
        using (var server = GameServer.GameServerHost.Start())
        {
            // A version other than the client's makes the tip panel show the update, with the
            // server's download URL.
            server.CurrentVersion = "2.0.0";
            // The game is started as on a phone, so the Download button's native browser call is
            // recorded in EngineHost.NativeCalls.
            Game.StartOnPhone(server.BaseUrl);
            Assert.True(Game.Until(() => Game.Text("LoginPanel/Image_VersionTip/Text_Url") == server.BaseUrl + "download"));
            Assert.Equal("当前版本过旧，请下载新版本", Game.Text("LoginPanel/Image_VersionTip/Text"));
            EngineHost.Click("LoginPanel/Image_VersionTip/Button_Download");
            Assert.Contains(EngineHost.NativeCalls, c => c.EndsWith("gotoBrowser(" + server.BaseUrl + "download)"));
            // The slider is still at 0: no preload has run while the update is pending.
            Assert.Equal(0f, GameObject.Find("LoginPanel/Slider").GetComponent<Slider>().value);
        }

        // Nothing answers at this address, so the version request fails. The tip then shows the
        // network error with only an OK button, and that button requests quit.
        Game.Start("http://127.0.0.1:9/");
        Assert.True(Game.Until(() => Game.Text("LoginPanel/Image_VersionTip/Text") == "糟糕，网络似乎有点问题，请检查网络再重试！"));
        Assert.Null(GameObject.Find("LoginPanel/Image_VersionTip/Button_Download"));
        EngineHost.Click("LoginPanel/Image_VersionTip/Button_OK");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact] // jobs 2 and 3
    public void RegisterAndLogin_ShowTheServersMsg_AnEmptyFieldIsCheckedFirst_ThenTheLobbyShowsIdAndNick_AndTheNextStartFillsInTheSavedPassword()
    {
        using var server = Game.Serve();
        Assert.True(Game.Until(() => GameObject.Find(Login + "registerButton") != null));
        // Registering fills the login form with the new account and password and saves the
        // password in PlayerPrefs.
        Game.Register("ll_carol", "pw-carol");
        Assert.True(Game.Until(() => GameObject.Find(Login + "usernameInputField") != null));
        Assert.Equal("ll_carol", GameObject.Find(Login + "usernameInputField").GetComponent<InputField>().text);
        Assert.Equal("pw-carol", GameObject.Find(Login + "pwdinputfield").GetComponent<InputField>().text);
        // The stored string is kept for the next start further down; here it is only checked not
        // to hold the plain password.
        string saved = PlayerPrefs.GetString("password"); // kept enciphered
        Assert.DoesNotContain("pw-carol", saved);

        // An empty name is rejected on the client before any request, so the error text is checked
        // at once, without waiting.
        EngineHost.Type(Login + "usernameInputField", "");
        EngineHost.Click(Login + "loginButton");
        Assert.Equal("用户名不能为空", Game.Text(Login + "loginerrortext"));

        EngineHost.Type(Login + "usernameInputField", "ll_carol");
        EngineHost.Type(Login + "pwdinputfield", "wrong");
        EngineHost.Click(Login + "loginButton");
        // A wrong password is judged by the server, so the text is awaited. Half a second later
        // the active scene must still be login.
        Assert.True(Game.Until(() => Game.Text(Login + "loginerrortext") == "密码错误"));
        EngineHost.Wait(0.5f);
        Assert.Equal("login", SceneManager.GetActiveScene().name);

        // Registering a taken account shows the server's message while the register panel stays
        // open.
        Game.Register("ll_carol", "other");
        Assert.True(Game.Until(() => Game.Text("LoginPanel/lblTip") == "账号已存在"));
        Assert.NotNull(GameObject.Find("LoginPanel/registerui"));

        // The next start fills in the saved account and password.
        Game.Start(server.BaseUrl, () => { PlayerPrefs.SetString("account", "ll_carol"); PlayerPrefs.SetString("password", saved); });
        // isLoadAssert is read by reflection to know the preload has finished before the login
        // button is pressed.
        Assert.True(Game.Until(() => (bool)Game.Field("ConfigManager.ins.isLoadAssert")));
        EngineHost.Click(Login + "loginButton");
        Assert.True(Game.Until(() => Game.Text(Lobby + "namebg/nametxt") == "ll_carol"));
        Assert.NotNull(Game.Get(Lobby.TrimEnd('/'), "LobbyController"));
        // The server state lists uid and account side by side, so this substring shows the login
        // reached the server under the game's uid.
        Assert.Contains("\"uid\":" + Game.Uid + ",\"account\":\"ll_carol\"", Game.State(server));
    }

    [Fact] // job 4
    public void GuestLogin_CreatesAGuestAndLogsInAsIt()
    {
        using var server = Game.Serve();
        Assert.True(Game.Until(() => GameObject.Find(Login + "guestlogin") != null));
        // A guest gets a nick with a fixed prefix. In the server state its account equals its uid
        // and its type is yzx.
        EngineHost.Click(Login + "guestlogin");
        Assert.True(Game.Until(() => Game.Text(Lobby + "namebg/nametxt")?.StartsWith("麻将") == true));
        Assert.Contains("\"uid\":" + Game.Uid + ",\"account\":\"" + Game.Uid + "\"", Game.State(server));
        Assert.Contains("\"type\":\"yzx\"", Game.State(server));
    }

    [Fact] // job 5
    public void WechatLogin_NoLoginWithoutACode_ThePhonesCodeLogsIn_AndTheSavedCodeLogsInAgainAtTheNextStartOnly()
    {
        // CaptureLog collects log lines through a callback, which the finally removes so later
        // tests do not keep appending to this list.
        var logs = Game.CaptureLog(out var cb);
        try
        {
            using var server = Game.Serve();
            Assert.True(Game.Until(() => GameObject.Find("LoginPanel/Button_WechatLogin") != null));
            // Until returning false within its bound of 1 shows that no WeChat login was attempted
            // without a code.
            Assert.False(Game.Until(() => logs.Any(l => l.Contains("微信")), 1)); // no WeChat login is posted

            // Sending this message to GameCenter acts as the phone's login callback with a code.
            // The login then stores the code and an openid in PlayerPrefs.
            GameObject.Find("GameCenter").SendMessage("OnNative2UnityWechatLogin", "wx-code-7");
            Assert.True(Game.Until(() => Game.Text(Lobby + "namebg/nametxt")?.StartsWith("微信用户") == true));
            Assert.Equal("wx-code-7", PlayerPrefs.GetString("WechatCode"));
            Assert.NotEqual("", PlayerPrefs.GetString("WechatOpenId"));
            string nick = Game.Text(Lobby + "namebg/nametxt");

            // Back on the login screen (as after a kick), no login by itself; the next start logs in with the saved code.
            Assert.True(Game.Until(() => Game.Online(server)));
            Game.Send(server, "lobby", "SERVER_Kickout", new { reason = "Reason_ForceByServer" });
            Assert.True(Game.Until(() => Game.Get("LoginPanel", "LoginController") != null));
            // After the kick, the login screen must not log in on its own: the lobby stays absent
            // for the whole wait.
            Assert.False(Game.Until(() => GameObject.Find("lobbyCanvas") != null, 3));
            // Only the saved code is seeded for the next start. It logs in as the same user, shown
            // by the same nick.
            Game.Start(server.BaseUrl, () => PlayerPrefs.SetString("WechatCode", "wx-code-7"));
            Assert.True(Game.Until(() => Game.Text(Lobby + "namebg/nametxt") == nick));
        }
        finally { Application.logMessageReceived -= cb; }
    }

    [Fact] // job 6
    public void BackKeyTwiceWithin3Seconds_Quits_OnTheLoginScreenAndInTheLobby()
    {
        using var server = GameServer.GameServerHost.Start();
        Game.StartOnPhone(server.BaseUrl);
        Assert.True(Game.Until(() => GameObject.Find("LoginPanel/Button_WechatLogin") != null));
        EngineHost.Wait(1);
        // The first press only shows the tip; the Frame lets the key be handled before the check.
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("再按一次退出！", Game.Text("LoginPanel/lblTip"));
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(EngineHost.QuitRequested);

        Game.StartOnPhone(server.BaseUrl);
        Game.RegisterAndLogin("ll_back", "pw");
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("再按一次退出！", Game.Text(Lobby + "TipMsgPanel/Text"));
        // Waiting past the three-second window makes the next press count as a first press again.
        // That press shows the tip without quitting, and only the press after it quits.
        EngineHost.Wait(3.1f);
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact] // job 7
    public void Lobby_ShowsTheProfileGemsConfigNoticeMailDotMusicAndModel_AndDropsItsMailListenerWhenGone()
    {
        using var server = Game.Serve();
        // Starting from true, the false read further down can only come from the server's config.
        Game.SetField("ConfigManager.ins.isOpenPay", true); // the server's config (pay off) turns it off
        PlayerPrefs.SetInt("Setting_Bg_Index", 3);
        Game.RegisterAndLogin("ll_dave", "pw");
        // The lobby's notice is filled before the profile is checked. The gem count is awaited
        // separately because it may arrive later.
        Assert.True(Game.Until(() => Game.Text(Lobby + "bottom/notice_left/Text_Content") != ""));
        Assert.Equal("ID:" + Game.Uid, Game.Text(Lobby + "namebg/idtxt"));
        Assert.True(Game.Until(() => Game.Text(Lobby + "rightTop/moneybg/moneytxt") == "10"));
        Assert.True((bool)Game.Field("ConfigManager.ins.isFreeRoom"));
        Assert.False((bool)Game.Field("ConfigManager.ins.isOpenPay"));
        Assert.NotNull(GameObject.Find(Lobby + "bottom/mail/red"));
        Assert.NotNull(GameObject.Find("BgMusic/Audio:120_bgmusic"));
        Assert.NotNull(Game.Get(Lobby + "RoleArea/roleModel", "LobbyPlayerAnim"));

        // Leaving the lobby scene destroys its objects. The mail-dot handler list must then hold
        // no delegate whose target is a destroyed Unity object; Unity's == null is true for those.
        SceneManager.LoadScene("login");
        EngineHost.Frame();
        Assert.DoesNotContain(EC.msgHandler0[EventList.LOBBY_MAIL_RED_DOT], a => a.Target is UnityEngine.Object o && o == null);
    }

    [Fact] // job 8
    public void LobbySocket_LogsIn_BeatsTheHeart_TakesBroadcastSyncsAndMail_AndAKickGoesBackToLogin()
    {
        var logs = Game.CaptureLog(out var cb);
        // The heartbeat period is a static shared by every test, so it is saved here and restored
        // in finally.
        float beat = SocketMgr.HEART_PACK_TIME;
        try
        {
            SocketMgr.HEART_PACK_TIME = 0.1f; // the lobby beats on every 7th tick
            using var server = Game.Lobby("ll_erin");
            Assert.True(Game.Until(() => Game.Online(server)));
            // A message with id 0x1 logged as sent shows the heartbeat is running.
            Assert.True(Game.Until(() => logs.Any(l => l.Contains("C--->S [MSG_ID:0x1]"))));
            // Restored as soon as one beat is seen, so the later steps run with the normal period.
            SocketMgr.HEART_PACK_TIME = beat;

            Game.Send(server, "lobby", "SERVER_Broadcast", new { type = 0, msg = "今晚维护" });
            Assert.True(Game.Until(() => Game.Text(Lobby + "broadcastbg/Image_Mask/Text") == "【系统】:今晚维护"));
            // InfoSync carries its fields as a JSON string inside the message; its gem field
            // updates the money text.
            Game.Send(server, "lobby", "SERVER_InfoSync", new { msg = "{\"gem\":42}" });
            Assert.True(Game.Until(() => Game.Text(Lobby + "rightTop/moneybg/moneytxt") == "42"));
            Game.Send(server, "lobby", "SERVER_PropSync", new { propID = 7, propNum = 9 });
            // Game.Field reads a dotted path through RoleManager's role info by reflection.
            Assert.True(Game.Until(() => (int)Game.Field("RoleManager.ins.roleInfo.prop.prop_7") == 9));

            // Clearing the unread count and dispatching the event removes the red dot. Its return
            // further down can then only come from the mail notification.
            Game.SetField("RoleManager.ins.roleInfo.unread.unread_1", 0);
            EC.dispatch(EventList.LOBBY_MAIL_RED_DOT);
            Assert.Null(GameObject.Find(Lobby + "bottom/mail/red"));
            // The control API answers whether the online user was notified of the new mail.
            Assert.Contains("\"notified\":true", Game.Post(server, "control/mail", "{\"userId\":" + Game.Uid + ",\"title\":\"t\",\"text\":\"x\"}"));
            Assert.True(Game.Until(() => GameObject.Find(Lobby + "bottom/mail/red") != null));

            Game.Send(server, "lobby", "SERVER_Kickout", new { reason = "Reason_ForceByServer" });
            Assert.True(Game.Until(() => Game.Text(Lobby + "TipMsgPanel/Text") == "强制下线"));
            Assert.True(Game.Until(() => Game.Get("LoginPanel", "LoginController") != null));
            // The one-second wait lets the socket close before the server state is checked for no
            // online user.
            EngineHost.Wait(1);
            Assert.DoesNotContain("\"online\":true", Game.State(server));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<App2UnityController>()); // the phone's callbacks reach the new login panel
        }
        finally
        {
            SocketMgr.HEART_PACK_TIME = beat;
            Application.logMessageReceived -= cb;
        }
    }

    [Fact] // job 8: the lobby socket refuses the token
    public void LobbySocket_ABadTokenGoesBackToTheLoginScene()
    {
        using var server = Game.Lobby("ll_fay");
        // The account logs in elsewhere before the lobby socket logs in: the game's token is no longer the account's.
        Game.Post(server, "account/login", "{\"account\":\"ll_fay\",\"password\":\"pw-ll_fay\",\"type\":\"reg\"}");
        // The refused lobby login leads back to the login panel.
        Assert.True(Game.Until(() => Game.Get("LoginPanel", "LoginController") != null));
    }

    [Fact] // job 9 (and notes 22)
    public void ChatBox_SendsAHornChat_AndEveryonesChatComesBackIntoTheBoxAndTheMarquee()
    {
        using var server = Game.Lobby("ll_gus");
        Assert.True(Game.Until(() => Game.Online(server)));
        EngineHost.Click(Lobby + "broadcastbg");
        Assert.True(Game.Until(() => Game.Panel("MessageBoxCtrl") != null));
        Transform box = Game.Panel("MessageBoxCtrl").transform;
        // The send button's count reads (5) before a chat and (4) after one.
        Assert.True(Game.Until(() => box.Find("Image_Bg/Button_Send/Text").GetComponent<Text>().text == "(5)"));
        box.Find("Image_Bg/InputField").GetComponent<InputField>().text = "大家好";
        EngineHost.Click(box.Find("Image_Bg/Button_Send").gameObject);

        // The chat comes back from the server as the name in brackets followed by the text, both
        // on the marquee and in the box.
        Assert.True(Game.Until(() => Game.Text(Lobby + "broadcastbg/Image_Mask/Text") == "【ll_gus】:大家好"));
        Assert.Contains(box.Find("Image_Bg/Scroll View/Viewport/Content").GetComponentsInChildren<Text>(false), t => t.text == "【ll_gus】:大家好");
        Assert.True(Game.Until(() => box.Find("Image_Bg/Button_Send/Text").GetComponent<Text>().text == "(4)"));
        // Opened again, the stored messages are listed downward from the top, as live ones are.
        Game.Send(server, "lobby", "SERVER_Chat", new { result = "GENERAL_SUCCESS", content = "来一局", userName = "小明" });
        EngineHost.Click(box.Find("Image_Bg/Button_Close").gameObject);
        Assert.True(Game.Until(() => Game.Panel("MessageBoxCtrl") == null));
        EngineHost.Click(Lobby + "broadcastbg");
        Assert.True(Game.Until(() => Game.Panel("MessageBoxCtrl")?.transform.Find("Image_Bg/Scroll View/Viewport/Content").childCount > 1));
        var rows = Game.Panel("MessageBoxCtrl").transform.Find("Image_Bg/Scroll View/Viewport/Content");
        // Row i must sit at y = -100 * i: for three rows, 0, -100 and -200.
        Assert.Equal(Enumerable.Range(0, rows.childCount).Select(i => -100f * i), Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).GetComponent<RectTransform>().anchoredPosition.y));
    }

    [Fact] // job 10
    public void Resume_AnInvitationEntersThatRoom_AfterARestartTheCurrentRoomIsEnteredAgain_AndOneOnTheLoginScreenWaits()
    {
        // BotJoinMs sets how many milliseconds after a player is ready bots join the table.
        using var server = Game.Lobby("ll_gina", s => s.BotJoinMs = 100);
        Assert.True(Game.Until(() => Game.Online(server)));
        // Another player's room, made over the web API.
        var host = Game.OtherPlayer(server, "ll_host");
        string rid = Game.NewRoom(server, host, 1).ToString();

        // OnNative2Unity with a room id is the phone's invitation path; from the lobby, the game
        // joins that room.
        GameObject.Find("GameCenter").SendMessage("OnNative2Unity", rid);
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "room"));
        // The server state lists the room's id, owner and round side by side.
        Assert.True(Game.Until(() => Game.State(server).Contains("\"rid\":" + rid + ",\"owner\":" + host["uid"] + ",\"round\":1")));

        // After a restart and login while still seated, the game goes back into the current room
        // instead of staying in the lobby.
        Game.Start(server.BaseUrl);
        Game.Login("ll_gina", "pw-ll_gina");
        int uid = Game.Uid;
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "room"));
        Assert.Equal(int.Parse(rid), (int)Game.Field("RoleManager.ins.createRoominfo.rid"));
        // The server sees this user on the room socket.
        Assert.True(Game.Until(() => Game.State(server).Contains("{\"socket\":\"room\",\"userId\":" + uid + "}")));

        // Kicked to the login screen after that lobby visit, an invitation comes: the next lobby enters that room.
        Game.Send(server, "lobby", "SERVER_Kickout", new { reason = "Reason_ForceByServer" });
        Assert.True(Game.Until(() => Game.Get("LoginPanel", "LoginController") != null));
        string rid2 = Game.NewRoom(server, Game.OtherPlayer(server, "ll_host2"), 1).ToString();
        // The invitation arrives on the login screen and is held until the next lobby, which
        // enters this room rather than the previous one.
        GameObject.Find("GameCenter").SendMessage("OnNative2Unity", rid2);
        Game.RegisterAndLogin("ll_gina2", "pw");
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "room"));
        Assert.Equal(int.Parse(rid2), (int)Game.Field("RoleManager.ins.createRoominfo.rid"));
    }
}
