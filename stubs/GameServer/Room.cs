// Stands in for the game's room (table) server: seats the clients of a room made over the web API, fills the seats
// no client takes with bots that are always ready, deals from a shuffled 108-tile wall (tile = suit*16 + rank:
// 0x11-0x19 wan, 0x21-0x29 tong, 0x31-0x39 tiao) and answers each request with the reply the client waits for.
// It applies no game rules: what a claim is worth, a settlement, a kick ... come from the control path. A claim offer
// (86, or 83's ActionList) names each claim by WaitActionType as the client's OperateValue does: 11 peng, 12 gang, 13 hu.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using protobean;

namespace GameServer
{
    class Seat
    {
        public int Uid, Sex = 1, Que, Horse, Vote = -1, LastDraw;
        public string Name, Icon = "1";
        public bool Bot, Ready, Won, Swapped;
        public Conn Conn;
        public long Coin, CoinAtRoundStart;
        public List<int> Hand = new List<int>(), Out = new List<int>(), Pengs = new List<int>(), Hus = new List<int>(), SwapOut = new List<int>();
        public List<int[]> Gangs = new List<int[]>();
        public Dictionary<int, int> PengGiver = new Dictionary<int, int>();
        public List<ProSeatWinLossRecord> Records = new List<ProSeatWinLossRecord>();
        public bool Online { get { return Bot || (Conn != null && !Conn.Closed); } }
    }

    public sealed partial class GameServerHost
    {
        internal readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        internal Dictionary<int, Account> Accounts { get { return accounts; } }
        internal Dictionary<string, Record> Records { get { return records; } }

        internal void OnRoomFrame(Conn c, int cmd, byte[] body)
        {
            if (cmd == (int)ROOM_MSG_ID.C2S_Heart)
            {
                if (AnswerHeart) c.Send((int)ROOM_MSG_ID.S2C_Heart, new ProStcHeart { TimeStamp = Parse<ProCtsHeart>(body).TimeStamp });
                return;
            }
            if (cmd == (int)ROOM_MSG_ID.C2S_Login)
            {
                ProCtsLogin m = Parse<ProCtsLogin>(body);
                Account a;
                Room r;
                if (!accounts.TryGetValue(m.uid, out a) || a.Token == "" || a.Token != m.token)
                    c.Send((int)ROOM_MSG_ID.S2C_ActionFailed, new ProStcActionFailed { ActionId = 1, FailedStr = "登录验证失败，请重新登录" });
                else if (!rooms.TryGetValue(m.tableId, out r) || r.Finished)
                    c.Send((int)ROOM_MSG_ID.S2C_ActionFailed, new ProStcActionFailed { ActionId = 1, FailedStr = "房间不存在" });
                else r.Login(c, a);
                return;
            }
            if (c.Room != null) c.Room.OnMessage(c, cmd, body);
        }
    }

    class Room
    {
        static readonly HashSet<int> replaySteps = new HashSet<int> { 83, 84, 85, 87, 88, 89, 90, 91, 97, 109, 115 };
        readonly GameServerHost host;
        public readonly int Rid, Owner;
        public int GameType, MaxMulti, WheelMax, SelfDrawnAdd;
        public bool IsChangeCard, IsForwardCall, IsOneNine, IsSkyEarth, IsMenQing, IsZhongZhang, IsJiangDui;
        readonly DateTime created = DateTime.Now;
        public readonly Seat[] Seats = new Seat[4];
        public int Round;
        public bool Playing, Finished;
        string phase = "wait";
        List<int> wall = new List<int>();
        int banker = -1, dice1, dice2, startSeat, startIndex, turn = -1;
        int lastDiscard, lastDiscardSeat = -1;
        bool claimOpen, pendingDraw;
        DateTime pendingAt, voteEnds;
        int pendingFrom, botToken, voteFire;
        readonly HashSet<int> waiting = new HashSet<int>();
        Record rec;
        Playback pb;
        readonly List<GameCountInfo> history = new List<GameCountInfo>();

        public Room(GameServerHost host, int rid, int owner)
        {
            this.host = host;
            Rid = rid;
            Owner = owner;
        }

        public int SeatOf(int uid) { return Array.FindIndex(Seats, s => s != null && !s.Bot && s.Uid == uid); }
        public int FreeSeat() { return Array.FindIndex(Seats, s => s == null || s.Bot && Round == 0 && !Playing); }
        bool Auto(int i) { return Seats[i].Bot || !Seats[i].Online; }

        string TableOther()
        {
            return GameServerHost.O("GameType", GameType, "IsChangeCard", IsChangeCard, "IsForwardCall", IsForwardCall, "IsOneNine", IsOneNine,
                "IsSkyEarth", IsSkyEarth, "IsMenQing", IsMenQing, "IsJiangDui", IsJiangDui, "IsZhongZhang", IsZhongZhang, "MaxMulti", MaxMulti,
                "Rid", Rid, "WheelMax", WheelMax, "Uid", Owner, "LeftTime", (int)Math.Max(0, (created.AddHours(12) - DateTime.Now).TotalSeconds),
                "BuyHorseTime", 0, "TouchCardType", 0).ToJson();
        }

