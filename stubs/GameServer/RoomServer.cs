// Stand-in for the game's room server: the TCP side of the card rooms (shared/leads/socket.md).
// Frames both ways are JSON text followed by one '#'. The client reads "code" from each frame and
// hands it to FightHandler; replies use the same code as the request. Everything is in memory and
// is lost when the program ends.
//
// Every frame is pure ASCII (non-ASCII and '#' are written as \uXXXX) and sent on its own, about 30 ms
// after the one before; one longer than the client's 1024-byte read arrives over several reads.
//
// The result rule (the client shows each player's card, a count and 胜/平/败, GameOverPanel):
// every player is dealt the same five cards, 金 J, 木 M, 水 S, 火 H, 土 T (CardCode), and plays one.
// Each non-banker is matched against the banker by the five elements' restraint cycle
// 金克木, 木克土, 土克水, 水克火, 火克金:
//   - the player's card restrains the banker's: the player wins the bet from the banker (胜, "+bet");
//   - the banker's card restrains the player's: the player loses the bet to the banker (败, "-bet");
//   - otherwise (the same card, or two cards that do not restrain each other): 平, "0".
// The banker's count is the sum of what the players lost minus what they won; its state is 胜 when
// that is above 0, 败 below 0, 平 at 0. Balances (game_neili) change by the counts; every member's
// record (win/lose/draw/game_session) counts the round. A bet not placed in time counts as "0", a
// card not played in time is picked at random, as the client's own forced play does.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

public sealed class RoomServer
{
    /// <summary>Seconds of the bet countdown (1037 times=N..1).</summary>
    public int BetSeconds { get; set; } = 10;

    /// <summary>Seconds of the play-a-card countdown (1038 times=N..1); the client's deal takes 2.5 s of it.</summary>
    public int HandSeconds { get; set; } = 15;

    /// <summary>Most members in a room, banker included (the banker's closed seats take from it).</summary>
    const int MaxMembers = 5;
    /// <summary>Seconds waited after a countdown's times=1 for the clients' forced bet or card.</summary>
    const int GraceSeconds = 3;
    /// <summary>Pause after each frame sent to one client, so each frame arrives in a read of its own.</summary>
    const int FramePauseMs = 30;
    const int Ok = 200, Refused = 400;

    static readonly string[] Cards = { "J", "M", "S", "H", "T" };
    static readonly Dictionary<string, string> CardNames = new()
    {
        ["J"] = "金", ["M"] = "木", ["S"] = "水", ["H"] = "火", ["T"] = "土",
    };
    /// <summary>Which card each card restrains.</summary>
    static readonly Dictionary<string, string> Restrains = new()
    {
        ["J"] = "M", ["M"] = "T", ["T"] = "S", ["S"] = "H", ["H"] = "J",
    };

    readonly object gate = new();
    readonly Dictionary<int, Player> players = new();
    readonly Dictionary<int, Room> rooms = new();
    readonly List<Conn> conns = new();
    readonly Random random = new();
    TcpListener listener;
    Timer ticker;
    int nextRoomId = 100001;
    volatile bool stopped;

    public RoomServer(int port) { Port = port; }

    /// <summary>The HTTP side's accounts: a player's nickname, sex and game_neili come from there, and results go back.</summary>
    public GameState State { get; set; }

    /// <summary>Friend requests asked in rooms (1010), "from>to"; the client handles no reply.</summary>
    public List<string> FriendRequests { get; } = new();

