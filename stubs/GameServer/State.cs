// Stands in for the game's servers' storage: accounts, tokens, mails, products, records and rooms, in memory only,
// plus the JSON helpers the web API replies are built with.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    class Account
    {
        public int Uid;
        public string Name, Password, Nick, Type, Token = "", OpenId = "", WxToken = "";
        public int Sex = 1;
        public int Gem = 10, Coin;
        public int[] Prop = new int[8];
        public string InviterProCode = "", OwnProCode = "", Phone = "", RealName = "", IdCard = "", Did = "";
        public int Wins, Games;
        public long Score;
        public DateTime Created = DateTime.Now, LastShareReward = DateTime.MinValue;
        public List<Mail> Mails = new List<Mail>();
        public HashSet<string> HiddenRecords = new HashSet<string>();
        public string Icon { get { return Sex == 2 ? "2" : "1"; } }
    }

    class Mail
    {
        public int Mid, Status, Gem, Horn;
        public string Title, Text;
        public DateTime Time = DateTime.Now;
    }

    class Product
    {
        public string Pid, Cid, Name, Desc, Price, Gems, ShowStats;
        public int PropId;
    }

    /// <summary>One room's finished and running rounds, as the record pages and the replay show them.</summary>
    class Record
    {
        public string Id;
        public int Rid, GameType, Done;
        public DateTime Time = DateTime.Now;
        public int[] Uids = new int[4];
        public string[] Nicks = new string[4], Icons = new string[4];
        public int[] Sexes = new int[4];
        public List<long[]> Rounds = new List<long[]>();
        public List<Playback> Playbacks = new List<Playback>();
        public JsonData Config;
    }

    /// <summary>One round for the replay: the deal and every message the table saw (Seat -1: every seat's view).</summary>
    class Playback
    {
        public int DealSeat;
        public List<int> Wall = new List<int>();
        public List<int>[] Hands = new List<int>[4], Out = new List<int>[4], In = new List<int>[4];
        public int[] Que = new int[4], HorseIndex = new int[4];
        public List<KeyValuePair<int, KeyValuePair<int, byte[]>>> Steps = new List<KeyValuePair<int, KeyValuePair<int, byte[]>>>();
    }

    public sealed partial class GameServerHost
    {
        readonly Dictionary<int, Account> accounts = new Dictionary<int, Account>();
        readonly List<Product> products = new List<Product>();
        readonly List<KeyValuePair<string, string>> announcements = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, Record> records = new Dictionary<string, Record>();
        readonly Dictionary<string, string> voices = new Dictionary<string, string>();
        int nextUid = 100001, nextMid = 1, nextVoice = 1;

        void SeedState()
        {
            string[] gemPacks = { "6", "12", "30", "68", "128", "328" };
            for (int i = 0; i < gemPacks.Length; i++)
            {
                int gems = int.Parse(gemPacks[i]) * 10;
                products.Add(new Product { Pid = (401 + i).ToString(), Cid = "4", Name = gems + "元宝", Desc = "元宝", Price = gemPacks[i], Gems = gems.ToString(), ShowStats = i > 3 ? "2" : (i > 1 ? "1" : "0") });
            }
            products.Add(new Product { Pid = "201", Cid = "2", Name = "喇叭", Desc = "在大厅向所有玩家喊话", Price = "2", Gems = "0", ShowStats = "0", PropId = 7 });
            products.Add(new Product { Pid = "202", Cid = "2", Name = "喇叭x10", Desc = "十个喇叭", Price = "18", Gems = "0", ShowStats = "2", PropId = 7 });
            announcements.Add(new KeyValuePair<string, string>("公告", "本游戏仅为休闲娱乐使用 请勿作他用"));
        }

        Account NewAccount(string name, string password, string nick, string type)
        {
            Account a = new Account { Uid = nextUid++, Name = name, Password = password, Nick = nick, Type = type };
            if (a.Name == null) a.Name = a.Uid.ToString();
            a.OwnProCode = "8" + a.Uid;
            a.Prop[7] = 5;
            a.Mails.Add(new Mail { Mid = nextMid++, Title = "欢迎", Text = "欢迎来到麻将，送您5元宝", Gem = 5 });
            accounts[a.Uid] = a;
            return a;
        }

        Account FindByName(string name)
        {
            foreach (Account a in accounts.Values) if (a.Name == name) return a;
            return null;
        }

        /// <summary>The 108 tiles (tile = suit*16 + rank), shuffled: a deal's wall.</summary>
        internal List<int> ShuffledWall()
        {
            List<int> wall = new List<int>();
            for (int suit = 1; suit <= 3; suit++) for (int rank = 1; rank <= 9; rank++) for (int k = 0; k < 4; k++) wall.Add(suit * 16 + rank);
            for (int i = wall.Count - 1; i > 0; i--) { int j = Rnd.Next(i + 1); int t = wall[i]; wall[i] = wall[j]; wall[j] = t; }
            return wall;
        }

        // ---- JSON helpers ----

        /// <summary>A JSON object from key/value pairs: O("result", 0, "msg", "ok").</summary>
        internal static JsonData O(params object[] kv)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Object);
            for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = V(kv[i + 1]);
            return d;
        }

        internal static JsonData A(System.Collections.IEnumerable items)
        {
            JsonData d = new JsonData();
            d.SetJsonType(JsonType.Array);
            foreach (object o in items) d.Add(V(o));
            return d;
        }

        internal static JsonData V(object v)
        {
            if (v == null) return null;
            if (v is JsonData) return (JsonData)v;
            if (v is string) return new JsonData((string)v);
            if (v is int) return new JsonData((int)v);
            if (v is long) return new JsonData((long)v);
            if (v is bool) return new JsonData((bool)v);
            if (v is double) return new JsonData((double)v);
            if (v is System.Collections.IEnumerable) return A((System.Collections.IEnumerable)v);
            return new JsonData(v.ToString());
        }

        /// <summary>A request value as a string, whether the client sent it as a string (LitJson dictionaries) or a number/bool (JsonUtility DTOs).</summary>
        internal static string S(JsonData d, string key)
        {
            if (d == null || !d.IsObject || !d.Keys.Contains(key) || d[key] == null) return "";
            JsonData v = d[key];
            return v.IsString ? (string)v : v.IsBoolean ? ((bool)v ? "true" : "false") : v.ToJson();
        }

        internal static int I(JsonData d, string key)
        {
            int n;
            return int.TryParse(S(d, key), out n) ? n : 0;
        }

        static JsonData Ok(params object[] kv)
        {
            object[] all = new object[kv.Length + 2];
            all[0] = "result";
            all[1] = 0;
            kv.CopyTo(all, 2);
            return O(all);
        }

        static JsonData Fail(int result, string msg)
        {
            return O("result", result, "msg", msg);
        }

        static JsonData Props(Account a)
        {
            JsonData d = O();
            for (int i = 1; i <= 7; i++) d["prop_" + i] = a.Prop[i];
            return d;
        }
    }
}