        public JsonData ListItem()
        {
            return GameServerHost.O("tableType", GameType.ToString(), "rid", Rid.ToString(), "PlayerCount", Seats.Count(s => s != null && !s.Bot),
                "takeoutType", "", "takeoutNum", "", "isChangeCard", IsChangeCard ? "1" : "0", "isForwardCall", IsForwardCall ? "1" : "0",
                "isOneNine", IsOneNine ? "1" : "0", "isSkyEarth", IsSkyEarth ? "1" : "0", "MaxMulti", MaxMulti.ToString(),
                "WheelMax", WheelMax.ToString(), "selfDrawnAdd", SelfDrawnAdd.ToString());
        }

        public JsonData State()
        {
            return GameServerHost.O("rid", Rid, "owner", Owner, "round", Round, "wheelMax", WheelMax, "playing", Playing, "finished", Finished,
                "phase", phase, "wall", wall.Count, "dice", new[] { dice1, dice2 }, "banker", banker, "turn", turn, "lastDiscard", lastDiscard, "lastDiscardSeat", lastDiscardSeat,
                "seats", Enumerable.Range(0, 4).Select(i => Seats[i] == null ? GameServerHost.O("seat", i) : GameServerHost.O("seat", i,
                    "uid", Seats[i].Uid, "name", Seats[i].Name, "bot", Seats[i].Bot, "online", Seats[i].Online, "ready", Seats[i].Ready,
                    "hand", Seats[i].Hand, "out", Seats[i].Out, "pengs", Seats[i].Pengs, "gangs", Seats[i].Gangs.Select(g => g[0]),
                    "que", Seats[i].Que, "won", Seats[i].Won, "coin", Seats[i].Coin)));
        }

        // ---- sending ----

        void Send(int seat, int id, object msg)
        {
            Seat s = Seats[seat];
            if (s != null && s.Conn != null) s.Conn.Send(id, msg);
        }

        public void Broadcast(int id, object msg, int except = -1)
        {
            byte[] body = GameServerHost.Serialize(msg);
            if (Playing && pb != null && replaySteps.Contains(id)) pb.Steps.Add(Step(-1, id, body));
            for (int i = 0; i < 4; i++)
                if (i != except && Seats[i] != null && Seats[i].Conn != null) Seats[i].Conn.SendRaw(id, body);
        }

        static KeyValuePair<int, KeyValuePair<int, byte[]>> Step(int seat, int id, byte[] body)
        {
            return new KeyValuePair<int, KeyValuePair<int, byte[]>>(seat, new KeyValuePair<int, byte[]>(id, body));
        }

        void Failed(Conn c, int actionId, string text)
        {
            c.Send((int)ROOM_MSG_ID.S2C_ActionFailed, new ProStcActionFailed { ActionId = actionId, FailedStr = text });
        }

        /// <summary>A message from the control path: sent as is; an offer (86) makes the table wait for that seat's answer,
        /// a settlement (97) ends the round, a destroy (110) closes the room.</summary>
        public void SendControl(Conn c, int id, object msg)
        {
            int seat = SeatOf(c.Uid);
            if (seat >= 0 && id == (int)ROOM_MSG_ID.S2C_BroadWaitCard) waiting.Add(seat);
            if (seat >= 0 && Playing && pb != null && replaySteps.Contains(id)) pb.Steps.Add(Step(seat, id, GameServerHost.Serialize(msg)));
            c.Send(id, msg);
            if (seat >= 0 && id == (int)ROOM_MSG_ID.S2C_GameEnd)
            {
                ProStcGameEnd end = (ProStcGameEnd)msg;
                Seats[seat].Records.AddRange(end.Records);
                EndRound(end);
            }
            if (id == (int)ROOM_MSG_ID.S2C_BroadRoomIsDestroy && ((ProStcBroadRoomIsDestroy)msg).IsDestroy > 0) Destroy(null);
        }

        // ---- entering and leaving ----