    public int Port { get; private set; }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(acceptLoop) { IsBackground = true, Name = "room-accept" }.Start();
        ticker = new Timer(_ => tick(), null, 1000, 1000);
        Console.WriteLine("room server: 127.0.0.1:" + Port);
    }

    public void Stop()
    {
        stopped = true;
        ticker?.Dispose();
        try { listener?.Stop(); } catch { }
        Conn[] all;
        lock (gate) { all = conns.ToArray(); }
        foreach (var c in all) c.Close();
    }

    // ------------------------------------------------------------------------------------------
    // state

    sealed class Player
    {
        public int Id;
        public string Nickname;
        public string Sex = "man";
        public string Menpai = "0";
        public long Neili;
        public int Win, Lose, Draw, Sessions;
        public Conn Conn;
        public Room Room;
        public User User;
    }

    enum Phase { Ready, Bet, Hand }

    sealed class Room
    {
        public int Id;
        public int Pourtype;
        public Player Banker;
        public readonly List<Player> Members = new();
        public readonly HashSet<int> ReadyIds = new();
        public readonly Dictionary<int, int> Bets = new();
        public readonly Dictionary<int, string> Hands = new();
        public readonly HashSet<int> ClosedSeats = new();
        public Phase Phase = Phase.Ready;
        public int Countdown;
        public int Grace;
        /// <summary>The last 1026 frame, for a client that asks for it.</summary>
        public string LastResult;
        public int Capacity => Math.Max(2, MaxMembers - ClosedSeats.Count);
    }

    /// <summary>The player of an account of the HTTP side; null for an id that is no account.</summary>
    Player player(int id)
    {
        if (!players.TryGetValue(id, out var p))
        {
            User u = null;
            if (State != null) lock (State) { u = State.UserById(id); }
            if (u == null) return null;
            p = new Player { Id = id, User = u, Nickname = u.Nickname, Sex = u.Sex, Neili = (long)u.GameNeili };
            p.Menpai = u.MenpaiId != 0 ? u.Menpai : "0";
            players[id] = p;
        }
        return p;
    }

    // ------------------------------------------------------------------------------------------
    // connections

    sealed class Conn
    {
        public Socket Socket;
        public Player Player;
        readonly Queue<string> outbox = new();
        bool closed;

        public void Send(string frame)
        {
            lock (outbox)
            {
                if (closed) return;
                outbox.Enqueue(frame);
                Monitor.Pulse(outbox);
            }
        }

        public void WriteLoop()
        {
            while (true)
            {
                string frame;
                lock (outbox)
                {
                    while (outbox.Count == 0 && !closed) Monitor.Wait(outbox);
                    if (closed) return;
                    frame = outbox.Dequeue();
                }
                try { Socket.Send(Encoding.ASCII.GetBytes(frame + "#")); }
                catch { Close(); return; }
                Thread.Sleep(FramePauseMs);
            }
        }

        public void Close()
        {
            lock (outbox)
            {
                if (closed) return;
                closed = true;
                Monitor.PulseAll(outbox);
            }
            try { Socket.Shutdown(SocketShutdown.Both); } catch { }
            Socket.Close();
        }
    }

    void acceptLoop()
    {
        while (!stopped)
        {
            Socket s;
            try { s = listener.AcceptSocket(); }
            catch { return; }
            var c = new Conn { Socket = s };
            lock (gate) { conns.Add(c); }
            new Thread(c.WriteLoop) { IsBackground = true, Name = "room-write" }.Start();
            new Thread(() => readLoop(c)) { IsBackground = true, Name = "room-read" }.Start();
        }
    }

    void readLoop(Conn c)
    {
        var buffer = new byte[4096];
        var decoder = Encoding.UTF8.GetDecoder();
        var chars = new char[4096];
        var pending = new StringBuilder();
        try
        {
            while (true)
            {
                int n = c.Socket.Receive(buffer);
                if (n <= 0) break;
                int k = decoder.GetChars(buffer, 0, n, chars, 0);
                pending.Append(chars, 0, k);
                string text = pending.ToString();
                int cut = text.LastIndexOf('#');
                if (cut < 0) continue;
                pending.Clear().Append(text, cut + 1, text.Length - cut - 1);
                foreach (var frame in text.Substring(0, cut).Split('#'))
                {
                    if (frame.Trim().Length == 0) continue;
                    Console.WriteLine("room <- " + frame);
                    lock (gate)
                    {
                        try { handle(c, frame); }
                        catch (Exception e) { Console.WriteLine("room: bad frame (" + e.Message + "): " + frame); }
                    }
                }
            }
        }
        catch { }
        c.Close();
        lock (gate)
        {
            conns.Remove(c);
            var p = c.Player;
            if (p != null && p.Conn == c)
            {
                p.Conn = null;
                leaveRoom(p, 1030);
            }
        }
    }

    // ------------------------------------------------------------------------------------------
    // messages from the client

    void handle(Conn c, string frame)
    {
        var msg = JsonNode.Parse(frame) as JsonObject;
        if (msg == null) return;
        if (!int.TryParse(str(msg["code"]), out int code)) return;

        // Who sends: the id in the message, except where that id names someone else
        // (1031 and 1032 name the target; GetResultPanel's 1026 carries the room id there).
        Player p;
        if (code == 1031 || code == 1032 || (code == 1026 && c.Player != null))
        {
            p = c.Player;
        }
        else
        {
            string idText = code == 1002 ? str(msg["data"]?["id"]) : str(msg["id"]);
            if (!int.TryParse(idText, out int id) || (p = player(id)) == null)
            {
                c.Send(refuse(code, "没有该玩家"));
                return;
            }
            if (p.Conn != c)
            {
                if (c.Player != null && c.Player.Conn == c) c.Player.Conn = null;
                p.Conn = c;
                c.Player = p;
            }
        }
        if (p == null) return;

        switch (code)
        {
            case 1001: enterHall(p); break;
            case 1029: exitHall(p); break;
            case 1006: combatRecord(p); break;
            case 1002: createRoom(p, msg["data"] as JsonObject); break;
            case 1003: joinRoom(p, str(msg["roomId"])); break;
            case 1004: fastMatch(p, str(msg["pourtype"])); break;
            case 1012: ready(p, true); break;
            case 1014: ready(p, false); break;
            case 1016: bet(p, str(msg["pour"])); break;
            case 1023: playHand(p, str(msg["hand"])); break;
            case 1026: if (p.Room?.LastResult != null && p.Room.Phase == Phase.Ready) send(p, p.Room.LastResult); break;
            case 1027: leaveRoom(p, 1028); send(p, envelope(1027)); break;
            case 1031: playerInfo(p, str(msg["id"])); break;
            case 1032: kick(p, str(msg["id"])); break;
            case 1034:
            case 1035: seat(p, code == 1034, str(msg["index"])); break;
            case 1010: FriendRequests.Add(p.Id + ">" + str(msg["friendId"])); break; // add friend: the client handles no reply
        }
    }

    void enterHall(Player p)
    {
        // The hall is shown again after a round or a dissolve: whoever is back there has left the room.
        leaveRoom(p, 1028);
        lock (State) { p.Neili = (long)p.User.GameNeili; }
        var data = new JsonObject
        {
            ["game_neili"] = p.Neili,
            ["nickname"] = p.Nickname,
            ["sex"] = p.Sex,
        };
        send(p, envelope(1001, data));
        // The system messages held for the player go out once, on entering the hall (ReceiveSystemMsgModel).
        List<string> msgs;
        lock (State) { State.SystemMsgs.Remove(p.Id, out msgs); }
        if (msgs?.Count > 0)
            send(p, frame(new JsonObject
            {
                ["code"] = 1005, ["error_code"] = Ok, ["msg"] = "ok",
                ["list"] = new JsonArray(msgs.Select(m => (JsonNode)m).ToArray()),
            }));
    }

    void exitHall(Player p)
    {
        leaveRoom(p, 1028);
        send(p, envelope(1029));
    }

    void combatRecord(Player p)
    {
        var data = new JsonObject
        {
            ["win"] = p.Win,
            ["lose"] = p.Lose,
            ["draw"] = p.Draw,
            ["game_session"] = p.Sessions,
        };
        send(p, envelope(1006, data));
    }

    void createRoom(Player p, JsonObject data)
    {
        if (!int.TryParse(str(data?["pourtype"]), out int pourtype) || pourtype <= 0)
        {
            send(p, refuse(1002, "请选择房间类型"));
            return;
        }
        if (p.Neili < pourtype)
        {
            send(p, refuse(1002, "内力值不足，无法创建该类型房间！"));
            return;
        }
        leaveRoom(p, 1028);
        var room = newRoom(p, pourtype);
        send(p, roomReply(1002, room, p));
    }

    Room newRoom(Player banker, int pourtype)
    {
        while (rooms.ContainsKey(nextRoomId)) nextRoomId++;
        var room = new Room { Id = nextRoomId++, Pourtype = pourtype, Banker = banker };
        if (nextRoomId > 999999) nextRoomId = 100001;
        room.Members.Add(banker);
        banker.Room = room;
        rooms[room.Id] = room;
        return room;
    }

    void joinRoom(Player p, string roomId)
    {
        if (!int.TryParse(roomId, out int id) || !rooms.TryGetValue(id, out var room))
        {
            send(p, refuse(1003, "房间号不存在，请重新输入"));
            return;
        }
        if (p.Room == room)
        {
            // Back in the room it never left (the client went on without telling): send the room again.
            send(p, roomReply(1003, room, p));
            return;
        }
        string why = cannotJoin(p, room);
        if (why != null)
        {
            send(p, refuse(1003, why));
            return;
        }
        enter(p, room, 1003);
    }

    string cannotJoin(Player p, Room room)
    {
        if (room.Phase != Phase.Ready) return "该房间正在游戏中，请稍后再加入";
        if (room.Members.Count >= room.Capacity) return "房间已满";
        if (p.Neili < room.Pourtype) return "内力值不足，无法加入该房间";
        return null;
    }

    void enter(Player p, Room room, int replyCode)
    {
        leaveRoom(p, 1028);
        room.Members.Add(p);
        p.Room = room;
        send(p, roomReply(replyCode, room, p));
        var joined = envelope(1020, playerData(p, room));
        broadcast(room, joined, p);
    }

    void fastMatch(Player p, string pourtypeText)
    {
        int.TryParse(pourtypeText, out int pourtype);
        var room = rooms.Values
            .Where(r => r != p.Room && (pourtype <= 0 || r.Pourtype == pourtype) && cannotJoin(p, r) == null)
            .OrderBy(r => r.Id)
            .FirstOrDefault();
        if (room != null)
        {
            enter(p, room, 1004);
            return;
        }
        // No room to match: open one with the player as banker, when a stake was named.
        if (pourtype <= 0)
        {
            send(p, refuse(1004, "暂无可加入的房间"));
            return;
        }
        if (p.Neili < pourtype)
        {
            send(p, refuse(1004, "内力值不足，无法加入该类型房间"));
            return;
        }
        leaveRoom(p, 1028);
        send(p, roomReply(1004, newRoom(p, pourtype), p));
    }

    void ready(Player p, bool isReady)
    {
        int mine = isReady ? 1012 : 1014, others = isReady ? 1013 : 1015;
        var room = p.Room;
        if (room == null || room.Phase != Phase.Ready)
        {
            send(p, refuse(mine, room == null ? "您不在房间中" : "游戏已经开始"));
            return;
        }
        if (isReady) room.ReadyIds.Add(p.Id); else room.ReadyIds.Remove(p.Id);
        send(p, envelope(mine, idData(p)));
        var note = envelope(others, idData(p));
        broadcast(room, note, p);

        // There is no start request: the round starts once two or more members are all ready.
        if (isReady && room.Members.Count >= 2 && room.Members.All(m => room.ReadyIds.Contains(m.Id)))
        {
            room.Phase = Phase.Bet;
            room.Countdown = BetSeconds;
            room.Grace = GraceSeconds;
            room.Bets.Clear();
            room.Hands.Clear();
            room.LastResult = null;
            broadcast(room, envelope(1018));
        }
    }

    /// <summary>The six bet buttons MyPlayerCtr.setBottomPours shows for a room stake, and "0" (no bet).</summary>
    static int[] allowedBets(int pourtype)
    {
        int third = pourtype == 5000 ? pourtype / 25 : pourtype / 20;
        int fifth = pourtype == 5000 ? 800 : pourtype == 1000 ? 150 : 1500;
        return new[] { 0, pourtype / 100, pourtype / 50, third, pourtype / 10, fifth, pourtype / 5 };
    }

    void bet(Player p, string pourText)
    {
        var room = p.Room;
        string why = null;
        int.TryParse(pourText, out int pour);
        if (room == null) why = "您不在房间中";
        else if (room.Phase != Phase.Bet) why = "现在不是下注时间";
        else if (p == room.Banker) why = "擂主无需下注";
        else if (room.Bets.ContainsKey(p.Id)) why = "您已经下注";
        else if (!int.TryParse(pourText, out _) || !allowedBets(room.Pourtype).Contains(pour)) why = "下注数额不正确";
        else if (p.Neili < pour) why = "内力值不足";
        if (why != null)
        {
            send(p, refuse(1016, why));
            return;
        }
        room.Bets[p.Id] = pour;
        var data = new JsonObject { ["id"] = p.Id.ToString(), ["pour"] = pour.ToString() };
        send(p, envelope(1016, data));
        var note = envelope(1017, data.DeepClone());
        broadcast(room, note, p);
        if (allBet(room)) deal(room);
    }

    static bool allBet(Room room) => room.Members.All(m => m == room.Banker || room.Bets.ContainsKey(m.Id));

    void deal(Room room)
    {
        foreach (var m in room.Members)
            if (m != room.Banker && !room.Bets.ContainsKey(m.Id)) room.Bets[m.Id] = 0;
        room.Phase = Phase.Hand;
        room.Countdown = HandSeconds;
        room.Grace = GraceSeconds;
        // The cards are the client's own: everyone gets J M S H T.
        broadcast(room, envelope(1019));
    }

    void playHand(Player p, string hand)
    {
        var room = p.Room;
        string why = null;
        if (room == null) why = "您不在房间中";
        else if (room.Phase != Phase.Hand) why = "现在不是出牌时间";
        else if (room.Hands.ContainsKey(p.Id)) why = "您已经出牌";
        else if (hand == null || !CardNames.ContainsKey(hand)) why = "请选择要出的牌";
        if (why != null)
        {
            send(p, refuse(1023, why));
            return;
        }
        room.Hands[p.Id] = hand;
        send(p, envelope(1023, idData(p)));
        var note = envelope(1024, idData(p));
        broadcast(room, note, p);
        if (room.Members.All(m => room.Hands.ContainsKey(m.Id))) settle(room);
    }

    void settle(Room room)
    {
        var banker = room.Banker;
        string bankerCard = room.Hands[banker.Id];
        long bankerCount = 0;
        var rows = new JsonArray();
        foreach (var m in room.Members)
        {
            if (m == banker) continue;
            string card = room.Hands[m.Id];
            int stake = room.Bets.TryGetValue(m.Id, out var b) ? b : 0;
            int outcome = Restrains[card] == bankerCard ? 1 : Restrains[bankerCard] == card ? -1 : 0;
            long count = outcome * stake;
            addNeili(m, count);
            bankerCount -= count;
            record(m, outcome);
            rows.Add(resultRow(m, 0, card, count, outcome));
        }
        addNeili(banker, bankerCount);
        int bankerOutcome = Math.Sign(bankerCount);
        record(banker, bankerOutcome);
        rows.Insert(0, resultRow(banker, 1, bankerCard, bankerCount, bankerOutcome));

        room.LastResult = envelope(1026, rows);
        room.Phase = Phase.Ready;
        room.ReadyIds.Clear();
        room.Bets.Clear();
        room.Hands.Clear();
        broadcast(room, room.LastResult);
    }

    void addNeili(Player p, long count)
    {
        p.Neili += count;
        lock (State) { p.User.GameNeili += count; }
    }

    static void record(Player p, int outcome)
    {
        p.Sessions++;
        if (outcome > 0) p.Win++; else if (outcome < 0) p.Lose++; else p.Draw++;
    }

    static JsonObject resultRow(Player p, int isBanker, string card, long count, int outcome) => new()
    {
        ["id"] = p.Id,
        ["isbanker"] = isBanker,
        ["nickName"] = p.Nickname,
        ["hand"] = CardNames[card],
        ["count"] = count > 0 ? "+" + count : count.ToString(),
        ["state"] = outcome > 0 ? "胜" : outcome < 0 ? "败" : "平",
    };

    /// <summary>
    /// Takes the player out of their room. The banker leaving dissolves it (1036 to the others);
    /// anyone else leaving is told to the others with <paramref name="noteCode"/> (1028 left,
    /// 1030 connection lost).
    /// </summary>
    void leaveRoom(Player p, int noteCode)
    {
        var room = p.Room;
        if (room == null) return;
        p.Room = null;
        if (p == room.Banker)
        {
            rooms.Remove(room.Id);
            foreach (var m in room.Members)
            {
                if (m == p) continue;
                m.Room = null;
                send(m, envelope(1036));
            }
            room.Members.Clear();
            return;
        }
        removeMember(room, p);
        var note = envelope(noteCode, idData(p));
        broadcast(room, note);
        afterLeave(room);
    }

    static void removeMember(Room room, Player p)
    {
        room.Members.Remove(p);
        room.ReadyIds.Remove(p.Id);
        room.Bets.Remove(p.Id);
        room.Hands.Remove(p.Id);
    }

    /// <summary>A running round goes on without the one who left.</summary>
    void afterLeave(Room room)
    {
        if (room.Phase == Phase.Bet && allBet(room)) deal(room);
        else if (room.Phase == Phase.Hand && room.Members.All(m => room.Hands.ContainsKey(m.Id))) settle(room);
    }

    void playerInfo(Player asker, string targetText)
    {
        Player t = null;
        if (!int.TryParse(targetText, out int id) || (t = player(id)) == null)
        {
            send(asker, refuse(1031, "没有该玩家"));
            return;
        }
        var data = new JsonObject
        {
            ["menpai"] = t.Menpai,
            ["nickname"] = t.Nickname,
            ["id"] = t.Id,
            ["win"] = t.Win,
            ["game_neili"] = t.Neili,
            ["sex"] = t.Sex,
        };
        send(asker, envelope(1031, data));
    }

    void kick(Player p, string targetText)
    {
        var room = p.Room;
        int.TryParse(targetText, out int id);
        var target = room?.Members.FirstOrDefault(m => m.Id == id);
        string why = null;
        if (room == null || p != room.Banker) why = "只有擂主可以踢人";
        else if (room.Phase != Phase.Ready) why = "游戏中不能踢人";
        else if (target == null || target == p) why = "该玩家不在房间中";
        if (why != null)
        {
            send(p, refuse(1032, why));
            return;
        }
        send(p, envelope(1032));
        // Everyone hears it, the kicked player too: their client shows KickedOutPanel.
        broadcast(room, envelope(1033, idData(target)));
        target.Room = null;
        removeMember(room, target);
    }

    void seat(Player p, bool close, string indexText)
    {
        // The banker closes or opens a seat; the client expects no reply. A closed seat lowers the room's size.
        var room = p.Room;
        if (room == null || p != room.Banker || !int.TryParse(indexText, out int index)) return;
        if (close) room.ClosedSeats.Add(index); else room.ClosedSeats.Remove(index);
    }

    // ------------------------------------------------------------------------------------------
    // countdowns, once a second

    void tick()
    {
        lock (gate)
        {
            foreach (var room in rooms.Values.ToList())
            {
                if (room.Phase == Phase.Bet)
                {
                    if (room.Countdown > 0) broadcast(room, envelope(1037, times(room.Countdown--)));
                    else if (--room.Grace <= 0) deal(room);
                }
                else if (room.Phase == Phase.Hand)
                {
                    if (room.Countdown > 0) broadcast(room, envelope(1038, times(room.Countdown--)));
                    else if (--room.Grace <= 0)
                    {
                        foreach (var m in room.Members.Where(m => !room.Hands.ContainsKey(m.Id)).ToList())
                        {
                            room.Hands[m.Id] = Cards[random.Next(Cards.Length)];
                            var note = envelope(1024, idData(m));
                            broadcast(room, note, m);
                        }
                        settle(room);
                    }
                }
            }
        }
    }

    static JsonObject times(int n) => new() { ["times"] = n };

    // ------------------------------------------------------------------------------------------
    // replies: exactly the fields and JSON types of the client's models (FightModels.cs)

    /// <summary>PlayerInfoData: rId string, isbanker int, nickname string, game_neili number, id int, sex string, pourtype string, readystate int.</summary>
    static JsonObject playerData(Player p, Room room) => new()
    {
        ["rId"] = room.Id.ToString(),
        ["isbanker"] = p == room.Banker ? 1 : 0,
        ["nickname"] = p.Nickname,
        ["game_neili"] = p.Neili,
        ["id"] = p.Id,
        ["sex"] = p.Sex,
        ["pourtype"] = room.Pourtype.ToString(),
        ["readystate"] = room.ReadyIds.Contains(p.Id) ? 1 : 0,
    };

    /// <summary>ReceiveRoomModel: data = the room and the player it goes to, list = every member (the client skips itself).</summary>
    static string roomReply(int code, Room room, Player p)
    {
        var list = new JsonArray();
        foreach (var m in room.Members) list.Add(playerData(m, room));
        var o = new JsonObject
        {
            ["code"] = code,
            ["error_code"] = Ok,
            ["msg"] = "ok",
            ["data"] = playerData(p, room),
            ["list"] = list,
        };
        return frame(o);
    }

    /// <summary>ReadyData / HandDada: the id as a string.</summary>
    static JsonObject idData(Player p) => new() { ["id"] = p.Id.ToString() };

    static string envelope(int code, JsonNode data = null)
    {
        var o = new JsonObject { ["code"] = code, ["error_code"] = Ok, ["msg"] = "ok" };
        if (data != null) o["data"] = data;
        return frame(o);
    }

    static string refuse(int code, string msg) =>
        frame(new JsonObject { ["code"] = code, ["error_code"] = Refused, ["msg"] = msg });

    /// <summary>The default encoder writes non-ASCII as \uXXXX; '#' (only ever inside a string) likewise.</summary>
    static string frame(JsonObject o)
    {
        string s = o.ToJsonString().Replace("#", "\\u0023");
        if (s.Length > 1000) Console.WriteLine("room: frame of " + s.Length + " bytes, near the client's 1024-byte read: " + s);
        return s;
    }

    void send(Player p, string frame) => p.Conn?.Send(frame);

    /// <summary>Sends frame to every member of room, but not to except (when given).</summary>
    void broadcast(Room room, string frame, Player except = null)
    {
        foreach (var m in room.Members) if (m != except) send(m, frame);
    }

    static string str(JsonNode n)
    {
        if (n == null) return null;
        return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
    }
}

public sealed partial class GameState
{
    /// <summary>System messages held for each player id, sent once as 1005 when the player enters the hall.</summary>
    public Dictionary<int, List<string>> SystemMsgs { get; set; } = new();
}
