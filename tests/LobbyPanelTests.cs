/*
 * Drives the lobby through the engine host as a player would, then checks the result on screen, in
 * the client's login fields, or through the server's web API. Each test starts a server and lobby
 * with Game.Lobby under its own account and disposes the server when the test ends. Panels are
 * opened with Open and closed with Close, and the test waits on UI paths resolved by At, which
 * looks only at active objects. Waits go through Game.Until, so asynchronous server replies are
 * polled rather than assumed. Some tests end with Game.Start to check what a fresh start keeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The lobby's panels (issue 6): each opened from its lobby button, used as a player does, and closed.</summary>
public class LobbyPanelTests
{
    /// <summary>
    /// Open, Close and most panel paths put this prefix in front, so a panel name given to them is
    /// relative to the lobby's UI layer.
    /// </summary>
    const string Ui = "lobbyCanvas/uiLayer/";

    /// <summary>A web API call as another client (or the operator) makes it.</summary>
    static JsonData Post(GameServer.GameServerHost server, string path, JsonData body) => JsonMapper.ToObject(Game.Post(server, path, body.ToJson()));

    /// <summary>
    /// Takes alternating key and value arguments: each even index is cast to a string key, and each
    /// odd index is the value. Json("uid", "5", "token", "t") gives {"uid":"5","token":"t"}. An odd
    /// argument count reads past the array end on the last key.
    /// </summary>
    static JsonData Json(params object[] kv)
    {
        JsonData d = new JsonData();
        // The type is fixed as an object before any key is set, so the result is an object even
        // when no pairs are given.
        d.SetJsonType(JsonType.Object);
        // A value that is already JsonData goes in as it is, so nested JSON passes through. Any
        // other value is wrapped, which is why (int)Role("uid") is sent as a number while Me sends
        // uid as a string.
        for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1] as JsonData ?? new JsonData(kv[i + 1]);
        return d;
    }

    /// <summary>A value of the client's login (RoleManager.ins.roleInfo), by field path ("prop.prop_7").</summary>
    static object Role(string path) => Game.Field("RoleManager.ins.roleInfo." + path);

    /// <summary>uid and token of the client's own login.</summary>
    static JsonData Me() => Json("uid", Role("uid").ToString(), "token", (string)Role("token"));

    /// <summary>The live object at this path, found without making it (GameObject.Find on a blank placeholder makes the
    /// missing children); of children with one name, the newest.</summary>
    static GameObject At(string path)
    {
        // Only the first segment goes through GameObject.Find; every later segment is matched by
        // hand among the children.
        string[] parts = path.Split('/');
        GameObject go = GameObject.Find(parts[0]);
        // The loop stops as soon as a level has no match, so a missing or inactive segment
        // anywhere returns null.
        for (int i = 1; go != null && i < parts.Length; i++)
        {
            GameObject next = null;
            // The loop does not break, so among active children with the same name the last one in
            // sibling order wins. Inactive children are never chosen.
            foreach (Transform c in go.transform) if (c.name == parts[i] && c.gameObject.activeInHierarchy) next = c.gameObject;
            go = next;
        }
        return go;
    }

    /// <summary>The lobby's tip (LobbyController.ShowMsgTip) now shown.</summary>
    static string Tip() => At("lobbyCanvas/lobby/TipMsgPanel/Text")?.GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Clicks a lobby button and waits for the panel it opens.</summary>
    static void Open(string button, string panel)
    {
        // Open waits for the panel by At, so a closed or inactive copy does not count as open. It
        // then advances one frame before the test touches the panel.
        EngineHost.Click("lobbyCanvas/lobby/" + button);
        Assert.True(Game.Until(() => At(Ui + panel) != null), panel + " did not open");
        EngineHost.Frame();
    }

    /// <summary>
    /// Wraps Game.Until in an assertion, so a timeout fails with the label of what never happened.
    /// </summary>
    static void Wait(Func<bool> done, string what) => Assert.True(Game.Until(done), what);

    /// <summary>
    /// Reads the Toggle through GameObject.Find; the tests call it only after Open has waited for
    /// the panel to be up.
    /// </summary>
    static bool IsOn(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Toggle>().isOn;

    /// <summary>
    /// Both conditions are needed: the scene must be named room, and the RoomGameController
    /// component must be found on GameController.
    /// </summary>
    static bool InRoom() => SceneManager.GetActiveScene().name == "room" && Game.Get("GameController", "RoomGameController") != null;

    [Fact]
    public void CreateRoomKeepsTheChosenRulesAndSendsThemThenEntersTheRoom()
    {
        using var server = Game.Lobby("lp_create");
        Open("roomop/create", "createroom");
        string p = Ui + "createroom/";
        // Each click flips one rule toggle. The panel is then closed without creating a room, to
        // check that the choices survive a reopen.
        foreach (string t in new[] { "typeGroup/blood", "mode/huansanzhang", "mode/tiandihu", "mode/jiadi", "jushu/j8", "fengding/b16" })
            EngineHost.Click(p + t);
        EngineHost.Click(p + "closebtn");
        // The panel must be gone before the second Open, or Open would find the old one at once.
        Assert.True(Game.Until(() => At(Ui + "createroom") == null));

        Open("roomop/create", "createroom");
        Assert.True(IsOn(p + "typeGroup/blood") && IsOn(p + "mode/jiadi") && IsOn(p + "jushu/j8") && IsOn(p + "fengding/b16"));
        // These two were clicked once and now read off. hujiaozhuanyi and jiangdui, never clicked,
        // must still be on.
        Assert.False(IsOn(p + "mode/huansanzhang") || IsOn(p + "mode/tiandihu"));
        Assert.True(IsOn(p + "mode/hujiaozhuanyi") && IsOn(p + "mode/jiangdui"));
        EngineHost.Click(p + "createbtn");
        Assert.True(Game.Until(InRoom));

        // Reads the room back from the server as the client's own login, taking the first room
        // listed. Fields are compared as strings because the server returns them that way.
        JsonData room = Post(server, "proom/getMyRoomList", Me())["room"][0];
        Assert.Equal("1", (string)room["tableType"]);
        Assert.Equal("0", (string)room["isChangeCard"]);
        Assert.Equal("0", (string)room["isSkyEarth"]);
        Assert.Equal("1", (string)room["isForwardCall"]);
        Assert.Equal("8", (string)room["WheelMax"]);
        Assert.Equal("4", (string)room["MaxMulti"]);
        Assert.Equal("1", (string)room["selfDrawnAdd"]);
    }

    [Fact]
    public void JoinRoomKeypadDeleteClearUnknownRoomThenJoinsByNumber()
    {
        using var server = Game.Lobby("lp_join");
        // The room is created for another account, so the test joins it only by typing its number.
        int rid = Game.NewRoom(server, Game.OtherPlayer(server, "lp_host"), 2);
        Open("roomop/join", "joinroom");
        string p = Ui + "joinroom/";
        // Clicks one keypad button per character; the button names are "Button" followed by the
        // digit.
        void Keys(string digits) { foreach (char c in digits) EngineHost.Click(p + "Button" + c); }

        Keys("123");
        EngineHost.Click(p + "Buttondel");
        // After 1, 2, 3 and one delete, the three digit boxes read "1", "2" and empty, so their
        // concatenation is "12".
        Assert.Equal("12", Game.Text(p + "inputbg0/Text") + Game.Text(p + "inputbg1/Text") + Game.Text(p + "inputbg2/Text"));
        EngineHost.Click(p + "Buttonclear");
        Assert.Equal("", Game.Text(p + "inputbg0/Text"));

        // Picks a number that cannot equal the real room: if rid is 999999, 999998 is used
        // instead.
        string unknown = rid == 999999 ? "999998" : "999999";
        // No confirm button is pressed; the tip shows the number is sent once the digits are
        // typed.
        Keys(unknown);
        Assert.True(Game.Until(() => Tip() == "房间不存在"));
        EngineHost.Click(p + "Buttonclear");
        Keys(rid.ToString());
        Assert.True(Game.Until(InRoom));
    }

    /// <summary>The rows a panel's list holds now.</summary>
    static GameObject[] Rows(string content) =>
        At(content)?.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g != null && g.activeInHierarchy).ToArray() ?? new GameObject[0];

    [Fact]
    public void MailListTakesAttachmentsDeletesAndClearsTheRedDot()
    {
        using var server = Game.Lobby("lp_mail");
        // Sends a mail with an attachment of 2 horns through the operator API. The red dot on the
        // mail button should appear without opening anything.
        Post(server, "control/mail", Json("userId", (int)Role("uid"), "title", "道具", "text", "送您2个喇叭", "horn", 2));
        Assert.True(At("lobbyCanvas/lobby/bottom/mail/red") != null);
        Open("bottom/mail", "mailpanel");
        Assert.Null(At("lobbyCanvas/lobby/bottom/mail/red"));
        string content = Ui + "mailpanel/Image_Bg/Scroll View/Viewport/Content";
        // Two rows are expected, the welcome mail at index 0 and the posted one. The loading
        // spinner must also be gone.
        Wait(() => Rows(content).Length == 2, "rows");
        Assert.Null(At(Ui + "mailpanel/loading(Clone)"));
        Assert.Equal("欢迎来到麻将，送您5元宝", Rows(content)[0].transform.Find("Text_Content").GetComponent<UnityEngine.UI.Text>().text);

        // Each row's button takes the attachment, or deletes a mail without one (or taken); the list is then read again.
        void Press(int row, int rowsAfter)
        {
            // Keeps the row objects from before the click, so the wait can tell a rebuilt list
            // from the old one.
            GameObject[] before = Rows(content);
            EngineHost.Click(before[row].transform.Find("Button").gameObject);
            // The count alone is not enough, because taking an attachment leaves two rows. The
            // wait also requires that none of the old row objects remain.
            Wait(() => Rows(content).Length == rowsAfter && !Rows(content).Intersect(before).Any(), "press " + row);
        }
        // Takes the welcome mail's 5 gems, and the lobby money then reads 15. Pressing row 1 next
        // takes the 2 horns.
        Press(0, 2);
        Assert.Equal("15", Game.Text("lobbyCanvas/lobby/rightTop/moneybg/moneytxt"));
        Press(1, 2);
        Assert.Equal("领取成功", Tip());
        Assert.Equal(7, (int)Role("prop.prop_7"));
        // Row 0 is now the emptied welcome mail, so its button deletes it, leaving only the horn
        // mail.
        Press(0, 1);
        Assert.Equal("删除成功", Tip());
        Assert.Equal("送您2个喇叭", Rows(content)[0].transform.Find("Text_Content").GetComponent<UnityEngine.UI.Text>().text);

        EngineHost.Click(Ui + "mailpanel/Image_Bg/Button_Close");
        Assert.True(Game.Until(() => At(Ui + "mailpanel") == null));
    }

    [Fact]
    public void ShopSellsPropsForGemsAndGemsOnlyAfterAReferralCodeEndingUnpaid()
    {
        // PayOpen is set on the server so the shop offers payment.
        using var server = Game.Lobby("lp_shop", s => s.PayOpen = true);
        JsonData other = Post(server, "account/create/createAccount", Json("account", "lp_referrer", "password", "pw"));
        // The referral code for the other account is "8" followed by its uid.
        string code = "8" + (string)other["uid"];
        Open("bottom/mall", "shoppanel");
        string shop = Ui + "shoppanel/", content = shop + "Image_Bg/Image_ShopWindow/Scroll View/Viewport/Content";
        Wait(() => Rows(content).Length == 6, "gem packs");
        Assert.Equal("60元宝", Game.TextOf(Rows(content)[0], "Image_BG/Text_Title"));
        // The offers' tag on both tabs: the bundle's texture, made a sprite.
        string Tag(int row) => Rows(content)[row].transform.Find("Image_BG/Image_Tag").GetComponent<UnityEngine.UI.Image>().sprite.name;
        Assert.Equal("img_tip_youhui", Tag(4));
        Assert.Equal("¥6", Game.TextOf(Rows(content)[0], "Image_BG/Button_Buy/Text"));
        // Without a bound referral code, clicking a gem pack is refused with a tip rather than
        // starting a purchase.
        EngineHost.Click(Rows(content)[0].transform.Find("Image_BG").gameObject);
        Assert.True(Game.Until(() => Tip() == "无法购买商品，请先绑定邀请码！"));

        EngineHost.Click(shop + "Image_Bg/Image_ShopWindow/ToggleGroup/Toggle_DaoJu");
        Wait(() => Rows(content).Length == 2 && Game.TextOf(Rows(content)[0], "Image_BG/Text_Title") == "喇叭", "props");
        Assert.Equal("img_tip_youhui", Tag(1));
        EngineHost.Click(Rows(content)[0].transform.Find("Image_BG").gameObject);
        // One Add click raises the quantity before buying; the popup price is checked after that
        // click.
        EngineHost.Click(shop + "BuyPropPopWindow/Image_BG/Button_Add");
        Assert.Equal("4元宝", Game.Text(shop + "BuyPropPopWindow/Image_BG/Text_Price"));
        EngineHost.Click(shop + "BuyPropPopWindow/Image_BG/Button_Buy");
        // The shop's own money text is awaited first, then the lobby's text is checked against the
        // same value.
        Wait(() => Game.Text(shop + "Image_Bg/Image_ShopWindow/moneybg/moneytxt") == "6", "bought");
        Assert.Equal("6", Game.Text("lobbyCanvas/lobby/rightTop/moneybg/moneytxt"));
        Assert.Equal(7, (int)Role("prop.prop_7"));
        EngineHost.Click(shop + "Image_Bg/Button_Close");
        Wait(() => At(Ui + "shoppanel") == null, "shop closed");

        Open("rightTop/button_tuijianma", "tuijianmapanel");
        EngineHost.Type(Ui + "tuijianmapanel/Image_bg/Content/InputField", code);
        EngineHost.Click(Ui + "tuijianmapanel/Image_bg/Content/Button_OK");
        // Binding both closes the panel and shows the tip. After that, the referral button is
        // removed from the lobby.
        Wait(() => At(Ui + "tuijianmapanel") == null && Tip() == "绑定成功", "bound");
        Assert.Null(At("lobbyCanvas/lobby/rightTop/button_tuijianma"));

        Open("bottom/mall", "shoppanel");
        Wait(() => Rows(content).Length == 6, "gem packs again");
        // The platform is switched to iPhone so the gem pack goes through the phone payment path.
        // Its unpaid result shows in the shop's own tip panel, and the money stays at 6.
        EngineHost.Platform = RuntimePlatform.IPhonePlayer;
        EngineHost.Click(Rows(content)[5].transform.Find("Image_BG").gameObject);
        Wait(() => At(shop + "TipMsgPanel/Text")?.GetComponent<UnityEngine.UI.Text>().text == "支付未完成", "unpaid");
        // The platform is set back before the money check, so later steps run as on Windows.
        EngineHost.Platform = RuntimePlatform.WindowsPlayer;
        Assert.Equal("6", Game.Text(shop + "Image_Bg/Image_ShopWindow/moneybg/moneytxt"));

        // The next lobby of a player with an inviter shows no referral button.
        Game.Start(server.BaseUrl);
        // A fresh start and login read the account from the server, so the missing referral button
        // comes from saved data, not leftover UI.
        Game.Login("lp_shop", "pw-lp_shop");
        Assert.Null(At("lobbyCanvas/lobby/rightTop/button_tuijianma"));
    }

    [Fact]
    public void LobbySettingsVolumesMusicLocalFileSwitchesRulesAndFeedback()
    {
        using var server = Game.Lobby("lp_set");
        EngineHost.Platform = RuntimePlatform.Android; // the local music choice is offered on the phone only
        Open("bottom/systemset", "lobbysetting");
        string v = Ui + "lobbysetting/Image_Bg/", set = v + "ViewGroup_Setting/";
        // Typing a value into a slider moves it. The audio manager must pick up both volumes, and
        // the music volume is saved under Setting_Volume_Value.
        EngineHost.Type(set + "Text_YinYue/Slider", "0.3");
        EngineHost.Type(set + "Text_YinXiao/Slider", "0.6");
        Assert.Equal(0.3f, AudioManager.ins.BgVolume);
        Assert.Equal(0.6f, AudioManager.ins.effectVolume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Setting_Volume_Value"));
        bool effect = AudioManager.ins.playSoundEffect;
        // The effect toggle flips playSoundEffect from whatever it was before the click.
        EngineHost.Click(set + "Text_YinXiao/Toggle_Effect");
        Assert.Equal(!effect, AudioManager.ins.playSoundEffect);
        int big = PlayerPrefs.GetInt("Setting_ChuPaiFanDa");
        EngineHost.Click(set + "Toggle");
        // The pref is toggled between 0 and 1, so after one click it reads 1 minus its old value.
        Assert.Equal(1 - big, PlayerPrefs.GetInt("Setting_ChuPaiFanDa"));

        EngineHost.Click(set + "ToggleGroup/Toggle3");
        // One frame passes so the old music object, destroyed at the frame's end, is gone before
        // the null check. Music children are named Audio: followed by the clip.
        EngineHost.Frame();
        Assert.NotNull(At("BgMusic/Audio:120_bgmusic"));
        Assert.Null(At("BgMusic/Audio:101_lobby_bg"));
        EngineHost.Click(set + "Text_YinYue/Toggle_BG");
        EngineHost.Frame();
        // Turning music off removes every child of BgMusic. Turning it on again restores the
        // chosen clip, not the lobby default.
        Assert.Equal(0, At("BgMusic").transform.childCount);
        EngineHost.Click(set + "Text_YinYue/Toggle_BG");
        Assert.NotNull(At("BgMusic/Audio:120_bgmusic"));

        // The phone's file picker answers through GameCenter, as the native side does.
        GameObject.Find("GameCenter").SendMessage("OnNative2UnitySelectMusicFile", "/sdcard/Music/a.wav");
        Assert.Equal("请选择MP3音频文件", Tip());
        GameObject.Find("GameCenter").SendMessage("OnNative2UnitySelectMusicFile", "/sdcard/Music/song.mp3");
        Assert.Equal("song.mp3", Game.Text(set + "ToggleGroup/Toggle5/Label"));
        EngineHost.Click(v + "Button_Close");
        Wait(() => At(Ui + "lobbysetting") == null, "closed");
        Open("bottom/systemset", "lobbysetting");
        // After a reopen, the local-file choice, its name and the 0.3 music volume must all be
        // restored.
        Assert.True(IsOn(set + "ToggleGroup/Toggle5"));
        Assert.Equal("song.mp3", Game.Text(set + "ToggleGroup/Toggle5/Label"));
        Assert.Equal(0.3f, GameObject.Find(set + "Text_YinYue/Slider").GetComponent<UnityEngine.UI.Slider>().value);

        EngineHost.Click(v + "ToggleGroup/Toggle_WanFa");
        EngineHost.Click(v + "ViewGroup_WanFa/toggroup/fan");
        Assert.NotNull(At(v + "ViewGroup_WanFa/view/fanview"));

        EngineHost.Click(v + "ToggleGroup/Toggle_FanKui");
        // Feedback goes over the lobby socket, so the test waits for it to be online before
        // sending.
        Wait(() => Game.Online(server), "lobby socket");
        EngineHost.Type(v + "ViewGroup_FanKui/InputField", "牌桌很好");
        EngineHost.Click(v + "ViewGroup_FanKui/Button_Send");
        Wait(() => Tip() == "发送成功！", "feedback reply");
        // A successful send empties the input field.
        Assert.Equal("", GameObject.Find(v + "ViewGroup_FanKui/InputField").GetComponent<UnityEngine.UI.InputField>().text);

        // The next start (a new AudioManager) takes the saved volumes before any music plays.
        Game.Start(server.BaseUrl, () =>
        {
            // Runs inside Game.Start before the new client starts, so the new AudioManager reads
            // these saved values as it starts.
            PlayerPrefs.SetFloat("Setting_Volume_Value", 0.3f);
            PlayerPrefs.SetFloat("Setting_EffectVolume_Value", 0.6f);
        });
        Assert.Equal(0.3f, AudioManager.ins.BgVolume);
        Assert.Equal(0.6f, AudioManager.ins.effectVolume);
    }

    static void Close(string panel, string button)
    {
        // Clicks the close button and waits until At no longer finds the active panel.
        EngineHost.Click(Ui + panel + "/" + button);
        Wait(() => At(Ui + panel) == null, panel + " closed");
    }

    /// <summary>
    /// A missing sprite gives null instead of throwing.
    /// </summary>
    static string SpriteOf(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Image>().sprite?.name;

    [Fact]
    public void AnnouncementsProfileAndShareShowTheServersDataAndClose()
    {
        // The announcements bundle as the game ships its bundles: byte-scrambled (Loader unscrambles it).
        byte[] bundle = new byte[1024];
        // The buffer is 1024 bytes starting with the UnityFS header and is otherwise left zeroed.
        System.Text.Encoding.ASCII.GetBytes("UnityFS").CopyTo(bundle, 0);
        string file = Application.dataPath + "/StreamingAssets/ui/prefabs/announcepanel.assetbundle";
        // Creates any missing folders on the path; it does not fail when they already exist.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The bytes pass through Common.handleBundleByte before writing. The file is written
        // before Game.Lobby, so it is in place when the panel loads.
        File.WriteAllBytes(file, Common.handleBundleByte(bundle));
        using var server = Game.Lobby("lp_show");
        Open("bottom/notice", "announcepanel");
        string rows = Ui + "announcepanel/Image_BG/Scroll View/Viewport/Content";
        // The server returns one announcement, and its title and content are read from that single
        // row.
        Wait(() => Rows(rows).Length == 1, "announcements");
        Assert.Equal("公告", Game.TextOf(Rows(rows)[0], "Text_Title"));
        Assert.Equal("本游戏仅为休闲娱乐使用 请勿作他用", Game.TextOf(Rows(rows)[0], "Text_Content"));
        Close("announcepanel", "Image_BG/Button_Close");

        Open("namebg/headMask/headImage", "roleinfo");
        string r = Ui + "roleinfo/";
        // The profile fills asynchronously, so the name is awaited before the other fields are
        // checked. For a new account it shows 10 gems and zero games.
        Wait(() => Game.Text(r + "rolename") == "lp_show", "profile");
        Assert.Equal("ID: " + Role("uid"), Game.Text(r + "idtext"));
        Assert.Equal("10", Game.Text(r + "gemtext"));
        Assert.Equal("胜率: 0%", Game.Text(r + "wintext"));
        Assert.Equal("总局数: 0", Game.Text(r + "infotext"));
        Close("roleinfo", "bg/closebtn");

        Open("bottom/share", "sharepoppanel");
        string sh = Ui + "sharepoppanel/";
        // The QR button's sprite is named after the uid once the picture has loaded.
        Wait(() => SpriteOf(sh + "FirstPanel/Button_QRCode") == Role("uid").ToString(), "QR code picture");
        // Clicking the QR code hides the first panel and shows the second with the same picture.
        EngineHost.Click(sh + "FirstPanel/Button_QRCode");
        Assert.Null(At(sh + "FirstPanel"));
        Assert.Equal(Role("uid").ToString(), SpriteOf(sh + "SecendPanel/Button"));
        // The native share result "ok" is what triggers the reward tip.
        GameObject.Find("GameCenter").SendMessage("OnNative2UnityWechatShare", "ok");
        Wait(() => Tip() == "分享成功，获得1元宝", "share reward");
        Close("sharepoppanel", "SecendPanel/Button");
    }

    [Fact]
    public void RealNamePanelRefusesAnEmptyNameAndABadIdThenSendsAGoodOneAndCloses()
    {
        // With RealNameRequired set, the panel opens by itself after login, so no Open is used.
        using var server = Game.Lobby("lp_real", s => s.RealNameRequired = true);
        Wait(() => At(Ui + "identifypanel") != null, "real-name panel");
        EngineHost.Frame();
        string p = Ui + "identifypanel/";
        // The checks run in order: an empty name is refused first, then an ID of the wrong length.
        // Only a valid pair is sent, after which the panel closes.
        EngineHost.Click(p + "Button_OK");
        Assert.Equal("请输入正确的姓名", Tip());
        EngineHost.Type(p + "InputField_Name", "张三");
        EngineHost.Type(p + "InputField_IdebtityCard", "11010119900307");
        EngineHost.Click(p + "Button_OK");
        Assert.Equal("请输入正确的身份证号", Tip());
        EngineHost.Type(p + "InputField_IdebtityCard", "110101199003078888");
        EngineHost.Click(p + "Button_OK");
        Wait(() => At(Ui + "identifypanel") == null && Tip() == "实名认证成功", "sent and closed");
    }

    /// <summary>A finished game of the player with three bots (the stand-in's control/record): one score row per round.</summary>
    static string Played(GameServer.GameServerHost server, params int[][] rounds)
    {
        // Builds an array of rounds, each a list of the four seat scores with the player's score
        // first.
        JsonData list = new JsonData();
        list.SetJsonType(JsonType.Array);
        foreach (int[] round in rounds) { JsonData r = new JsonData(); foreach (int n in round) r.Add(n); list.Add(r); }
        JsonData q = Json("userId", (int)Role("uid"), "gameType", 2);
        q["rounds"] = list;
        // Posts for the client's uid with gameType 2 and returns the new recordId, which no test
        // here uses.
        return (string)Post(server, "control/record", q)["recordId"];
    }

    [Fact]
    public void PhoneBillContestShowsRanksRulesAndTakesAMatchingPhoneNumber()
    {
        using var server = Game.Lobby("lp_fee");
        // One round where the player scores 8 puts them in today's ranking with 8 points.
        Played(server, new[] { 8, -8, 0, 0 });
        Open("roomop/huafeirank", "huafeisaipanel");
        string p = Ui + "huafeisaipanel/Image_BG/", today = p + "Scroll/Scroll_Today/Viewport/Content", rule = p + "Scroll/Scroll_Rule/Viewport/Content";
        Wait(() => Rows(today).Length == 1, "today's ranks");
        Assert.Equal(new[] { "lp_fee", "8", "a" }, new[] { "Text_Name", "Text_FenNum", "Text_Index" }.Select(t => Game.TextOf(Rows(today)[0], t)));
        // The tomorrow tab replaces the today scroll rather than overlaying it.
        EngineHost.Click(p + "ToggleGroup/Toggle_Tomorrow");
        Assert.NotNull(At(p + "Scroll/Scroll_Tomorrow"));
        Assert.Null(At(p + "Scroll/Scroll_Today"));

        EngineHost.Click(p + "ToggleGroup/Toggle_Rule");
        // The rules list has 3 rows. The third row's second child holds one prize line split
        // across a left and a right text.
        Wait(() => Rows(rule).Length == 3, "rules");
        Assert.Equal("每日对局积分排名前十的玩家可获得奖励\n奖励次日发放", Game.TextOf(Rows(rule)[0], "Text"));
        GameObject prizes = Rows(rule)[2];
        Assert.Equal("奖励", Game.TextOf(prizes, "Text"));
        Assert.Equal("第1名:50话费", Game.TextOf(prizes.transform.GetChild(1).gameObject, "Text_Left") + Game.TextOf(prizes.transform.GetChild(1).gameObject, "Text_Right"));

        // The phone form is created inside the rules content, so it is reached through the rule
        // path.
        string form = rule + "/Image_BG_Rule_Phone(Clone)/";
        EngineHost.Type(form + "InputField_Phone1", "13800138000");
        EngineHost.Type(form + "InputField_Phone2", "13800138001");
        EngineHost.Click(form + "Button_OK");
        // Mismatched numbers are refused on the client. After the second field matches, the server
        // reply shows the tip and the number appears in the form's text.
        Assert.Equal("两次输入的号码不一致", Tip());
        EngineHost.Type(form + "InputField_Phone2", "13800138000");
        EngineHost.Click(form + "Button_OK");
        Wait(() => Tip() == "手机号绑定成功", "phone registered");
        Assert.Contains("13800138000", Game.Text(form + "Text(Clone)"));
        Close("huafeisaipanel", "Image_BG/Button_Close");
    }

    static void Press(GameObject row, string button) => EngineHost.Click(row.transform.Find(button).gameObject);

    [Fact]
    public void MyRoomsListsEntersShowsTheFullRoomTipAndDismissesAfterTheConfirm()
    {
        using var server = Game.Lobby("lp_rooms");
        // Entering by a row takes the room info that the lobby's current-room lookup keeps.
        Wait(() => Game.Field("RoleManager.ins.createRoominfo") != null, "the current-room lookup");
        // Three rooms are created in order; the list is expected to show them in the same order.
        int gone = Game.NewRoom(server, Me(), 1), full = Game.NewRoom(server, Me(), 2), mine = Game.NewRoom(server, Me(), 1);
        // Four clients are seated in the middle room to fill it. The finally block disposes their
        // sockets even if an assertion fails.
        List<TcpClient> others = Game.SitDown(server, full, 4);
        try
        {
            // The test polls the server's getGamePort answer for this room until it returns 2.
            Wait(() => (int)Post(server, "game/getGamePort", Json("uid", Me()["uid"], "token", Me()["token"], "roomNo", full))["result"] == 2, "seated");
            Open("roomop/myroom", "myroom");
            string list = Ui + "myroom/ScrollView/Viewport/Content";
            // Waiting for the third row's room number keeps the test from reading rows before they
            // are filled.
            Wait(() => Rows(list).Length == 3 && Game.TextOf(Rows(list)[2], "roomnum") != "", "my rooms");
            Assert.Equal(new[] { gone.ToString(), full.ToString(), mine.ToString() }, Rows(list).Select(r => Game.TextOf(r, "roomnum")));
            Assert.Equal("4", Game.TextOf(Rows(list)[1], "playernum"));
            Press(Rows(list)[1], "yaoqing");
            Assert.Equal("房间人数已满", Tip());

            // Row 0 is dismissed only after the confirm popup's OK. The popup must then be gone
            // and the list down to two rows.
            Press(Rows(list)[0], "jiesan");
            string pop = "lobbyCanvas/uiLayer/popwindowsmallpanel(Clone)/Image_BG/";
            Assert.Equal("是否解散房间？", Game.Text(pop + "Text_Content"));
            EngineHost.Frame();
            EngineHost.Click(pop + "Button_OK");
            Wait(() => Rows(list).Length == 2 && Tip() == "房间已解散", "dismissed");
            Assert.Null(At("lobbyCanvas/uiLayer/popwindowsmallpanel(Clone)"));

            // After the dismissal, row 0 is the full room, which only shows the tip, and row 1 is
            // the player's own room, which enters.
            EngineHost.Click(Rows(list)[0]);
            Wait(() => Tip() == "房间人数已满", "full room");
            EngineHost.Click(Rows(list)[1]);
            Assert.True(Game.Until(InRoom));
        }
        finally { foreach (TcpClient c in others) c.Dispose(); }
    }

    [Fact]
    public void RecordsListDeleteExplainerRoundDetailWithTotalsAndReplay()
    {
        using var server = Game.Lobby("lp_rec");
        // The first game has rounds scoring 8 and -2 for the player, and the second game one round
        // of 3.
        Played(server, new[] { 8, -8, 0, 0 }, new[] { -2, 0, 2, 0 });
        Played(server, new[] { 3, -1, -1, -1 });
        // The join panel, closed by its button, must not leave its pooled UIData to two later panels (records, explainer).
        Open("roomop/join", "joinroom");
        // Closes the join panel by its own button before records and the explainer are opened.
        Close("joinroom", "Buttonclose");

        Open("bottom/zhanji", "zhanji");
        string list = Ui + "zhanji/ScrollView/Viewport/Content";
        Wait(() => Rows(list).Length == 2 && Game.TextOf(Rows(list)[1], "jiafen") != "", "records");
        // The list is newest first: the second game scores 3, and the first scores 8 - 2 = 6.
        Assert.Equal(new[] { "3", "6" }, Rows(list).Select(r => Game.TextOf(r, "jiafen")));
        Wait(() => SpriteOf(list + "/zhanjiitem(Clone)/heads/head2") == "player_2", "heads");
        Assert.Equal("player_1", SpriteOf(list + "/zhanjiitem(Clone)/heads/head1"));

        // The help button opens the explainer, which is closed again before the records are used.
        EngineHost.Click(Ui + "zhanji/helpbtn");
        Wait(() => At(Ui + "privateroom") != null, "explainer");
        EngineHost.Frame();
        Close("privateroom", "bg/close");

        // Deleting row 0 removes the 3-point game after a confirm, leaving the 6-point one.
        Press(Rows(list)[0], "buttonclose");
        string pop = "lobbyCanvas/uiLayer/popwindowsmallpanel(Clone)/Image_BG/";
        Assert.Equal("删除战绩将无法恢复，是否删除？", Game.Text(pop + "Text_Content"));
        EngineHost.Frame();
        EngineHost.Click(pop + "Button_OK");
        Wait(() => Rows(list).Length == 1 && Tip() == "删除成功", "deleted");

        EngineHost.Click(Rows(list)[0]);
        Wait(() => At(Ui + "liushui") != null, "round detail");
        string rows = Ui + "liushui/ScrollView/Viewport/Content";
        // The detail has a totals row then one row per round. The wait ends when the last row is
        // round 2.
        Wait(() => Rows(rows).Length == 3 && Game.TextOf(Rows(rows)[2], "num") == "2", "rounds");
        // Reads one cell per seat from the children whose names start with liushuiheaditem.
        string[] Cells(GameObject row, string field) => row.transform.Cast<Transform>().Where(c => c.name.StartsWith("liushuiheaditem"))
            .Select(c => Game.TextOf(c.gameObject, field)).ToArray();
        Assert.Equal(new[] { "lp_rec", "机器人1", "机器人2", "机器人3" }, Cells(Rows(rows)[0], "nametxt"));
        // Totals are sums over the two rounds: 8 - 2 = 6, -8 + 0 = -8, 0 + 2 = 2 and 0 + 0 = 0.
        Assert.Equal(new[] { "6", "-8", "2", "0" }, Cells(Rows(rows)[0], "jianfen"));
        Assert.Equal(new[] { "-2", "0", "2", "0" }, Cells(Rows(rows)[2], "jianfen"));
        Close("liushui", "bg/close");
        // The records panel closes through its own button and must be gone before it is reopened.
        EngineHost.Click(Ui + "zhanji/shouhui");
        Wait(() => At(Ui + "zhanji") == null, "records closed");

        Open("bottom/zhanji", "zhanji");
        Wait(() => Rows(list).Length == 1, "records again");
        EngineHost.Frame();
        EngineHost.Click(Rows(list)[0]);
        Wait(() => Rows(rows).Length == 3 && Game.TextOf(Rows(rows)[1], "num") == "1", "rounds again");
        // Replaying row 1, round 1, enters the room in playback mode with currrentIndex set to 1.
        Press(Rows(rows)[1], "btn_replay");
        Assert.True(Game.Until(InRoom));
        Assert.True((bool)Game.Field("PlaybackManager.Ins.isPlaybackMode"));
        Assert.Equal(1, (int)Game.Field("PlaybackManager.Ins.currrentIndex"));
    }
}