        public void Login(Conn c, Account a)
        {
            int seat = SeatOf(a.Uid);
            bool back = seat >= 0;
            if (back)
            {
                Conn old = Seats[seat].Conn;
                if (old != null && old != c && !old.Closed)
                {
                    old.Send((int)ROOM_MSG_ID.S2C_LoginConflict, new ProStcLoginConflict());
                    old.Room = null;
                    old.Close();
                }
            }
            else
            {
                seat = FreeSeat();
                if (seat < 0) { Failed(c, 1, "房间人数已满"); return; }
                if (Seats[seat] != null) Broadcast((int)ROOM_MSG_ID.S2C_UserOut, new ProStcUserOut { Uid = Seats[seat].Uid });
                Seats[seat] = new Seat { Uid = a.Uid, Name = a.Nick, Sex = a.Sex, Icon = a.Icon };
            }
            Seats[seat].Conn = c;
            c.Uid = a.Uid;
            c.Room = this;
            c.Send((int)ROOM_MSG_ID.S2C_LoginSuccess, new ProStcLoginSuccess
            {
                tableType = GameType, changeCardTimeOut = 15, checkCardTimeOut = 10, outCardTimeOut = 15, waitCardTimeOut = 10,
                readyTimeOut = 15, baseChip = 1, takeChip = 0, readyChip = 0, tableOther = TableOther()
            });
            c.Send((int)ROOM_MSG_ID.S2C_EnterTableSuccess, Snapshot(seat));
            if (back) Broadcast((int)ROOM_MSG_ID.S2C_NetBlocking, new ProStcNetBlocking { seatId = seat, NetState = 0 }, seat);
            else Broadcast((int)ROOM_MSG_ID.S2C_UserEnter, new ProStcUserEnter { PlayerInfo = EnterInfo(seat) }, seat);
            CheckStart();
        }

        ProPlayerEnterInfo EnterInfo(int i)
        {
            Seat s = Seats[i];
            return new ProPlayerEnterInfo { Uid = s.Uid, SeatId = i, Coin = s.Coin, Sex = s.Sex, Name = s.Name, PicUrl = s.Icon, PlayerState = PlayerState(i), Extend = "" };
        }

        int PlayerState(int i)
        {
            Seat s = Seats[i];
            if (!Playing) return s.Ready ? 1 : 0;
            if (phase == "swap") return s.Swapped ? 2 : 3;
            if (phase == "que") return s.Que > 0 ? 4 : 5;
            return s.Won ? 10 : 6;
        }

        ProStcEnterTableSuccess Snapshot(int me)
        {
            ProStcEnterTableSuccess m = new ProStcEnterTableSuccess
            {
                SeatId = me, TableId = Rid, TableOther = TableOther(), TableState = Playing ? 1 : 0, VoteInfo = VoteInfo(),
                CurrentBetSeatId = turn >= 0 ? turn : Math.Max(0, lastDiscardSeat), PreBetSeatId = lastDiscardSeat, PreCard = lastDiscard,
                CardCount = Playing ? wall.Count : 0, DealSeatId = Math.Max(0, banker), CardStartSeatId = startSeat, CardStartIndex = startIndex,
                PointOne = dice1, PointTwo = dice2, CurrentGameCount = Round,
            };
            m.Records.AddRange(Seats[me].Records);
            for (int i = 0; i < 4; i++)
            {
                Seat s = Seats[i];
                if (s == null) continue;
                ProTablePlayerInfo p = new ProTablePlayerInfo
                {
                    Uid = s.Uid, SeatId = i, Coin = s.Coin, Sex = s.Sex, Name = s.Name, PicUrl = s.Icon, PlayerState = PlayerState(i),
                    IsOffline = s.Online ? 0 : 1, CheckType = s.Que, CardsCount = Playing ? s.Hand.Count : 0, Extend = "", BuyHorseCardIndex = s.Horse,
                };
                if (i == me && Playing) p.CardHands.AddRange(s.Hand);
                p.CardOut.AddRange(s.Out);
                foreach (int c in s.Pengs) { p.SelfDuiInfoList.Add(new ProSelfDuiInfo { Card = c }); p.PengInfoList.Add(new ProPengInfo { Card = c, Uid = s.PengGiver[c] }); }
                foreach (int[] g in s.Gangs) p.SelfGangInfoList.Add(new ProSelfGangInfo { Card = g[0], Uid = g[2], Type = g[1] });
                foreach (int c in s.Hus) p.SelfHuInfoList.Add(new ProSelfHuInfo { Card = c, Uid = s.Uid, Extend = "" });
                m.Users.Add(p);
            }
            return m;
        }

        DestroyVoteInfo VoteInfo()
        {
            DestroyVoteInfo v = new DestroyVoteInfo { FireUid = voteFire, CountDown = voteFire != 0 ? Math.Max(0, (int)Math.Ceiling((voteEnds - DateTime.UtcNow).TotalSeconds)) : 0 };
            for (int i = 0; i < 4; i++) if (voteFire != 0 && Seats[i] != null && Seats[i].Vote >= 0 && Seats[i].Uid != voteFire) v.voteList.Add(new VoteSeatData { SeatId = i, Agree = Seats[i].Vote });
            return v;
        }

        public void OnDisconnect(Conn c)
        {
            int seat = SeatOf(c.Uid);
            if (seat < 0 || Seats[seat].Conn != c) return;
            Seats[seat].Conn = null;
            if (!Playing && (Round == 0 || Finished)) Leave(seat);
            else
            {
                Broadcast((int)ROOM_MSG_ID.S2C_NetBlocking, new ProStcNetBlocking { seatId = seat, NetState = 1 }, seat);
                Nudge(seat);
            }
        }

