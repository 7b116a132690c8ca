/*
 * Tests the real server end to end: each test builds the host as Program does, starts it on its
 * own loopback port and connects SignalR clients over HTTP. Each Client queues every callback it
 * receives under the method name. A test invokes hub methods and then awaits the matching callback
 * with Next, so callbacks sent before the test asks for them are not lost. The tests cover version
 * checks, supervisor feedback, matchmaking, the lockstep relay, leaving and heartbeats, and the
 * highscore and donation files. Test parallelization is turned off for the assembly because each
 * test sets the process-wide HOME variable and runs its own host.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using EltaZo.Libraries.Data.DataTransferObjects;
using EltaZo.Libraries.Infrastructure;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EltaZo.Tests;

/// <summary>
/// Each test starts the server as Program builds it, on a free loopback port, with HOME pointed
/// at a fresh folder so highscore.xml and donations.xml land in its Desktop folder.
/// </summary>
public sealed class ServerTests : IAsyncLifetime
{
    /// <summary>
    /// Every client a test opens, kept so DisposeAsync can close all their connections before the
    /// host stops.
    /// </summary>
    private readonly List<Client> _clients = new();
    private IHost _host = null!;
    private string _url = null!;
    private string _desktop = null!;

    public async Task InitializeAsync()
    {
        // HOME is set before the host is built, so the server's files resolve into this fresh
        // folder rather than the real user profile.
        var home = Directory.CreateTempSubdirectory("eltazo-home").FullName;
        _desktop = Directory.CreateDirectory(Path.Combine(home, "Desktop")).FullName;
        Environment.SetEnvironmentVariable("HOME", home);

        // Binding to port 0 lets the OS choose a free port. The listener is stopped again so the
        // host can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();

        // Raises the log level to Warning, which keeps server output out of test runs.
        _host = Program.CreateHostBuilder(["--urls", _url, "--Logging:LogLevel:Default=Warning"]).Build();
        await _host.StartAsync();
    }

    public async Task DisposeAsync()
    {
        // Connections are closed before the host stops, so no client is left waiting on a server
        // that has gone away.
        foreach (var client in _clients)
            await client.Connection.DisposeAsync();
        await _host.StopAsync();
        _host.Dispose();
    }

    [Fact]
    public async Task StatusPageAnswers()
    {
        using var http = new HttpClient();
        Assert.Equal("EltaZo server is running.", await http.GetStringAsync(_url + "/"));
    }

    [Fact]
    public async Task CheckVersionAcceptsCurrentAndRejectsOldClients()
    {
        var supervisor = await ConnectAsync();
        // Once SetSupervisor is called, this connection receives OnSuperVisorFeedback messages
        // about other clients.
        await supervisor.Connection.InvokeAsync("SetSupervisor");
        var client = await ConnectAsync();

        await client.Connection.InvokeAsync("CheckVersion", "5.0.1");
        // A current client gets null back. An old client instead gets the required version, and
        // the supervisor is told of the attempt.
        Assert.Null(await client.Next<string>("OnCheckVersion"));

        await client.Connection.InvokeAsync("CheckVersion", "4.9.9");
        Assert.Equal("5.0.1", await client.Next<string>("OnCheckVersion"));
        Assert.Equal("Start with wrong Version 4.9.9", (await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback")).Message);
    }

    [Fact]
    public async Task SupervisorReadsStateAndSwitchesServiceMode()
    {
        var supervisor = await ConnectAsync();
        await supervisor.Connection.InvokeAsync("SetSupervisor");
        var player = await ConnectAsync();

        // While service mode is on, PrepareGame answers with ServiceMode set instead of opening a
        // game, so GamesOpen in the state report stays 0.
        await supervisor.Connection.InvokeAsync("SetServiceMode", true);
        await player.Connection.InvokeAsync("PrepareGame", Prepare("Alice", 40));
        Assert.True((await player.Next<OnPrepareDto>("OnPrepareGame")).ServiceMode);

        await supervisor.Connection.InvokeAsync("GetState");
        // The state comes back as plain text, so the test checks it line by line with Contains.
        var state = await supervisor.Next<string>("OnGetState");
        Assert.Contains("RequiredClientVersion: 5.0.1", state);
        Assert.Contains("ServiceMode: True", state);
        Assert.Contains("GamesOpen: 0", state);

        await supervisor.Connection.InvokeAsync("SetServiceMode", false);
        await player.Connection.InvokeAsync("PrepareGame", Prepare("Alice", 40));
        var answer = await player.Next<OnPrepareDto>("OnPrepareGame");
        Assert.False(answer.ServiceMode);
        Assert.True(answer.WaitingForEnemy);
        // With service mode off, the same request opens a waiting game, and the supervisor hears
        // GameCreated.
        Assert.Equal("GameCreated", (await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback")).Message);
    }

    [Fact]
    public async Task MatchmakingStartsOnceEveryHumanSlotIsFilled()
    {
        var (alice, bob) = await StartGameAsync();

        var aliceStart = await alice.Next<OnStartDto>("OnStartGame");
        var bobStart = await bob.Next<OnStartDto>("OnStartGame");
        // Players are numbered in the order they joined. The start data carries Bob's ground width
        // of 30 rather than Alice's 40.
        Assert.Equal(0, aliceStart.PlayerNumber);
        Assert.Equal(1, bobStart.PlayerNumber);
        Assert.Equal(30, bobStart.GroundWidth);
        // The AI slot has an empty nickname and is marked Ai. Only the two human slots had to be
        // filled before the start.
        Assert.Equal(["Alice(0)", "Bob(0)", "(0)"], bobStart.Players.Select(p => p.Nickname));
        Assert.True(bobStart.Players[2].Ai);

        // A different password opens a game of its own.
        var carol = await ConnectAsync();
        await carol.Connection.InvokeAsync("PrepareGame", Prepare("Carol", 20, "other"));
        // Carol's password matches no open game, so she waits alone, and the waiting count for
        // that password is 1.
        Assert.True((await carol.Next<OnPrepareDto>("OnPrepareGame")).WaitingForEnemy);
        await carol.Connection.InvokeAsync("GetWaitingPlayerCount", Config(), "other");
        Assert.Equal(1, await carol.Next<int>("OnGetWaitingPlayerCount"));

        // The type names in a message may only name the data transfer objects.
        var prepare = Prepare("Dave", 20, "third");
        // Swapping in a Collection<PlayerDto> for the list makes TypeNameHandling.Auto write a
        // type name that is not a DTO type, and the server refuses the call with a HubException.
        prepare.PlayerConfig = new Collection<PlayerDto>(Config());
        await Assert.ThrowsAsync<HubException>(() => carol.Connection.InvokeAsync("PrepareGame", prepare));
    }

    [Fact]
    public async Task LockStepRelayWaitsForEveryPlayer()
    {
        var (alice, bob) = await StartGameAsync();
        var outsider = await ConnectAsync();

        // The outsider is in no game, so its commands are ignored. The final assertion checks that
        // it never receives a relay.
        await outsider.Connection.InvokeAsync("AddCommands", new List<CommandBaseDto> { new ChatDto() });
        await alice.Connection.InvokeAsync("AddCommands", new List<CommandBaseDto> { new ChatDto { Text = "hi", Player = 0 } });
        await bob.Connection.InvokeAsync("AddCommands", new List<CommandBaseDto> { new MoveDto { UnitIds = [4, 5], TargetId = 9 } });
        foreach (var client in new[] { alice, bob })
        {
            // Both players get the commands in player order, and the concrete types survive thanks
            // to the type names written by the protocol.
            var commands = await client.Next<List<CommandBaseDto>>("OnExecuteCommands");
            Assert.Equal("hi", Assert.IsType<ChatDto>(commands[0]).Text);
            Assert.Equal([4, 5], Assert.IsType<MoveDto>(commands[1]).UnitIds);
        }

        await alice.Connection.InvokeAsync("AddChecksumAsync", 7);
        await bob.Connection.InvokeAsync("AddChecksumAsync", 8);
        // Checksums 7 and 8 differ, so each player receives OnOutOfSync. The call has no payload,
        // so only its arrival is awaited.
        await alice.Next<object>("OnOutOfSync");
        await bob.Next<object>("OnOutOfSync");

        await alice.Connection.InvokeAsync("AddLockStepTurnChangeAsync", TurnChange.AddFrame);
        await bob.Connection.InvokeAsync("AddLockStepTurnChangeAsync", TurnChange.AddFrame);
        // When both players ask for AddFrame, that change is sent out. When they disagree, the
        // result is None.
        Assert.Equal(TurnChange.AddFrame, await bob.Next<TurnChange>("OnChangeLockStepTurn"));
        await alice.Connection.InvokeAsync("AddLockStepTurnChangeAsync", TurnChange.AddFrame);
        await bob.Connection.InvokeAsync("AddLockStepTurnChangeAsync", TurnChange.SubtractFrame);
        Assert.Equal(TurnChange.None, await bob.Next<TurnChange>("OnChangeLockStepTurn"));

        Assert.False(outsider.Received("OnExecuteCommands"));
    }

    [Fact]
    public async Task LeavingPlayersAreReportedAndTheEmptyGameCloses()
    {
        var supervisor = await ConnectAsync();
        await supervisor.Connection.InvokeAsync("SetSupervisor");
        var (alice, bob) = await StartGameAsync();
        Assert.Equal("GameCreated", (await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback")).Message);

        await alice.Connection.InvokeAsync("LeaveGame");
        // Bob is told the number of the player who left, 0. Alice, who left herself, gets no such
        // callback.
        Assert.Equal(0, await bob.Next<int>("OnPlayerLeft"));
        Assert.Equal("Player left game.", (await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback")).Message);

        // Feedback is sent from the thread pool, so the last two messages may come in any order.
        await bob.Connection.InvokeAsync("LeaveGame");
        // Both messages are read first and then sorted, which makes the check independent of
        // arrival order.
        var last = new[] { await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback"), await supervisor.Next<SupervisorDto>("OnSuperVisorFeedback") };
        Assert.Equal(["Game closed.", "Player left game."], last.Select(m => m.Message).Order());
        Assert.False(alice.Received("OnPlayerLeft"));
    }

    [Fact]
    public async Task MissingHeartBeatCountsAsLeaving()
    {
        var (alice, bob) = await StartGameAsync();
        await alice.Connection.InvokeAsync("HeartBeat");
        await bob.Connection.InvokeAsync("HeartBeat");

        // Bob keeps beating, Alice falls silent for the 10 s timeout.
        for (var i = 0; i < 6 && !bob.Received("OnPlayerLeft"); i++)
        {
            await Task.Delay(2500);
            await bob.Connection.InvokeAsync("HeartBeat");
        }

        // Bob learns that player 0 is gone, while Alice gets nothing, because her connection is
        // still open.
        Assert.Equal(0, await bob.Next<int>("OnPlayerLeft"));
        Assert.False(alice.Received("OnPlayerLeft"));
    }

    [Fact]
    public async Task HighScoresKeepTheBestRecordsInTheDesktopFile()
    {
        var client = await ConnectAsync();
        // The Battle uploads of 50 and 70 keep only 50. The two Deathmatch uploads keep only Bob's
        // entry.
        await client.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Battle, "Alice", 1, 50, 0, "5.0.1"));
        await client.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Battle, "Alice", 1, 70, 0, "5.0.1"));
        await client.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Deathmatch, "Alice", 3, 20, 0, "2.2.6"));
        await client.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Deathmatch, "Bob", 4, 10, 0, "2.2.7"));
        // The Multiplayer upload comes from a client that is in no game, and it does not appear,
        // which leaves two entries.
        await client.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Carol", 1, 1, 0, "5.0.1"));

        await client.Connection.InvokeAsync("RequestHighScore");
        var entries = await client.Next<List<string>>("OnRequestHighScore");
        Assert.Equal(2, entries.Count);
        Assert.Equal(50, HighscoreHelper.GetValue2(entries.Single(e => HighscoreHelper.GetGameMode(e) == GameMode.Battle)));
        Assert.Equal("Bob", HighscoreHelper.GetNickname(entries.Single(e => HighscoreHelper.GetGameMode(e) == GameMode.Deathmatch)));
        // The file in the Desktop folder under the test's HOME holds the kept records.
        Assert.Contains("Bob", File.ReadAllText(Path.Combine(_desktop, "highscore.xml")));
    }

    [Fact]
    public async Task MultiplayerScoresAddUpWhileTheGameIsAlive()
    {
        var (alice, _) = await StartGameAsync();
        await alice.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Alice", 1, 10, 0, "5.0.1"));
        // While the game is alive, a player's Multiplayer uploads add up into one entry: 1 + 2 = 3
        // and 10 + 5 = 15.
        await alice.Connection.InvokeAsync("UploadHighScores", HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Alice", 2, 5, 0, "5.0.1"));

        await alice.Connection.InvokeAsync("RequestHighScore");
        var entry = Assert.Single(await alice.Next<List<string>>("OnRequestHighScore"));
        Assert.Equal((3, 15), (HighscoreHelper.GetValue1(entry), HighscoreHelper.GetValue2(entry)));
    }

    [Fact]
    public async Task DonationsAreAppendedAndReturned()
    {
        var client = await ConnectAsync();
        await client.Connection.InvokeAsync("AddDonation", DonationHelper.CreateEntry("5 EUR"));
        await client.Connection.InvokeAsync("AddDonation", DonationHelper.CreateEntry("3 EUR"));

        await client.Connection.InvokeAsync("RequestDonations");
        var donations = await client.Next<List<string>>("OnRequestDonations");
        // Donations come back in upload order, and the file is written to the Desktop folder.
        Assert.Equal(["5 EUR", "3 EUR"], donations.Select(DonationHelper.GetValue));
        Assert.True(File.Exists(Path.Combine(_desktop, "donations.xml")));
    }

    /// <summary>
    /// Three slots: two humans on opposing teams and an AI on team 1. Matchmaking waits only for
    /// the two human slots.
    /// </summary>
    private static List<PlayerDto> Config() =>
    [
        new() { Number = 0, Team = 0, Color = WorldColor.DeepSkyBlue },
        new() { Number = 1, Team = 1, Color = WorldColor.LightCoral },
        new() { Number = 2, Team = 1, Color = WorldColor.LawnGreen, Ai = true },
    ];

    /// <summary>
    /// The client version from Constants is used, which CheckVersion accepts. Tests that share the
    /// default password "pw" join the same game.
    /// </summary>
    private static PrepareDto Prepare(string nickname, int groundWidth, string password = "pw") => new()
    {
        ClientVersion = Constants.ClientVersion,
        GroundWidth = groundWidth,
        Nickname = nickname,
        Password = password,
        PlayerConfig = Config(),
    };

    /// <summary>
    /// Alice opens a game and waits alone, so the waiting count is 1. Bob's PrepareGame with the
    /// same password fills the second human slot. OnStartGame is left in each client's queue for
    /// the caller to read.
    /// </summary>
    private async Task<(Client Alice, Client Bob)> StartGameAsync()
    {
        var alice = await ConnectAsync();
        await alice.Connection.InvokeAsync("PrepareGame", Prepare("Alice", 40));
        Assert.True((await alice.Next<OnPrepareDto>("OnPrepareGame")).WaitingForEnemy);
        await alice.Connection.InvokeAsync("GetWaitingPlayerCount", Config(), "pw");
        Assert.Equal(1, await alice.Next<int>("OnGetWaitingPlayerCount"));

        var bob = await ConnectAsync();
        await bob.Connection.InvokeAsync("PrepareGame", Prepare("Bob", 30));
        return (alice, bob);
    }

    private async Task<Client> ConnectAsync()
    {
        var client = new Client(new HubConnectionBuilder()
            .WithUrl(_url + "/api/v1/hubs/EltaZoServer")
            .AddNewtonsoftJsonProtocol(o => o.PayloadSerializerSettings.TypeNameHandling = TypeNameHandling.Auto)
            .Build());
        _clients.Add(client);
        await client.Connection.StartAsync();
        return client;
    }

    /// <summary>
    /// Queues every callback the server sends, by method name.
    /// </summary>
    private sealed class Client
    {
        /// <summary>
        /// One unbounded channel per callback name. Writes never block or fail, and readers take
        /// messages in arrival order.
        /// </summary>
        private readonly ConcurrentDictionary<string, Channel<object?>> _received = new();

        public Client(HubConnection connection)
        {
            Connection = connection;
            // Handlers are registered in the constructor, before StartAsync, so no early callback
            // can slip past unqueued.
            Listen<string>("OnCheckVersion");
            Listen<OnPrepareDto>("OnPrepareGame");
            Listen<OnStartDto>("OnStartGame");
            Listen<string>("OnGetState");
            Listen<SupervisorDto>("OnSuperVisorFeedback");
            Listen<List<CommandBaseDto>>("OnExecuteCommands");
            Listen<TurnChange>("OnChangeLockStepTurn");
            Listen<int>("OnPlayerLeft");
            Listen<List<string>>("OnRequestHighScore");
            Listen<List<string>>("OnRequestDonations");
            Listen<int>("OnGetWaitingPlayerCount");
            // OnOutOfSync carries no payload, so a null is queued as a marker of its arrival.
            connection.On("OnOutOfSync", () => Queue("OnOutOfSync").Writer.TryWrite(null));
        }

        public HubConnection Connection { get; }

        public async Task<T> Next<T>(string method)
        {
            // Each wait gives up after 20 s by cancelling the read, so a callback that never comes
            // fails the test instead of hanging it.
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            return (T)(await Queue(method).Reader.ReadAsync(timeout.Token))!;
        }

        /// <summary>
        /// Checks without waiting whether a message is queued and leaves it in the queue, so it
        /// only shows what has arrived so far.
        /// </summary>
        public bool Received(string method) => Queue(method).Reader.Count > 0;

        private void Listen<T>(string method) => Connection.On<T>(method, value => Queue(method).Writer.TryWrite(value));

        /// <summary>
        /// GetOrAdd makes the first Next or the first received callback create the queue, whichever
        /// comes first.
        /// </summary>
        private Channel<object?> Queue(string method) => _received.GetOrAdd(method, _ => Channel.CreateUnbounded<object?>());
    }
}
