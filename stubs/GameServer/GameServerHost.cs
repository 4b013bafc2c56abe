// Stands in for the game's servers: starts the web API (HTTP), the lobby socket and the room socket on 127.0.0.1,
// keeps their state in memory, and runs the delayed steps (bots, deal phases) on one timer thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public sealed partial class GameServerHost : IDisposable
    {
        /// <summary>All state is read and changed under this lock (HTTP, sockets and timers alike).</summary>
        internal readonly object Gate = new object();
        HttpListener http;
        TcpListener lobbyListener, roomListener;
        Thread timerThread;
        volatile bool stopped;
        readonly List<KeyValuePair<DateTime, Action>> timers = new List<KeyValuePair<DateTime, Action>>();
        internal readonly Random Rnd = new Random();

        public int HttpPort { get; private set; }
        public int LobbyPort { get; private set; }
        public int RoomPort { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

        /// <summary>The client version that account/config accepts (isUsed); any other version is told to update.</summary>
        public string CurrentVersion { get; set; } = "1.0.0";
        /// <summary>Bots take the free seats this long after every seated client is ready.</summary>
        public int BotJoinMs { get; set; } = 1500;
        /// <summary>A bot acts (swap, void suit, discard) this long after its turn comes.</summary>
        public int BotActMs { get; set; } = 600;
        /// <summary>Wait after the deal (the client's deal animation, 3.5 s, and a margin) before swap three / void suit starts.</summary>
        public int DealWaitMs { get; set; } = 5000;
        /// <summary>When false, the room socket stops answering heartbeats (a link that went quiet).</summary>
        public bool AnswerHeart { get; set; } = true;
        /// <summary>Wait after a discard, for claims, before the next seat draws.</summary>
        public int ClaimWaitMs { get; set; } = 800;
        /// <summary>The tiles the next deal takes, in order (13 for each seat from seat 0, then the draws), instead of a shuffled wall.</summary>
        public List<int> NextWall { get; set; }

        GameServerHost() { }

        public static GameServerHost Start(int httpPort = 0, int lobbyPort = 0, int roomPort = 0)
        {
            GameServerHost h = new GameServerHost();
            h.SeedState();
            h.lobbyListener = Listen(lobbyPort);
            h.LobbyPort = ((IPEndPoint)h.lobbyListener.LocalEndpoint).Port;
            h.roomListener = Listen(roomPort);
            h.RoomPort = ((IPEndPoint)h.roomListener.LocalEndpoint).Port;
            h.StartHttp(httpPort);
            h.AcceptLoop(h.lobbyListener, false);
            h.AcceptLoop(h.roomListener, true);
            h.timerThread = new Thread(h.TimerLoop) { IsBackground = true, Name = "GameServer timers" };
            h.timerThread.Start();
            return h;
        }

        static TcpListener Listen(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            return l;
        }

        void StartHttp(int port)
        {
            // HttpListener takes no port 0: a free port is picked first (and picked again if taken meanwhile).
            for (int attempt = 0; ; attempt++)
            {
                int p = port;
                if (p == 0)
                {
                    TcpListener probe = Listen(0);
                    p = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try
                {
                    l.Start();
                }
                catch (HttpListenerException)
                {
                    l.Close();
                    if (port != 0 || attempt > 20) throw;
                    continue;
                }
                http = l;
                HttpPort = p;
                break;
            }
            new Thread(HttpLoop) { IsBackground = true, Name = "GameServer http" }.Start();
        }

        void HttpLoop()
        {
            while (!stopped)
            {
                HttpListenerContext ctx;
                try { ctx = http.GetContext(); }
                catch (Exception) { if (stopped) return; continue; }
                ThreadPool.QueueUserWorkItem(_ => ServeHttp(ctx));
            }
        }

        void AcceptLoop(TcpListener l, bool room)
        {
            new Thread(() =>
            {
                while (!stopped)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); }
                    catch (Exception) { if (stopped) return; continue; }
                    Conn conn = new Conn(this, c, room);
                    new Thread(conn.ReadLoop) { IsBackground = true, Name = room ? "room conn" : "lobby conn" }.Start();
                }
            }) { IsBackground = true, Name = room ? "room accept" : "lobby accept" }.Start();
        }

        /// <summary>Runs action under the lock after ms milliseconds.</summary>
        internal void After(int ms, Action action)
        {
            lock (timers) timers.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddMilliseconds(ms), action));
        }

        void TimerLoop()
        {
            while (!stopped)
            {
                List<Action> due = new List<Action>();
                lock (timers)
                {
                    DateTime now = DateTime.UtcNow;
                    for (int i = 0; i < timers.Count; i++)
                    {
                        if (timers[i].Key <= now) { due.Add(timers[i].Value); timers.RemoveAt(i); i--; }
                    }
                }
                foreach (Action a in due)
                {
                    try { lock (Gate) a(); }
                    catch (Exception e) { Console.Error.WriteLine("GameServer timer: " + e); }
                }
                Thread.Sleep(15);
            }
        }

        public void Dispose()
        {
            if (stopped) return;
            stopped = true;
            try { http.Close(); } catch (Exception) { }
            lobbyListener.Stop();
            roomListener.Stop();
            lock (Gate)
            {
                foreach (Conn c in new List<Conn>(conns)) c.Close();
            }
        }

        public static void Main(string[] args)
        {
            int httpPort = 17179, lobbyPort = 0, roomPort = 0;
            string version = null;
            bool pay = false, realName = false;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http": httpPort = int.Parse(args[i + 1]); break;
                    case "--lobby": lobbyPort = int.Parse(args[i + 1]); break;
                    case "--room": roomPort = int.Parse(args[i + 1]); break;
                    case "--version": version = args[i + 1]; break;
                    case "--pay": pay = args[i + 1] == "on"; break;
                    case "--realname": realName = args[i + 1] == "on"; break;
                    default: Console.Error.WriteLine("usage: GameServer [--http PORT] [--lobby PORT] [--room PORT] [--version CLIENTVERSION] [--pay on] [--realname on]"); return;
                }
            }
            using (GameServerHost h = Start(httpPort, lobbyPort, roomPort))
            {
                if (version != null) h.CurrentVersion = version;
                h.PayOpen = pay;
                h.RealNameRequired = realName;
                Console.WriteLine("GameServer http=" + h.HttpPort + " lobby=" + h.LobbyPort + " room=" + h.RoomPort);
                ManualResetEvent quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                // The end of stdin stops it too, unless stdin is /dev/null (started in the background).
                if (!StdinIsDevNull()) new Thread(() => { while (Console.In.ReadLine() != null) { } quit.Set(); }) { IsBackground = true }.Start();
                quit.WaitOne();
            }
        }

        static bool StdinIsDevNull()
        {
            try
            {
                FileSystemInfo target = File.ResolveLinkTarget("/proc/self/fd/0", false);
                return target != null && target.FullName == "/dev/null";
            }
            catch (Exception) { return false; }
        }
    }
}