        void Leave(int seat)
        {
            int uid = Seats[seat].Uid;
            Seats[seat] = null;
            Broadcast((int)ROOM_MSG_ID.S2C_UserOut, new ProStcUserOut { Uid = uid });
            if (Seats.All(s => s == null || s.Bot))
            {
                for (int i = 0; i < 4; i++) Seats[i] = null;
                if (Finished) host.rooms.Remove(Rid);
            }
        }

        public void Destroy(string tip)
        {
            if (tip != null) Broadcast((int)ROOM_MSG_ID.S2C_BroadRoomIsDestroy, new ProStcBroadRoomIsDestroy { IsDestroy = 1, TipStr = tip });
            Finished = true;
            Playing = false;
            pendingDraw = false;
            voteFire = 0;
            foreach (Seat s in Seats) if (s != null && s.Conn != null) s.Conn.Room = null;
            host.rooms.Remove(Rid);
        }

        // ---- requests ----

        public void OnMessage(Conn c, int cmd, byte[] body)
        {
            int seat = SeatOf(c.Uid);
            if (seat < 0 || Seats[seat].Conn != c) return;
            Seat s = Seats[seat];
            switch ((ROOM_MSG_ID)cmd)
            {
                case ROOM_MSG_ID.C2S_Logout:
                    {
                        bool destroy = GameServerHost.Parse<ProCtsLogout>(body).isDestroy;
                        if (Playing) { Failed(c, 2, "牌局进行中，请发起解散"); break; }
                        c.Send((int)ROOM_MSG_ID.S2C_LogoutSuccess, new ProStcLogoutSuccess());
                        c.Room = null;
                        s.Conn = null;
                        if (destroy && c.Uid == Owner && Round == 0) Destroy("房主已解散房间");
                        else Leave(seat);
                        break;
                    }
                case ROOM_MSG_ID.C2S_Ready:
                    if (Playing || Finished || s.Ready) break;
                    s.Ready = true;
                    Broadcast((int)ROOM_MSG_ID.S2C_UserReady, new ProStcUserReady { SeatId = seat });
                    CheckStart();
                    break;
                case ROOM_MSG_ID.C2S_ChangeCard:
                    if (!Swap(seat, GameServerHost.Parse<ProCtsChangeCard>(body).Card)) Failed(c, cmd, "换牌失败");
                    break;
                case ROOM_MSG_ID.C2S_CheckCard:
                    if (!ChooseQue(seat, GameServerHost.Parse<ProCtsCheckCard>(body).CardType)) Failed(c, cmd, "定缺失败");
                    break;
                case ROOM_MSG_ID.C2S_OutCard:
                    if (!Discard(seat, GameServerHost.Parse<ProCtsOutCard>(body).Card)) Failed(c, cmd, "现在不能出这张牌");
                    break;
                case ROOM_MSG_ID.C2S_DoubleCard:
                    if (!Peng(seat)) Failed(c, cmd, "不能碰");
                    break;
                case ROOM_MSG_ID.C2S_ThreeCard:
                    if (!Gang(seat, GameServerHost.Parse<ProCtsThreeCard>(body).Card)) Failed(c, cmd, "不能杠");
                    break;
                case ROOM_MSG_ID.C2S_WinCard:
                    if (!Hu(seat)) Failed(c, cmd, "不能胡");
                    break;
                case ROOM_MSG_ID.C2S_LostCard:
                    waiting.Remove(seat);
                    TryAdvance();
                    break;
                case ROOM_MSG_ID.C2S_ChatExp:
                    Broadcast((int)ROOM_MSG_ID.S2C_ChatExp, new ProStcChatExp { PlayerId = s.Uid, ChatExpId = GameServerHost.Parse<ProCtsChatExp>(body).ChatExpId });
                    break;
                case ROOM_MSG_ID.C2S_ReqDestroyTable:
                    if (voteFire != 0) break;
                    voteFire = s.Uid;
                    voteEnds = DateTime.UtcNow.AddSeconds(120);
                    foreach (Seat x in Seats) if (x != null) x.Vote = -1;
                    s.Vote = 1;
                    Broadcast((int)ROOM_MSG_ID.S2C_ReqDestroyTable, new ProStcReqDestroyTable { PlayerId = s.Uid });
                    for (int i = 0; i < 4; i++) if (Seats[i] != null && Auto(i)) { int b = i; host.After(host.BotActMs, () => Vote(b, 1)); }
                    int fire = voteFire;
                    host.After(120000, () => { if (voteFire == fire && !Finished) Destroy("投票超时，房间已解散"); });
                    break;
                case ROOM_MSG_ID.C2S_RespDestroyTable:
                    Vote(seat, GameServerHost.Parse<ProCtsRespDestroyTable>(body).Agree);
                    break;
                case ROOM_MSG_ID.C2S_ReqHistoryInfo:
                    {
                        ProcStcHistoryInfo h = new ProcStcHistoryInfo { ui = GameServerHost.Parse<ProcCtsReqHistoryInfo>(body).ui };
                        h.historyInfo.AddRange(history);
                        c.Send((int)ROOM_MSG_ID.S2C_RespHistoryInfo, h);
                        break;
                    }
                case ROOM_MSG_ID.C2S_ReqWinLossRecord:
                    {
                        ProStcReqWinLossRecord r = new ProStcReqWinLossRecord();
                        r.Records.AddRange(s.Records);
                        c.Send((int)ROOM_MSG_ID.S2C_ReqWinLossRecord, r);
                        break;
                    }
                case ROOM_MSG_ID.C2S_ReqBuyHorse:
                    if (!Playing || s.Horse > 0) { Failed(c, cmd, "现在不能买马"); break; }
                    s.Horse = host.Rnd.Next(1, Math.Max(2, wall.Count + 1));
                    if (pb != null) pb.HorseIndex[seat] = s.Horse;
                    Broadcast((int)ROOM_MSG_ID.S2C_BroadBuyHorseSuccess, new ProStcBroadBuyHorseSuccess { SeatID = seat, CardIndex = s.Horse });
                    break;
            }
        }

