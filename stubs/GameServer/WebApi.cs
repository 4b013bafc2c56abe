// Stands in for the game's web API (Common.server_ip + PhpConst paths): each POST carries a raw UTF-8 JSON body and
// gets a JSON reply with result (0 = success) and msg, its fields typed as the client's classes declare them.
// Also serves uploaded voices back (GET voice/N), the players' QR code pictures (GET share/qrcode/UID.png) and the
// control path (control/send, control/mail, control/record, control/state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LitJson;
using protobean;

namespace GameServer
{
    public sealed partial class GameServerHost
    {
        /// <summary>When true, a login asks the client to do the real-name check (IdentifyPanel) until it is done.</summary>
        public bool RealNameRequired { get; set; }
        /// <summary>The pay switch account/config sends (pay.isCanPay); the payment itself always answers unpaid.</summary>
        public bool PayOpen { get; set; }

        void ServeHttp(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
            string body;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            string reply;
            int status = 200;
            string type = "application/json; charset=utf-8";
            byte[] picture = null;
            try
            {
                lock (Gate)
                {
                    if (path.StartsWith("voice/") && path != "voice/upload_voice")
                    {
                        string id = path.Substring(6);
                        if (voices.ContainsKey(id)) { reply = voices[id]; type = "text/plain; charset=utf-8"; }
                        else { reply = "not found"; status = 404; }
                    }
                    else if (path.StartsWith("share/qrcode/")) { picture = BlankPng(198); reply = ""; type = "image/png"; }
                    else if (path == "control/state") reply = ControlState().ToJson();
                    else
                    {
                        JsonData req = string.IsNullOrWhiteSpace(body) ? O() : JsonMapper.ToObject(body);
                        JsonData res = Route(path, req);
                        if (res == null) { res = Fail(404, "unknown path " + path); status = 404; }
                        reply = res.ToJson();
                    }
                }
            }
            catch (Exception e)
            {
                reply = Fail(500, e.Message).ToJson();
                status = 500;
            }
            byte[] bytes = picture ?? Encoding.UTF8.GetBytes(reply);
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        JsonData Route(string path, JsonData q)
        {
            switch (path)
            {
                case "account/config": return Config(q);
                case "account/create/createAccount": return Register(q);
                case "account/create/createGuest": return Guest(q);
                case "account/login": return Login(q);
                case "account/realName/index": return RealName(q);
                case "control/send": return ControlSend(q);
                case "control/mail": return ControlMail(q);
                case "control/record": return ControlRecord(q);
                case "activity/get_announcement":
                    return Ok("list", announcements.Select(p => O("title", p.Key, "content", p.Value)),
                        "announcement", O("content", announcements.Count > 0 ? announcements[0].Value : ""));
            }
            Account a = Auth(q);
            if (a == null) return Fail(100, "token错误，请重新登录");
            switch (path)
            {
                case "account/get_myself_info": return Ok("data", AccountInfo(a));
                case "account/get_uinfo":
                    {
                        Account t = accounts.ContainsKey(I(q, "tuid")) ? accounts[I(q, "tuid")] : null;
                        if (t == null) return Fail(1, "玩家不存在");
                        JsonData d = AccountInfo(t);
                        return d;
                    }
                case "account/setPromotionCode": return PromotionCode(a, q);
                case "account/record": return S(q, "recordId") == "" ? RecordList(a) : RecordDetail(a, S(q, "recordId"));
                case "account/record/del_record": return DeleteRecords(a, q);
                case "account/record/playback_data": return PlaybackData(a, q);
                case "proom/createroom": return CreateRoom(a, q);
                case "proom/getMyRoomList":
                    return Ok("room", rooms.Values.Where(r => r.Owner == a.Uid && !r.Finished).Select(r => r.ListItem()));
                case "proom/getCurrentRoom":
                    {
                        Room r = rooms.Values.FirstOrDefault(x => x.Round > 0 && !x.Finished && x.SeatOf(a.Uid) >= 0);
                        return r == null ? Ok() : Ok("roomNo", r.Rid);
                    }
                case "proom/dismiss": return Dismiss(a, q);
                case "game/getGamePort":
                    {
                        Room r = rooms.ContainsKey(I(q, "roomNo")) ? rooms[I(q, "roomNo")] : null;
                        if (r == null || r.Finished) return Fail(1, "房间不存在");
                        if (r.SeatOf(a.Uid) < 0 && r.FreeSeat() < 0) return Fail(2, "房间人数已满");
                        return Ok("ip", "127.0.0.1", "port", RoomPort);
                    }
                case "mall/get_products":
                    return Ok("products", products.Where(p => p.Cid == S(q, "cid")).Select(p => O("pid", p.Pid, "cid", p.Cid, "name", p.Name,
                        "showStats", p.ShowStats, "description", p.Desc, "price", p.Price, "icon", "", "gems", p.Gems, "status", "1")));
                case "mall/buy_products": return BuyProducts(a, q);
                case "mall/buy_gems":
                case "pay/iosOrder":
                case "pay/iosPay":
                    return Fail(1, "支付未完成");
                case "mail/get_mails":
                    return Ok("list", a.Mails.Select(m => O("mid", m.Mid.ToString(), "suid", "0", "ruid", a.Uid.ToString(), "mtitle", m.Title,
                        "mtext", m.Text, "mstatus", m.Status, "mtype", "system", "mdatetime", m.Time.ToString("yyyy-MM-dd HH:mm"),
                        "addtion", m.Status == 0 && (m.Gem > 0 || m.Horn > 0) ? O("gem", m.Gem, "prop_7", m.Horn) : V(""))));
                case "mail/del_mail":
                    {
                        JsonData ids = JsonMapper.ToObject(S(q, "mids") == "" ? "[]" : S(q, "mids"));
                        HashSet<string> del = new HashSet<string>();
                        foreach (JsonData id in ids) del.Add(id.IsString ? (string)id : id.ToJson());
                        int n = a.Mails.RemoveAll(m => del.Contains(m.Mid.ToString()));
                        return n > 0 ? Ok("msg", "删除成功") : Fail(1, "邮件不存在");
                    }
                case "mail/get_reward":
                    {
                        Mail m = a.Mails.FirstOrDefault(x => x.Mid.ToString() == S(q, "mid"));
                        if (m == null || m.Status != 0 || (m.Gem == 0 && m.Horn == 0)) return Fail(1, "没有可领取的附件");
                        m.Status = 3;
                        a.Gem += m.Gem;
                        a.Prop[7] += m.Horn;
                        return Ok("msg", "领取成功", "gem", a.Gem, "prop", Props(a));
                    }
                case "mall/telfee_exchange/telfee_rank":
                    return Ok("todayRank", accounts.Values.Where(x => x.Games > 0).OrderByDescending(x => x.Score).Take(20)
                        .Select(x => O("nick", x.Nick, "Score", x.Score, "icon", x.Icon)), "yesterdayRank", A(new object[0]));
                case "mall/telfee_exchange/telfee_game_award":
                case "mall/telfee_exchange":
                    return TelFee(a, q);
                case "share/share/createQuickMark": return Ok("imgUrl", BaseUrl + "share/qrcode/" + a.Uid + ".png");
                case "share/share/share_success":
                    if (a.LastShareReward.Date == DateTime.Now.Date) return Ok("msg", "分享成功");
                    a.LastShareReward = DateTime.Now;
                    a.Gem += 1;
                    return Ok("msg", "分享成功，获得1元宝", "gem", a.Gem);
                case "voice/upload_voice": return UploadVoice(a, q);
            }
            return null;
        }

        /// <summary>The player's QR code picture: no QR encoder here, so a blank (white) PNG of that size.</summary>
        static byte[] BlankPng(int size)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            MemoryStream rows = new MemoryStream();
            using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(rows, System.IO.Compression.CompressionLevel.Fastest, true))
                for (int y = 0; y < size; y++) { z.WriteByte(0); for (int x = 0; x < (size + 7) / 8; x++) z.WriteByte(0xFF); }
            byte[] header = new byte[13];
            header[2] = (byte)(size >> 8); header[3] = (byte)size; header[6] = (byte)(size >> 8); header[7] = (byte)size; header[8] = 1;
            foreach (KeyValuePair<string, byte[]> chunk in new[] { new KeyValuePair<string, byte[]>("IHDR", header),
                new KeyValuePair<string, byte[]>("IDAT", rows.ToArray()), new KeyValuePair<string, byte[]>("IEND", new byte[0]) })
            {
                byte[] body = Encoding.ASCII.GetBytes(chunk.Key).Concat(chunk.Value).ToArray();
                uint crc = 0xFFFFFFFF;
                foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
                png.Write(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(chunk.Value.Length)));
                png.Write(body);
                png.Write(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder((int)~crc)));
            }
            return png.ToArray();
        }

        /// <summary>The account a request's uid and token belong to, or null.</summary>
        Account Auth(JsonData q)
        {
            Account a;
            if (!accounts.TryGetValue(I(q, "uid"), out a) || a.Token == "" || a.Token != S(q, "token")) return null;
            return a;
        }

        JsonData Config(JsonData q)
        {
            bool current = S(q, "version") == CurrentVersion;
            return Ok("isUsed", current, "downloadUrl", current ? "" : BaseUrl + "download",
                "msg", current ? "" : "当前版本过旧，请下载新版本", "ios", O("iosCheck", "0"),
                "room", O("isFree", true), "pay", O("isCanPay", PayOpen));
        }

        JsonData Register(JsonData q)
        {
            string name = S(q, "account"), pwd = S(q, "password");
            if (name == "" || pwd == "") return Fail(1, "账号和密码不能为空");
            if (FindByName(name) != null) return Fail(2, "账号已存在");
            Account a = NewAccount(name, pwd, name, "reg");
            a.Did = S(q, "did");
            return Ok("msg", "注册成功", "account", a.Name, "password", pwd, "uid", a.Uid.ToString());
        }

        JsonData Guest(JsonData q)
        {
            string pwd = Rnd.Next(100000, 999999).ToString();
            Account a = NewAccount(null, pwd, S(q, "nick") == "" ? "游客" : S(q, "nick"), "yzx");
            a.Did = S(q, "did");
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok("uid", a.Uid.ToString(), "uuid", a.Uid.ToString(), "did", a.Did, "password", pwd, "createtime", now, "dateline", now, "msg", "");
        }

        JsonData Login(JsonData q)
        {
            Account a;
            string type = S(q, "type");
            if (type == "wechat")
            {
                // No WeChat here: a code or a stored openid/access_token pair stands for the WeChat user.
                string code = S(q, "code"), openid = S(q, "openid");
                a = accounts.Values.FirstOrDefault(x => x.Type == "wechat" && ((openid != "" && x.OpenId == openid && x.WxToken == S(q, "access_token")) || (code != "" && x.Did == "wx:" + code)));
                if (a == null && code == "") return Fail(3, "微信授权失败，请重新登录");
                if (a == null)
                {
                    a = NewAccount(null, "", "微信用户" + nextUid % 1000, "wechat");
                    a.Did = "wx:" + code;
                    a.OpenId = "o" + Guid.NewGuid().ToString("N").Substring(0, 16);
                }
                a.WxToken = Guid.NewGuid().ToString("N");
            }
            else
            {
                a = FindByName(S(q, "account"));
                if (a == null || a.Type == "wechat") return Fail(1, "账号不存在");
                if (a.Password != S(q, "password")) return Fail(2, "密码错误");
            }
            a.Token = Guid.NewGuid().ToString("N");
            JsonData gift = O();
            for (int i = 1; i <= 7; i++) gift["gift_" + i] = 0;
            return Ok("msg", "登录成功", "uid", a.Uid, "uuid", a.Uid.ToString(), "account", a.Name, "nick", a.Nick, "sex", a.Sex,
                "userinfo", "", "area", "", "contact", "", "oneselfProCode", a.OwnProCode, "inviterProCode", a.InviterProCode,
                "icon", a.Icon, "type", a.Type, "modify_pw", "0", "status", "1", "coin", a.Coin, "gem", a.Gem, "charm", 0, "level", 1,
                "accu", 0, "telfee", 0, "bank", 0, "wins", a.Wins, "faileds", (a.Games - a.Wins).ToString(), "fails", a.Games - a.Wins,
                "gift", gift, "prop", Props(a), "token", a.Token, "did", a.Did, "imip", "http://127.0.0.1:" + LobbyPort,
                "unread", O("unread_1", a.Mails.Count(m => m.Status == 0), "unread_2", 0, "unread_3", 0, "unread_4", 0),
                "access_token", a.WxToken, "openid", a.OpenId,
                "isRealNameCheck", a.RealName != "" ? 1 : 0, "isRealNameChecked", RealNameRequired ? 1 : 0);
        }

        JsonData AccountInfo(Account a)
        {
            return Ok("uid", a.Uid, "nick", a.Nick, "sex", a.Sex, "area", "", "icon", a.Icon, "contact", a.Phone, "userinfo", "",
                "dateline", a.Created.ToString("yyyy-MM-dd"), "coin", a.Coin.ToString(), "gem", a.Gem.ToString(), "accu", 0, "telfee", 0,
                "wins", a.Wins, "totalGames", a.Games, "winRate", (a.Games == 0 ? 0 : a.Wins * 100 / a.Games) + "%", "faileds", a.Games - a.Wins,
                "gift", "", "vt", 0, "charm", 0, "createtime", a.Created.ToString("yyyy-MM-dd HH:mm:ss"), "vername", "", "account", a.Name);
        }

        JsonData RealName(JsonData q)
        {
            Account a;
            if (!accounts.TryGetValue(I(q, "uid"), out a)) return Fail(1, "玩家不存在");
            if (S(q, "name") == "" || S(q, "idCard").Length != 18) return Fail(2, "请输入正确的姓名和身份证号");
            a.RealName = S(q, "name");
            a.IdCard = S(q, "idCard");
            return Ok("msg", "实名认证成功");
        }

        JsonData PromotionCode(Account a, JsonData q)
        {
            string code = S(q, "proCode");
            if (a.InviterProCode != "") return Fail(1, "已绑定推荐码");
            Account owner = accounts.Values.FirstOrDefault(x => x.OwnProCode == code);
            if (owner == null || owner == a) return Fail(2, "推荐码不存在");
            a.InviterProCode = code;
            return Ok("proCode", code, "gem", a.Gem, "msg", "绑定成功");
        }

        JsonData BuyProducts(Account a, JsonData q)
        {
            Product p = products.FirstOrDefault(x => x.Pid == S(q, "pid") && x.Cid == "2");
            int n = I(q, "number");
            if (p == null || n < 1) return Fail(1, "商品不存在");
            int cost = int.Parse(p.Price) * n;
            if (a.Gem < cost) return Fail(2, "元宝不足");
            a.Gem -= cost;
            a.Prop[p.PropId] += n * (p.Pid == "202" ? 10 : 1);
            SyncProp(a, p.PropId);
            return Ok("msg", "购买成功", "prop", Props(a), "gem", a.Gem, "coin", a.Coin);
        }

        JsonData TelFee(Account a, JsonData q)
        {
            if (S(q, "phone") != "" || S(q, "verifyPhone") != "")
            {
                string p = S(q, "phone");
                if (p != S(q, "verifyPhone")) return Fail(1, "两次输入的号码不一致");
                if (p.Length != 11 || !p.All(char.IsDigit)) return Fail(2, "请输入正确的手机号码");
                a.Phone = p;
                return Ok("msg", "手机号绑定成功", "gem", a.Gem);
            }
            JsonData list = O();
            int[] fee = { 50, 30, 10 };
            for (int i = 0; i < fee.Length; i++) list["第" + (i + 1) + "名"] = O("telfee", fee[i], "gem", 0, "coin", 0);
            list["第4-10名"] = O("telfee", 0, "gem", 10, "coin", 0);
            return Ok("data", O("telfee_rule", "每日对局积分排名前十的玩家可获得奖励T奖励次日发放", "phone", a.Phone, "list", list));
        }

        JsonData UploadVoice(Account a, JsonData q)
        {
            string id = (nextVoice++).ToString();
            voices[id] = S(q, "data");
            string url = BaseUrl + "voice/" + id;
            Room r;
            if (rooms.TryGetValue(I(q, "roomId"), out r) && r.SeatOf(a.Uid) >= 0)
            {
                double t;
                double.TryParse(S(q, "voiceTime"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out t);
                r.Broadcast((int)ROOM_MSG_ID.S2C_BroadUserVoice, new protobean.ProStcBroadUserVoice { Uid = a.Uid, SeatId = r.SeatOf(a.Uid), VoiceUrl = url, VoiceTime = (int)Math.Ceiling(t) });
            }
            return Ok("url", url);
        }

        // ---- records ----

        JsonData RecordList(Account a)
        {
            List<JsonData> list = new List<JsonData>();
            foreach (Record r in records.Values.OrderByDescending(x => x.Time))
            {
                int seat = Array.IndexOf(r.Uids, a.Uid);
                if (seat < 0 || r.Done == 0 || a.HiddenRecords.Contains(r.Id)) continue;
                list.Add(O("icon", r.Icons, "roomType", r.GameType, "decordTime", r.Time.ToString("yyyy-MM-dd HH:mm"),
                    "num", (int)r.Rounds.Take(r.Done).Sum(x => x[seat]), "recordId", r.Id));
            }
            return Ok("list", list);
        }

        JsonData RecordDetail(Account a, string id)
        {
            Record r;
            if (!records.TryGetValue(id, out r) || Array.IndexOf(r.Uids, a.Uid) < 0) return Fail(1, "战绩不存在");
            return Ok("list", r.Rounds.Take(r.Done).Select(round => A(Enumerable.Range(0, 4).Select(i =>
                O("nick", r.Nicks[i], "uid", r.Uids[i], "icon", r.Icons[i], "num", (int)round[i])))));
        }

        JsonData DeleteRecords(Account a, JsonData q)
        {
            if (S(q, "delAll") == "true")
            {
                foreach (Record r in records.Values) a.HiddenRecords.Add(r.Id);
                return Ok("msg", "删除成功");
            }
            JsonData ids = JsonMapper.ToObject(S(q, "recordId") == "" ? "[]" : S(q, "recordId"));
            int n = 0;
            foreach (JsonData id in ids)
            {
                string s = id.IsString ? (string)id : id.ToJson();
                if (records.ContainsKey(s) && a.HiddenRecords.Add(s)) n++;
            }
            return n > 0 ? Ok("msg", "删除成功") : Fail(1, "战绩不存在");
        }

        JsonData PlaybackData(Account a, JsonData q)
        {
            Record r;
            int index = I(q, "index");
            if (!records.TryGetValue(S(q, "recordId"), out r) || index < 1 || index > r.Done) return Fail(1, "回放不存在");
            Playback p = r.Playbacks[index - 1];
            int viewer = Math.Max(0, Array.IndexOf(r.Uids, a.Uid));
            JsonData users = A(Enumerable.Range(0, 4).Select(i => O("Uid", r.Uids[i], "SeatId", i, "HandCards", p.Hands[i] ?? new List<int>(),
                "CheckCard", p.Que[i], "CardChangeOut", p.Out[i] ?? new List<int>(), "CardChangeIn", p.In[i] ?? new List<int>(),
                "BuyHorseCard", 0, "BuyHorseSeat", p.HorseIndex[i] > 0 ? i : -1, "BuyHordeIndex", p.HorseIndex[i],
                "Name", r.Nicks[i], "Sex", r.Sexes[i], "Icon", r.Icons[i])));
            JsonData steps = A(p.Steps.Where(s => s.Key < 0 || s.Key == viewer)
                .Select(s => O("MsgID", s.Value.Key, "MsgData", Convert.ToBase64String(s.Value.Value))));
            return Ok("msg", "", "list", O("Steps", steps, "DealSeatId", p.DealSeat, "TableCards", p.Wall,
                "Config", r.Config, "Users", users));
        }

        // ---- rooms over the web API ----

        JsonData CreateRoom(Account a, JsonData q)
        {
            int rid;
            do rid = Rnd.Next(100000, 1000000); while (rooms.ContainsKey(rid));
            Room r = new Room(this, rid, a.Uid)
            {
                GameType = I(q, "tableType"), IsChangeCard = I(q, "isChangeCard") > 0, IsForwardCall = I(q, "isForwardCall") > 0,
                IsOneNine = I(q, "isOneNine") > 0, IsSkyEarth = I(q, "isSkyEarth") > 0, IsMenQing = I(q, "isMenQing") > 0,
                IsZhongZhang = I(q, "isZhongZhang") > 0, IsJiangDui = I(q, "isJiangDui") > 0, MaxMulti = I(q, "MaxMulti"),
                WheelMax = Math.Max(1, I(q, "WheelMax")), SelfDrawnAdd = I(q, "selfDrawnAdd"),
            };
            rooms[rid] = r;
            return Ok("rid", rid, "prop", a.Gem, "msg", "创建房间成功");
        }

        JsonData Dismiss(Account a, JsonData q)
        {
            Room r;
            int rid;
            int.TryParse(S(q, "rid"), out rid);
            if (!rooms.TryGetValue(rid, out r) || r.Finished) return Fail(1, "房间不存在");
            if (r.Owner != a.Uid) return Fail(2, "只有房主可以解散房间");
            if (r.Round > 0) return Fail(3, "牌局已开始，请在房间内发起解散");
            r.Destroy("房主已解散房间");
            return Ok("msg", "房间已解散");
        }

        // ---- control path ----

        JsonData ControlState()
        {
            return O("http", HttpPort, "lobby", LobbyPort, "room", RoomPort,
                "accounts", accounts.Values.Select(a => O("uid", a.Uid, "account", a.Name, "nick", a.Nick, "type", a.Type, "gem", a.Gem,
                    "horn", a.Prop[7], "online", conns.Any(c => !c.IsRoom && c.Uid == a.Uid))),
                "rooms", rooms.Values.Select(r => r.State()),
                "connected", conns.Where(c => c.Uid > 0).Select(c => O("socket", c.IsRoom ? "room" : "lobby", "userId", c.Uid)));
        }

        /// <summary>A finished game of the player with three bots, as a played one leaves it: its record (rounds with
        /// their scores, each with a dealt wall for the replay) and the player's games, wins and contest score.</summary>
        JsonData ControlRecord(JsonData q)
        {
            Account a;
            if (!accounts.TryGetValue(I(q, "userId"), out a)) return Fail(1, "no such user");
            Record r = new Record { Id = "0-" + DateTime.Now.Ticks, GameType = Math.Max(1, I(q, "gameType")) };
            r.Config = O("Uid", a.Uid, "Rid", 0, "GameType", r.GameType, "IsChangeCard", false, "IsForwardCall", false, "IsOneNine", false,
                "IsSkyEarth", false, "WheelMax", q["rounds"].Count, "MaxMulti", 3, "TakeoutType", 0, "TakeoutNum", 0, "TouchCardType", 0);
            for (int i = 0; i < 4; i++)
            {
                r.Uids[i] = i == 0 ? a.Uid : 90001 + i;
                r.Nicks[i] = i == 0 ? a.Nick : "机器人" + i;
                r.Sexes[i] = i == 0 ? a.Sex : i % 2 + 1;
                r.Icons[i] = r.Sexes[i].ToString();
            }
            foreach (JsonData round in q["rounds"])
            {
                long[] scores = Enumerable.Range(0, 4).Select(i => (long)(int)round[i]).ToArray();
                Playback p = new Playback { Wall = ShuffledWall() };
                for (int i = 0; i < 4; i++) p.Hands[i] = p.Wall.GetRange(i * 13, 13);
                r.Rounds.Add(scores);
                r.Playbacks.Add(p);
                a.Games++;
                if (scores[0] > 0) a.Wins++;
                a.Score += scores[0];
            }
            r.Done = r.Rounds.Count;
            records[r.Id] = r;
            return Ok("recordId", r.Id);
        }

        JsonData ControlMail(JsonData q)
        {
            Account a;
            if (!accounts.TryGetValue(I(q, "userId"), out a)) return Fail(1, "no such user");
            a.Mails.Add(new Mail { Mid = nextMid++, Title = S(q, "title"), Text = S(q, "text"), Gem = I(q, "gem"), Horn = I(q, "horn") });
            Conn c = LobbyConn(a.Uid);
            if (c != null) c.Send((int)packet.MSG_ID.SERVER_Mail, new packet.S2CMail { mailType = packet.MailType.Mail_System });
            return Ok("mid", nextMid - 1, "notified", c != null);
        }
    }
}
