// Card rooms over the socket. One game window (the engine is one static scene per process) plays
// against a second player that is a plain TCP client here, speaking the same '#'-ended JSON frames
// as the game (seed account 1003, 赵灵儿, 5000 neili).
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public sealed class RoomTests : IDisposable
{
    /// <summary>
    /// Path prefixes of the hall and fight panels; Me is the game's own seat under Fight.
    /// </summary>
    const string Hall = "Canvas/Panel/ChangeFightRoomPanel(Clone)/";
    const string Fight = "Canvas/Panel/FightPanel(Clone)/";
    const string Me = Fight + "MyPlayer/CardParent/";
    /// <summary>
    /// Any socket client can send this frame; tests that use it then expect the game to see room
    /// number 100001.
    /// </summary>
    const string PeerCreates = "{\"code\":1002,\"data\":{\"id\":\"1003\",\"intro\":\"1\",\"isLock\":\"0\",\"password\":\"1234\",\"pourtype\":\"1000\"}}";
    readonly GameRun game = new GameRun();
    /// <summary>
    /// Not readonly: ALostConnectionIsRecovered replaces the server, so Dispose stops whichever one
    /// is current.
    /// </summary>
    RoomServer room;
    /// <summary>
    /// Stays null until EnterHall, which creates the peer only once the hall is showing.
    /// </summary>
    Peer peer;

    public RoomTests()
    {
        // BetSeconds and HandSeconds are short, so the timed phases fit within Until's real-time
        // limit; the server has to be listening before any Peer, which connects to port 8088 as
        // soon as it is constructed.
        room = new RoomServer(8088) { State = game.Api.State, BetSeconds = 3, HandSeconds = 6 };
        room.Start();
        game.Login();
        game.Host.RealTime = true;
    }

    /// <summary>Home → AuctionPanel → PK: the socket opens and the hall shows; the peer comes in.</summary>
    void EnterHall()
    {
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/AuctionPanelBtn");
        game.Click("Canvas/Panel/AuctionPanel(Clone)/Bg/Content/PkBg/PkBtn");
        Until(() => Shows(Hall, "昵称：李逍遥"));
        peer = new Peer(1003);
    }

    public void Dispose()
    {
        // Peers close before the server stops; the null-conditionals cover tests where no peer was
        // made or no socket client exists.
        peer?.Dispose();
        NetManager.Instance?.client?.DisConect();
        room.Stop();
        game.Dispose();
    }

    /// <summary>Runs the game until done, for as many real seconds: socket replies are not requests the host waits for.</summary>
    void Until(Func<bool> done, float seconds = 15)
    {
        // Stopwatch time is wall-clock time, because replies come from socket threads and not from
        // the game's simulated clock.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds && !done())
        {
            // Each pass moves the game on 0.1 s and then sleeps 5 ms of real time, so socket
            // threads can deliver frames between frames of the game.
            game.Host.Wait(0.1f);
            Thread.Sleep(5);
        }
        // done() is checked once more after the loop, and on failure the message is the whole Show
        // dump of the screen.
        Assert.True(done(), game.Show());
    }

    /// <summary>
    /// This is a substring test: Shows(Hall, "内力值：1300") is also true when 1300.5 is shown.
    /// </summary>
    bool Shows(string path, string text) => game.Show(path).Contains(text);

    /// <summary>The game creates a room with the 1000 stake; the peer joins it by number.</summary>
    void CreateAndPeerJoins()
    {
        game.Click(Hall + "CreateRoomBtn");
        game.Click("Canvas/Panel/CreateRoomPanel(Clone)/Bg/YQBtn");
        game.Click("Canvas/Panel/CreateRoomPanel(Clone)/Bg/SureBtn");
        Until(() => Shows(Fight + "RoomId", "房间号："));
        // Trace: a Show line ending in RoomId "房间号：100001" splits at the full-width colon into
        // 100001" and then trims to 100001.
        string roomId = game.Show(Fight + "RoomId").Split('：')[1].Trim().Trim('"');
        // The peer joins by sending the number it read off the game's screen, so the peer and the
        // game agree on the room.
        peer.Send("{\"code\":1003,\"id\":\"1003\",\"roomId\":\"" + roomId + "\"}");
        // Seat 0 is where the first player to join sits, so this waits for the join to be drawn.
        Until(() => Shows(Fight + "0/Player", "昵称：赵灵儿"));
    }

    [Fact]
    public void HallShowsPlayerAndCombatRecord()
    {
        EnterHall();
        // 1200 is the game account's seeded neili, shown in the hall as soon as it opens.
        Assert.Contains("内力值：1200", game.Show(Hall));
        game.Click(Hall + "UserInfo/CombatGainsBtn");
        Until(() => Shows("Canvas/Panel/CombatPanel(Clone)/Bg/CountBg", "\"0\""));
    }

    [Fact]
    public void EnteringTheHallShowsTheSystemMessages()
    {
        // Enough messages that their frame is longer than one 1024-byte read of the socket.
        lock (game.Api.State)
            for (int i = 1; i <= 12; i++) game.Api.State.SystemMsgs[1001].Add("第" + i + "条：今日对战奖励已发放，请查收。");
        EnterHall();
        string list = "Canvas/Panel/SystemMsgPanel(Clone)/Bg/MessageScroll/Content";
        Until(() => Shows(list, "对战大厅每晚20点至22点开放双倍内力场。") && Shows(list, "擂主离开房间时房间解散，请勿中途退出。")
            && Shows(list, "第12条：今日对战奖励已发放，请查收。"));
    }

    [Fact]
    public void JoinByNumberRefusesAWrongNumberThenJoins()
    {
        EnterHall();
        peer.Send(PeerCreates);
        // Waiting for the peer's 1002 reply makes sure the room exists before the game tries to
        // join it.
        Until(() => peer.Has(1002));
        game.Click(Hall + "JoinRoomBtn");
        string keys = "Canvas/Panel/AddRoomPanel(Clone)/Bg/Keys/";
        // Each digit is a key button named by the character itself, so "999999" clicks 9 six
        // times.
        foreach (char c in "999999") game.Click(keys + c);
        game.Click(keys + "sure");
        Until(() => Shows("Canvas/PromptMessagePanel", "房间号不存在，请重新输入"));

        // Six presses of del clear the six digits typed before.
        for (int i = 0; i < 6; i++) game.Click(keys + "del");
        foreach (char c in "100001") game.Click(keys + c);
        game.Host.Wait(3);
        game.Click(keys + "sure");
        Until(() => Shows(Fight + "0/Player", "昵称：赵灵儿"));
        // The number typed, 100001, is the room that PeerCreates made.
        Assert.Contains("房间号：100001", game.Show(Fight + "RoomId"));
        // The peer must also get a 1020 frame after the game joins.
        Until(() => peer.Has(1020));
    }

    [Fact]
    public void FastMatchingJoinsAnOpenRoomOfTheStake()
    {
        EnterHall();
        peer.Send(PeerCreates);
        Until(() => peer.Has(1002));
        game.Click(Hall + "FastMatchingBtn");
        game.Click("Canvas/Panel/FastMatchingRoomPanel(Clone)/Bg/YQBtn");
        Until(() => Shows(Fight + "0/Player", "昵称：赵灵儿"));
        Assert.Contains("房间号：100001", game.Show(Fight + "RoomId"));
    }

    [Fact]
    public void ARoundFromReadyToResultAndTheNextRound()
    {
        EnterHall();
        CreateAndPeerJoins();
        game.Click(Me + "ReadyBtn");
        // The peer's own frame is needed too: TimeBg shows "2" only after both sides have acted.
        peer.Send("{\"code\":1012,\"id\":\"1003\"}");
        Until(() => Shows(Fight + "TimeBg", "\"2\""));
        peer.Send("{\"code\":1016,\"id\":\"1003\",\"pour\":\"100\"}");
        // The card is clicked from inside the poll, so the click lands as soon as the card button
        // takes input.
        Until(() => game.Host.Click(Me + "Cards/T").StartsWith("clicked"));
        game.Click(Me + "Cards/H");
        game.Click(Me + "SureHandBtn");
        peer.Send("{\"code\":1023,\"id\":\"1003\",\"hand\":\"J\"}");

        // 火 (banker) restrains 金: the player loses the bet to the banker.
        string over = "Canvas/Panel/GameOverPanel(Clone)/Bg/List";
        Until(() => Shows(over, "赵灵儿"));
        Assert.Equal(over + "/0/Name \"李逍遥\"\n" + over + "/0/Card \"火\"\n" + over + "/0/Value \"+100\"\n"
            + over + "/1/Name \"赵灵儿\"\n" + over + "/1/Card \"金\"\n" + over + "/1/Value \"-100\"\n", game.Show(over));
        // Neili goes from 1200 to 1300.5 in State; the hall check later matches "1300" as a
        // substring.
        lock (game.Api.State) Assert.Equal(1300.5m, game.Api.State.UserById(1001).GameNeili);

        game.Click("Canvas/Panel/GameOverPanel(Clone)/Bg/PlayAgainBtn");
        Until(() => Shows(Hall, "内力值：1300"));
        // The same peer and connection are used again for a second room after returning to the
        // hall.
        CreateAndPeerJoins();
        game.Click(Me + "ReadyBtn");
        peer.Send("{\"code\":1012,\"id\":\"1003\"}");
        Until(() => Shows(Fight + "TimeBg", "\"2\""));
    }

    [Fact]
    public void PlayerCardFriendKickAndLeave()
    {
        EnterHall();
        CreateAndPeerJoins();
        game.Click(Fight + "0/Player/HeadBg");
        string info = "Canvas/Panel/PlayerInfoPanel(Clone)/Bg/";
        Until(() => Shows(info, "昵称：赵灵儿"));
        game.Click(info + "AddFriendBtn");
        // The request is recorded as "1001>1003", game account to peer, so the direction is
        // checked as well.
        Until(() => room.FriendRequests.Contains("1001>1003"));

        game.Click(Fight + "0/Player/HeadBg");
        Until(() => Shows(info, "昵称：赵灵儿"));
        game.Click(info + "OutBtn");
        // Both the peer's 1033 frame and the empty seat are needed, so the kick has to reach both
        // sides.
        Until(() => peer.Has(1033) && !Shows(Fight + "0/Player", "赵灵儿"));

        // The banker leaving dissolves the room: the other sees DissolvePanel.
        game.Click(Fight + "ExitBtn");
        // After the game leaves, the peer makes a new room, and the game joins it by fast
        // matching.
        peer.Send(PeerCreates);
        Until(() => Shows(Hall, "昵称：李逍遥"));
        game.Click(Hall + "FastMatchingBtn");
        game.Click("Canvas/Panel/FastMatchingRoomPanel(Clone)/Bg/YQBtn");
        Until(() => Shows(Fight + "0/Player", "赵灵儿"));
        // rId is empty here; the dissolve panel must still appear.
        peer.Send("{\"code\":1027,\"id\":\"1003\",\"rId\":\"\"}");
        Until(() => game.Host.Click("Canvas/Panel/DissolvePanel(Clone)/Bg/BackBtn").StartsWith("clicked"));
    }

    [Fact]
    public void ASeatLeftFreeTakesTheNextPlayer()
    {
        EnterHall();
        CreateAndPeerJoins();
        string roomId = game.Show(Fight + "RoomId").Split('：')[1].Trim().Trim('"');
        using Peer second = new Peer(2001), third = new Peer(2002);
        second.Send("{\"code\":1003,\"id\":\"2001\",\"roomId\":\"" + roomId + "\"}");
        Until(() => Shows(Fight + "1/Player", "昵称：令狐冲"));
        // 赵灵儿 leaves seat 0; the next player sits there, and 令狐冲 keeps seat 1.
        peer.Send("{\"code\":1027,\"id\":\"1003\",\"rId\":\"" + roomId + "\"}");
        // Seat 0 has to be empty before the third player joins, otherwise the check below would
        // not show which seat was reused.
        Until(() => !Shows(Fight + "0/Player", "赵灵儿"));
        third.Send("{\"code\":1003,\"id\":\"2002\",\"roomId\":\"" + roomId + "\"}");
        Until(() => Shows(Fight + "0/Player", "昵称：独孤求败"));
        // The player in seat 1 must not be moved when seat 0 is filled again.
        Assert.Contains("昵称：令狐冲", game.Show(Fight + "1/Player"));
    }

    [Fact]
    public void TheKickedPlayerIsTold()
    {
        EnterHall();
        peer.Send(PeerCreates);
        Until(() => peer.Has(1002));
        game.Click(Hall + "FastMatchingBtn");
        game.Click("Canvas/Panel/FastMatchingRoomPanel(Clone)/Bg/YQBtn");
        Until(() => Shows(Fight + "0/Player", "赵灵儿"));
        // 1001 is the game's own account, so this frame targets the game in room 100001.
        peer.Send("{\"code\":1032,\"id\":\"1001\",\"rId\":\"100001\"}");
        Until(() => game.Host.Click("Canvas/Panel/KickedOutPanel(Clone)/Bg/SureBtn").StartsWith("clicked"));
        // Show's answer begins with "no active" once the fight panel is gone.
        Until(() => game.Show("Canvas/Panel/FightPanel(Clone)").StartsWith("no active"));
    }

    [Fact]
    public void ALostConnectionIsRecovered()
    {
        EnterHall();
        // With the server stopped, the two clicks send over a dead socket, so the game has to
        // notice the lost connection.
        room.Stop();
        game.Click(Hall + "UserInfo/CombatGainsBtn");
        game.Click(Hall + "UserInfo/CombatGainsBtn");
        // The new server gets the default timers; only the State is shared again.
        room = new RoomServer(8088) { State = game.Api.State };
        room.Start();
        // The limit is 20 s here instead of 15, leaving time to detect the loss and then
        // reconnect.
        Until(() => game.Host.Click("Canvas/Panel/DisConnectedPanel(Clone)/Bg/BackBtn").StartsWith("clicked"), 20);
        Until(() => Shows(Hall, "昵称：李逍遥"));
    }

    [Fact]
    public void FriendsSystemMessagesAndRulesOpenAndClose()
    {
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/FriendsPanelBtn");
        game.Click("Canvas/Panel/FriendsPanel(Clone)/Bg/FriendsBg/FriendApplyBtn");
        // activeSelf checks the object itself, not its parents, after the apply tab is opened.
        Assert.True(GameObject.Find("Canvas/Panel/FriendsPanel(Clone)/Bg/MessageBg/FriendMsgBg").activeSelf);
        game.Click("Canvas/Panel/FriendsPanel(Clone)/Bg/CloseBtn");
        game.Click("Canvas/Panel/HomePanel(Clone)/Nav/SystemMsgPanelBtn");
        game.Click("Canvas/Panel/SystemMsgPanel(Clone)/Bg/CloseBtn");

        EnterHall();
        game.Click(Hall + "UserInfo/PlayMethodBtn");
        // The rules panel opened from the hall must enable the PK text and leave the auction text
        // off.
        Assert.True(GameObject.Find("Canvas/Panel/GuizePanel(Clone)/Bg/PkText").GetComponent<Text>().enabled);
        Assert.False(GameObject.Find("Canvas/Panel/GuizePanel(Clone)/Bg/AuctionText").GetComponent<Text>().enabled);
        game.Click("Canvas/Panel/GuizePanel(Clone)/Bg/CloseBtn");
    }

    sealed class Peer : IDisposable
    {
        /// <summary>
        /// The connection is made in the field initializer, so constructing a Peer fails if nothing
        /// listens on port 8088.
        /// </summary>
        readonly TcpClient tcp = new TcpClient("127.0.0.1", 8088);
        readonly List<string> frames = new List<string>();

        public Peer(int id)
        {
            // The background reader is running before the first frame goes out, and it never keeps
            // the test process alive.
            new Thread(read) { IsBackground = true }.Start();
            // The first frame names the account this socket speaks for.
            Send("{\"code\":1001,\"id\":\"" + id + "\"}");
        }

        /// <summary>
        /// Each frame gets the '#' end mark that the game's framing splits on.
        /// </summary>
        public void Send(string json) => tcp.GetStream().Write(Encoding.UTF8.GetBytes(json + "#"));

        public bool Has(int code)
        {
            // A prefix match needs code to be the first key: Has(1002) matches {"code":1002,...},
            // and the comma stops Has(100) from matching it.
            lock (frames) return frames.Exists(f => f.StartsWith("{\"code\":" + code + ","));
        }

        void read()
        {
            var buffer = new byte[4096];
            var text = new StringBuilder();
            try
            {
                int n;
                // Read returns 0 when the other side closes, which ends the loop.
                while ((n = tcp.GetStream().Read(buffer)) > 0)
                {
                    text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    string s = text.ToString();
                    // Only text up to the last '#' is complete: "A#B#C" adds frames A and B and
                    // keeps "C" until more bytes arrive.
                    int cut = s.LastIndexOf('#');
                    if (cut < 0) continue;
                    lock (frames) frames.AddRange(s.Substring(0, cut).Split('#'));
                    // The end mark is removed along with the frames, so the next frame starts
                    // clean.
                    text.Remove(0, cut + 1);
                }
            }
            catch { }
        }

        /// <summary>
        /// Closing the socket makes the blocked Read throw, and the empty catch ends the reader
        /// thread.
        /// </summary>
        public void Dispose() => tcp.Close();
    }
}