        // ---- seats, bots and the deal ----

        void CheckStart()
        {
            if (Playing || Finished) return;
            if (Seats.All(x => x != null && x.Ready)) { Deal(); return; }
            if (Seats.Any(x => x != null && !x.Bot && !x.Ready) || Seats.All(x => x == null || x.Bot)) return;
            int token = ++botToken;
            host.After(host.BotJoinMs, () =>
            {
                if (token != botToken || Playing || Finished || Seats.Any(x => x != null && !x.Bot && !x.Ready) || Seats.All(x => x == null || x.Bot)) return;
                for (int i = 0; i < 4; i++)
                {
                    if (Seats[i] != null) continue;
                    Seats[i] = new Seat { Bot = true, Uid = 90001 + i, Name = "机器人" + (i + 1), Sex = i % 2 + 1, Icon = (i % 2 + 1).ToString(), Ready = true };
                    Broadcast((int)ROOM_MSG_ID.S2C_UserEnter, new ProStcUserEnter { PlayerInfo = EnterInfo(i) }, i);
                    Broadcast((int)ROOM_MSG_ID.S2C_UserReady, new ProStcUserReady { SeatId = i });
                }
                CheckStart();
            });
        }

        void Deal()
        {
            Round++;
            Playing = true;
            phase = "deal";
            wall = host.NextWall != null ? new List<int>(host.NextWall) : host.ShuffledWall();
            host.NextWall = null;
            banker = Round == 1 ? Math.Max(0, SeatOf(Owner)) : (banker + 1) % 4;
            dice1 = host.Rnd.Next(1, 7);
            dice2 = host.Rnd.Next(1, 7);
            startSeat = (banker + dice1 + dice2 - 1) % 4;
            startIndex = Math.Min(dice1, dice2);
            turn = -1;
            lastDiscardSeat = -1;
            claimOpen = pendingDraw = false;
            waiting.Clear();
            pb = new Playback { DealSeat = banker, Wall = new List<int>(wall) };
            if (rec == null)
            {
                rec = new Record { Id = Rid + "-" + DateTime.Now.Ticks, Rid = Rid, GameType = GameType };
                rec.Config = GameServerHost.O("Uid", Owner, "Rid", Rid, "GameType", GameType, "IsChangeCard", IsChangeCard, "IsForwardCall", IsForwardCall,
                    "IsOneNine", IsOneNine, "IsSkyEarth", IsSkyEarth, "WheelMax", WheelMax, "MaxMulti", MaxMulti, "TakeoutType", 0, "TakeoutNum", 0, "TouchCardType", 0);
                for (int i = 0; i < 4; i++) { rec.Uids[i] = Seats[i].Uid; rec.Nicks[i] = Seats[i].Name; rec.Icons[i] = Seats[i].Icon; rec.Sexes[i] = Seats[i].Sex; }
                host.Records[rec.Id] = rec;
            }
            rec.Rounds.Add(new long[4]);
            rec.Playbacks.Add(pb);
            for (int i = 0; i < 4; i++)
            {
                Seat s = Seats[i];
                s.Hand = wall.GetRange(0, 13);
                wall.RemoveRange(0, 13);
                s.Out.Clear(); s.Pengs.Clear(); s.Hus.Clear(); s.Gangs.Clear(); s.SwapOut.Clear();
                s.Que = s.Horse = s.LastDraw = 0;
                s.Won = s.Swapped = false;
                s.CoinAtRoundStart = s.Coin;
                pb.Hands[i] = new List<int>(s.Hand);
                ProStcGameDealCardStart m = new ProStcGameDealCardStart { DealSeatId = banker, CardStartSeatId = startSeat, CardStartIndex = startIndex, Point = dice1, Point2 = dice2 };
                m.MyCards.AddRange(s.Hand);
                Send(i, (int)ROOM_MSG_ID.S2C_DealCardStart, m);
            }
            int round = Round;
            host.After(host.DealWaitMs, () => { if (Round == round && Playing) { if (IsChangeCard) StartSwap(); else StartQue(); } });
        }

