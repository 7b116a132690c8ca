/*
 * Runs a NetworkGame directly, with no network, to check its relay rules. Each player's callback
 * service is a fake that records every call and can be told to throw. Each test adds players,
 * drives the game's methods, then reads the recorded callbacks to see who was told what. The last
 * test checks the client version comparison on its own.
 */
using System.Diagnostics;
using EltaZo.Libraries.Data.DataTransferObjects;
using EltaZo.Libraries.Data.Interfaces;
using EltaZo.Libraries.Infrastructure;
using Server.Model;
using Xunit;

namespace EltaZo.Tests;

public class ServerRuleTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with a fresh, empty game.
    /// </summary>
    private readonly NetworkGame _game = new(40, [], "pw");

    /// <summary>
    /// Returns the fake, not the player, so a test can read the callbacks this player received. The
    /// player itself is read back through GetNetworkPlayersSafe.
    /// </summary>
    private Fake AddPlayer(int number)
    {
        var (callback, fake) = Fake.Create<ICallbackService>();
        var player = new NetworkPlayer(new TraceSource("test"), null, "p" + number, callback, "c" + number) { Number = number, Game = _game };
        _game.AddPlayer(player);
        return fake;
    }

    [Fact]
    public void CommandsAreRelayedOnlyOnceEveryPlayerHasSent()
    {
        var first = AddPlayer(0);
        var second = AddPlayer(1);
        var players = _game.GetNetworkPlayersSafe();

        _game.AddCommands(players[0], [new ChatDto { Text = "a" }]);
        // A second batch from a player who has already sent this round is dropped. Nothing is
        // relayed while player 1 has still not sent.
        _game.AddCommands(players[0], [new ChatDto { Text = "ignored" }]);
        Assert.Empty(first.Calls);

        _game.AddCommands(players[1], [new ChatDto { Text = "b" }]);
        foreach (var fake in new[] { first, second })
        {
            // Each player gets exactly one OnExecuteCommands call, holding both batches in player
            // order.
            var sent = (List<CommandBaseDto>)Assert.Single(fake.CallsTo("OnExecuteCommands"))[0]!;
            Assert.Equal(["a", "b"], sent.Cast<ChatDto>().Select(c => c.Text));
        }

        // The next round starts empty.
        _game.AddCommands(players[1], []);
        Assert.Single(first.CallsTo("OnExecuteCommands"));
    }

    [Fact]
    public void OnlyDifferingChecksumsReportOutOfSync()
    {
        var first = AddPlayer(0);
        var lost = AddPlayer(1);
        var players = _game.GetNetworkPlayersSafe();

        _game.AddChecksum(players[0], 5);
        _game.AddChecksum(players[1], 5);
        Assert.Empty(first.CallsTo("OnOutOfSync"));

        // The lost player's checksum still takes part in the comparison, 5 against 6, but only the
        // connected player is told of the mismatch.
        players[1].ConnectionLost = true;
        _game.AddChecksum(players[0], 5);
        _game.AddChecksum(players[1], 6);
        Assert.Single(first.CallsTo("OnOutOfSync"));
        Assert.Empty(lost.CallsTo("OnOutOfSync"));
    }

    [Fact]
    public void StartAndLeaveReachEveryPlayerWhenOneCallbackFails()
    {
        var failing = AddPlayer(0);
        var other = AddPlayer(1);
        AddPlayer(2);
        // Player 0's callback throws for these two methods. The game keeps the exception on that
        // player and still reaches the other players.
        failing.Throws.UnionWith(["OnStartGame", "OnPlayerLeft"]);
        var players = _game.GetNetworkPlayersSafe();

        _game.Start(new OnStartDto(), new TraceSource("test"));
        Assert.Single(other.CallsTo("OnStartGame"));
        Assert.IsType<InvalidOperationException>(players[0].CommunicationException);

        _game.RemovePlayer(players[2]);
        // The others receive the removed player's number, 2, and two players stay connected.
        Assert.Equal(2, Assert.Single(other.CallsTo("OnPlayerLeft"))[0]);
        Assert.Equal(2, _game.ConnectedPlayersCount);
    }

    [Fact]
    public void VersionsCompareByTheirFirstThreeNumbers()
    {
        // Parts compare as numbers, so 10 beats 9. A fourth part is ignored, and fewer than three
        // parts throw.
        Assert.True(VersionValidator.GreaterOrEqual("2.10.0", "2.9.9"));
        Assert.True(VersionValidator.GreaterOrEqual("5.0.1", "5.0.1.9"));
        Assert.False(VersionValidator.GreaterOrEqual("5.0.0", "5.0.1"));
        Assert.False(VersionValidator.GreaterOrEqual("4.9.9", "5.0.1"));
        Assert.ThrowsAny<Exception>(() => VersionValidator.GreaterOrEqual("5.0", "5.0.1"));
    }
}