        static int SuitCount(List<int> hand, int suit) { return hand.Count(t => t / 16 == suit); }

        void StartSwap()
        {
            phase = "swap";
            Broadcast((int)ROOM_MSG_ID.S2C_ChangeCardStart, new ProStcGameChangeCardStart());
            for (int i = 0; i < 4; i++) Nudge(i);
        }

        /// <summary>Schedules what a bot (or a client who went offline) does next: swap, void suit or discard.</summary>
        void Nudge(int i)
        {
            if (!Playing || Seats[i] == null || !Auto(i)) return;
            int round = Round;
            host.After(host.BotActMs, () =>
            {
                if (round != Round || !Playing || Seats[i] == null || !Auto(i)) return;
                List<int> hand = Seats[i].Hand;
                if (phase == "swap" && !Seats[i].Swapped)
                {
                    int suit = Enumerable.Range(1, 3).Where(x => SuitCount(hand, x) >= 3).OrderBy(x => SuitCount(hand, x)).First();
                    Swap(i, hand.Where(t => t / 16 == suit).Take(3).ToList());
                }
                else if (phase == "que" && Seats[i].Que == 0) ChooseQue(i, Enumerable.Range(1, 3).OrderBy(x => SuitCount(hand, x)).First());
                else if (phase == "play" && turn == i)
                {
                    int que = hand.FirstOrDefault(t => t / 16 == Seats[i].Que);
                    Discard(i, que != 0 ? que : hand.Contains(Seats[i].LastDraw) ? Seats[i].LastDraw : hand[hand.Count - 1]);
                }
            });
        }

        static bool Take(List<int> hand, IEnumerable<int> tiles)
        {
            List<int> copy = new List<int>(hand);
            foreach (int t in tiles) if (!copy.Remove(t)) return false;
            hand.Clear();
            hand.AddRange(copy);
            return true;
        }

        bool Swap(int seat, List<int> cards)
        {
            Seat s = Seats[seat];
            if (phase != "swap" || s.Swapped || cards.Count != 3 || !Take(s.Hand, cards)) return false;
            s.Swapped = true;
            s.SwapOut = new List<int>(cards);
            pb.Out[seat] = new List<int>(cards);
            for (int i = 0; i < 4; i++)
            {
                ProStcChangeCardSuccess m = new ProStcChangeCardSuccess { SeatId = seat };
                m.Card.AddRange(i == seat ? cards : new List<int> { 0, 0, 0 });
                Send(i, (int)ROOM_MSG_ID.S2C_ChangeCardSuccess, m);
            }
            if (Seats.All(x => x.Swapped))
            {
                // Tune > 0: each seat's three go to the seat before it; otherwise to the seat after it.
                int tune = host.Rnd.Next(2);
                for (int i = 0; i < 4; i++)
                {
                    int giver = tune > 0 ? (i + 1) % 4 : (i + 3) % 4;
                    List<int> got = Seats[giver].SwapOut;
                    Seats[i].Hand.AddRange(got);
                    pb.In[i] = new List<int>(got);
                    ProStcGameChangeCardEnd m = new ProStcGameChangeCardEnd { Tune = tune };
                    m.OldCard.AddRange(Seats[i].SwapOut);
                    m.NewCard.AddRange(got);
                    Send(i, (int)ROOM_MSG_ID.S2C_ChangeCardEnd, m);
                }
                phase = "swapped";
                int round = Round;
                host.After(1500, () => { if (Round == round && Playing) StartQue(); });
            }
            return true;
        }

        void StartQue()
        {
            phase = "que";
            Broadcast((int)ROOM_MSG_ID.S2C_CheckCardStart, new ProStcGameCheckCardStart());
            for (int i = 0; i < 4; i++) Nudge(i);
        }

        bool ChooseQue(int seat, int type)
        {
            if (phase != "que" || Seats[seat].Que != 0 || type < 1 || type > 3) return false;
            Seats[seat].Que = type;
            pb.Que[seat] = type;
            Broadcast((int)ROOM_MSG_ID.S2C_CheckCardSuccess, new ProStcCheckCardSuccess { SeatId = seat, CardType = type });
            if (Seats.All(x => x.Que > 0))
            {
                ProStcGameCheckCardEnd m = new ProStcGameCheckCardEnd();
                for (int i = 0; i < 4; i++) { m.SeatId.Add(i); m.CardType.Add(Seats[i].Que); }
                Broadcast((int)ROOM_MSG_ID.S2C_CheckCardEnd, m);
                phase = "play";
                int round = Round;
                host.After(1000, () => { if (Round == round && Playing) Draw(banker, false); });
            }
            return true;
        }

        // ---- turns ----

        void Draw(int seat, bool afterGang)
        {
            if (wall.Count == 0) { phase = "wall empty"; turn = -1; return; }
            int card = wall[0];
            wall.RemoveAt(0);
            Seats[seat].Hand.Add(card);
            Seats[seat].LastDraw = card;
            turn = seat;
            claimOpen = false;
            ProStcNotifyUserTouchCard real = new ProStcNotifyUserTouchCard { SeatId = seat, Card = card, IsAfterGang = afterGang ? 1 : 0 };
            pb.Steps.Add(Step(-1, (int)ROOM_MSG_ID.S2C_NotifyUserTouchCard, GameServerHost.Serialize(real)));
            for (int i = 0; i < 4; i++)
                Send(i, (int)ROOM_MSG_ID.S2C_NotifyUserTouchCard, i == seat ? real : new ProStcNotifyUserTouchCard { SeatId = seat, Card = 0, IsAfterGang = real.IsAfterGang });
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserStartOutCard, new ProStcBroadUserStartOutCard { SeatId = seat });
            Nudge(seat);
        }

        bool Discard(int seat, int card)
        {
            Seat s = Seats[seat];
            if (phase != "play" || turn != seat || !s.Hand.Remove(card)) return false;
            s.Out.Add(card);
            lastDiscard = card;
            lastDiscardSeat = seat;
            claimOpen = true;
            turn = -1;
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserOutCard, new ProStcBroadUserOutCard { SeatId = seat, Card = card });
            ScheduleNext(seat);
            return true;
        }

        void ScheduleNext(int from)
        {
            pendingDraw = true;
            pendingFrom = from;
            pendingAt = DateTime.UtcNow.AddMilliseconds(host.ClaimWaitMs);
            host.After(host.ClaimWaitMs, TryAdvance);
        }

        /// <summary>The next seat draws once the claim wait is over and every seat offered a claim (86) has answered.</summary>
        void TryAdvance()
        {
            if (!pendingDraw || !Playing || waiting.Count > 0 || DateTime.UtcNow < pendingAt) return;
            pendingDraw = false;
            for (int k = 1; k <= 4; k++)
            {
                int next = (pendingFrom + k) % 4;
                // 血战到底 (type 1): a seat that has won plays no more.
                if (GameType == 1 && Seats[next].Won) continue;
                Draw(next, false);
                return;
            }
        }

        void Claimed()
        {
            pendingDraw = false;
            claimOpen = false;
            waiting.Clear();
        }

        bool ClaimFrom(int seat) { return phase == "play" && claimOpen && lastDiscardSeat >= 0 && lastDiscardSeat != seat; }

        void TakeDiscard()
        {
            List<int> outs = Seats[lastDiscardSeat].Out;
            if (outs.Count > 0 && outs[outs.Count - 1] == lastDiscard) outs.RemoveAt(outs.Count - 1);
        }

        bool Peng(int seat)
        {
            Seat s = Seats[seat];
            if (!ClaimFrom(seat) || !Take(s.Hand, new[] { lastDiscard, lastDiscard })) return false;
            s.Pengs.Add(lastDiscard);
            s.PengGiver[lastDiscard] = Seats[lastDiscardSeat].Uid;
            TakeDiscard();
            Claimed();
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserDoubleCard, new ProStcBroadUserDoubleCard { SeatId = seat, Card = lastDiscard, OtherSeatId = lastDiscardSeat });
            turn = seat;
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserStartOutCard, new ProStcBroadUserStartOutCard { SeatId = seat });
            Nudge(seat);
            return true;
        }

        bool Gang(int seat, int card)
        {
            Seat s = Seats[seat];
            int type, other = seat;
            if (ClaimFrom(seat) && (card == 0 || card == lastDiscard) && Take(s.Hand, new[] { lastDiscard, lastDiscard, lastDiscard }))
            {
                card = lastDiscard;
                type = 2;
                other = lastDiscardSeat;
                TakeDiscard();
            }
            else if (phase == "play" && turn == seat)
            {
                if (card == 0) card = s.Hand.FirstOrDefault(t => s.Hand.Count(x => x == t) == 4 || s.Pengs.Contains(t));
                if (s.Hand.Count(x => x == card) == 4) { Take(s.Hand, new[] { card, card, card, card }); type = 3; }
                else if (s.Pengs.Contains(card) && s.Hand.Remove(card)) { s.Pengs.Remove(card); type = 1; }
                else return false;
            }
            else return false;
            s.Gangs.Add(new[] { card, type, type == 1 ? s.PengGiver[card] : Seats[other].Uid });
            Claimed();
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserThreeCard, new ProStcBroadUserThreeCard { SeatId = seat, Card = card, Type = type, OtherSeatId = other });
            Draw(seat, true);
            return true;
        }

        /// <summary>Hu on the last discard or on one's own draw. The amounts are flat (1 from each payer): counting fan is a rule,
        /// so a real settlement comes from the control path.</summary>
        bool Hu(int seat)
        {
            Seat s = Seats[seat];
            int card, giver;
            List<int> payers;
            if (ClaimFrom(seat))
            {
                card = lastDiscard;
                giver = lastDiscardSeat;
                TakeDiscard();
                payers = new List<int> { giver };
            }
            else if (phase == "play" && turn == seat && s.Hand.Count % 3 == 2 && s.Hand.Contains(s.LastDraw))
            {
                card = s.LastDraw;
                giver = seat;
                s.Hand.Remove(card);
                payers = Enumerable.Range(0, 4).Where(i => i != seat && !Seats[i].Won).ToList();
            }
            else return false;
            s.Won = true;
            s.Hus.Add(card);
            Claimed();
            turn = -1;
            ProStcBroadUserWinCard m = new ProStcBroadUserWinCard();
            m.WinLossList.Add(new ProWinLoss { SeatId = seat, WinCard = card, WinCardType = giver == seat ? 2 : 1, SeatWinLossChip = payers.Count, WinMulti = 1, GiveWinCardUid = Seats[giver].Uid, Extend = "" });
            s.Coin += payers.Count;
            foreach (int p in payers)
            {
                m.WinLossList.Add(new ProWinLoss { SeatId = p, WinCard = card, WinCardType = giver == seat ? 2 : 1, SeatWinLossChip = -1, WinMulti = 1, GiveWinCardUid = Seats[giver].Uid, Extend = "" });
                Seats[p].Coin -= 1;
            }
            for (int i = 0; i < 4; i++) rec.Rounds[rec.Rounds.Count - 1][i] = Seats[i].Coin - Seats[i].CoinAtRoundStart;
            Broadcast((int)ROOM_MSG_ID.S2C_BroadUserWinCard, m);
            ScheduleNext(seat);
            return true;
        }

        // ---- round end and the dissolve vote ----

        void EndRound(ProStcGameEnd end)
        {
            if (!Playing) return;
            Playing = false;
            pendingDraw = false;
            phase = "wait";
            turn = -1;
            foreach (ProGameEndPlayerInfo p in end.PlayerInfoList)
            {
                if (p.SeatId < 0 || p.SeatId > 3) continue;
                Seats[p.SeatId].Coin = Seats[p.SeatId].CoinAtRoundStart + p.WinLossChip;
                rec.Rounds[rec.Rounds.Count - 1][p.SeatId] = p.WinLossChip;
            }
            GameCountInfo g = new GameCountInfo { Count = Round, timeStamp = (int)DateTimeOffset.Now.ToUnixTimeSeconds() };
            for (int i = 0; i < 4; i++)
            {
                long chip = Seats[i].Coin - Seats[i].CoinAtRoundStart;
                g.infoList.Add(new PlayerHistoryGameInfo { uid = Seats[i].Uid, WinLossChip = (int)chip });
                Account a;
                if (!Seats[i].Bot && host.Accounts.TryGetValue(Seats[i].Uid, out a)) { a.Games++; if (chip > 0) a.Wins++; a.Score += chip; }
                Seats[i].Ready = Seats[i].Bot;
            }
            history.Add(g);
            rec.Done = rec.Rounds.Count;
            if (Round >= WheelMax) Finished = true;
            else for (int i = 0; i < 4; i++) if (Seats[i].Bot) Broadcast((int)ROOM_MSG_ID.S2C_UserReady, new ProStcUserReady { SeatId = i });
        }

        void Vote(int seat, int agree)
        {
            Seat s = Seats[seat];
            if (voteFire == 0 || s == null || s.Vote >= 0) return;
            s.Vote = agree > 0 ? 1 : 0;
            Broadcast((int)ROOM_MSG_ID.S2C_RespDestroyTable, new ProStcRespDestroyTable { FirePlayerId = voteFire, AgreePlayerId = s.Uid, Agree = s.Vote });
            CheckVote();
        }

        /// <summary>Counts as the client's panel does (JieSanPanel.OnPlayerResponse): three agrees, the asker's among them, pass the
        /// vote; a second refusal fails it. Bots and offline seats agree; with fewer than three seats taken, only the timeout ends the vote.</summary>
        void CheckVote()
        {
            if (Seats.Count(x => x != null && x.Vote == 0) > 1)
            {
                voteFire = 0;
                Broadcast((int)ROOM_MSG_ID.S2C_BroadRoomIsDestroy, new ProStcBroadRoomIsDestroy { IsDestroy = 0, TipStr = "有玩家拒绝解散，游戏继续" });
            }
            else if (Seats.Count(x => x != null && x.Vote == 1) > 2) Destroy("投票通过，房间已解散");
        }
    }
}
