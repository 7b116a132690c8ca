/*
 * Matches clients into network games, relays their game traffic, and keeps high scores and
 * donations in blob storage. PrepareGame is the entry point: it prunes stale games, finds or
 * creates a player by connection id, joins that player to an open game whose player config and
 * password match, and starts the game once every non-AI slot is filled. Later per-connection calls
 * (commands, checksums, turn changes, heartbeats) look the player up in the shared player map and
 * forward to that player's game. Every public method except LeaveGame catches its own exceptions,
 * reports a short message to the supervisor callback and writes the full exception to a trace
 * source whose output is collected in an in-memory log that GetState returns. The games list and
 * player map are used without locks in this class; blob loads followed by saves run under a shared
 * lock.
 */
namespace Server.Services {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Threading.Tasks;
  using EltaZo.Libraries.Data.DataTransferObjects;
  using EltaZo.Libraries.Data.Interfaces;
  using EltaZo.Libraries.Infrastructure;
  using Helper;
  using Interfaces;
  using Model;

  public class EltaZoService : IEltaZoService {
    private const string FileNameHighScores = "highscore.xml";
    private const string FileNameDonations = "donations.xml";
    /// <summary>
    /// Copied into _useLocalStorage in the constructor, and that flag is passed to every
    /// BlobStorageHelper load and save.
    /// </summary>
    public const bool LocalServerBuild = true;


    /// <summary>
    /// Minimum client version accepted by CheckVersion and shown by GetState; as a public,
    /// non-readonly field it can be changed while the server runs.
    /// </summary>
    public string RequiredClientVersion = "5.0.1";
    /// <summary>
    /// Filled by the ListTraceListener registered in the constructor; GetState appends every line
    /// to its report.
    /// </summary>
    private readonly List<string> _log = new List<string>();

    private readonly Random _rand = new Random();
    private readonly bool _useLocalStorage;
    /// <summary>
    /// Local date the daily counters belong to; PrepareGame resets both counters and moves this
    /// forward once the date has advanced.
    /// </summary>
    private DateTime _today = DateTime.Today;

    private readonly DateTime _timeStampServerStartUtc;
    /// <summary>
    /// Daily counters shown by GetState: created counts games made in GetGame, started counts games
    /// whose start data was sent in PrepareGame.
    /// </summary>
    private int _gamesCreatedToday;
    private int _gamesStartedToday;

    /// <summary>
    /// Open games, waiting and started. A game leaves this list when it is older than a day, when
    /// every network player has lost connection, or when the last player leaves.
    /// </summary>
    private readonly List<NetworkGame> _games = new List<NetworkGame>();
    /// <summary>
    /// Players keyed by SignalR connection id; GetPlayer adds entries and OnPlayerConnectionLost
    /// removes them.
    /// </summary>
    private readonly Dictionary<string, NetworkPlayer> _playerMap = new Dictionary<string, NetworkPlayer>();
    private readonly TraceSource _traceSource;
    /// <summary>
    /// Callback of the client that last called SetSupervisor; SupervisorFeedback sends messages to
    /// it and clears it if sending throws.
    /// </summary>
    private ICallbackService _superVisor;
    /// <summary>
    /// While true, PrepareGame replies with ServiceMode set and adds the player to no game.
    /// </summary>
    private bool _serviceMode;

    /// <summary>
    /// Records the start time, traces unhandled exceptions, and routes trace events at Warning
    /// level and above into _log; Information events, such as those in PrepareGame and HeartBeat,
    /// are filtered out by that level.
    /// </summary>
    public EltaZoService() {
      _timeStampServerStartUtc = DateTime.UtcNow;
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      _useLocalStorage = LocalServerBuild;
      _traceSource = new TraceSource("EltaZo", SourceLevels.Warning);
      _traceSource.Listeners.Add(new ListTraceListener(_log));
    }

    /// <summary>
    /// Handles one client's request to join a game; the caller gets an OnPrepareGame reply while
    /// players are still missing, and game.Start is called once the last human has joined.
    /// </summary>
    public void PrepareGame(string connectionId, ICallbackService callback, PrepareDto prepareDto) {
      try {
        _traceSource.TraceEvent(TraceEventType.Information, 0, "PrepareGame");

        // Pruning runs before matching so an expired or abandoned game is never handed to the new
        // player.
        RemoveOldGames();
        RemoveLeftGames();

        // The first call after local midnight resets both daily counters.
        if (_today < DateTime.Today) {
          _gamesCreatedToday = 0;
          _gamesStartedToday = 0;
          _today = DateTime.Today;
        }

        var callbackPlayer = GetPlayer(connectionId, callback, prepareDto);
        if (_serviceMode) {
          var prepareDataWait = new OnPrepareDto() { ServiceMode = _serviceMode };
          callbackPlayer.Callback.OnPrepareGame(prepareDataWait);
          return;
        }

        var game = GetGame(prepareDto);

        // The player's number is its zero-based join order, taken before AddPlayer: the first
        // player gets 0, the second 1.
        callbackPlayer.Number = game.ConnectedPlayersCount;
        callbackPlayer.Game = game;

        game.AddPlayer(callbackPlayer);

        // The shared width shrinks to the smallest width any joining client reported, but not
        // below 26; e.g. a game at 40 and a joiner reporting 30 gives 30, a joiner reporting 20
        // gives 26.
        game.GroundWidth = Math.Min(game.GroundWidth, prepareDto.GroundWidth);
        game.GroundWidth = Math.Max(game.GroundWidth, 26);

        // Update nickname.
        game.PlayerConfig[game.ConnectedPlayersCount - 1].Nickname = callbackPlayer.Nickname;

        // Only non-AI slots are counted: with slots human, human, AI the first player waits, and
        // the second one's call starts the game.
        if (game.ConnectedPlayersCount < game.PlayerConfig.Count(p => p.Ai == false)) {
          var prepareDataWait = new OnPrepareDto { WaitingForEnemy = true };
          callbackPlayer.Callback.OnPrepareGame(prepareDataWait);
          return;
        }

        // Only the call that fills the last human slot builds start data and starts the game.
        var startData = CreateCallbackStartData(game);
        game.Start(startData, _traceSource);
        _gamesStartedToday++;
      } catch (Exception ex) {
        // The failure goes to the supervisor as a short message and to the trace log with the full
        // exception; nothing is rethrown to the hub.
        SupervisorFeedback("PrepareGame failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Replies null when the client version is at least RequiredClientVersion; otherwise replies
    /// with RequiredClientVersion and reports the outdated version to the supervisor.
    /// </summary>
    public void CheckVersion(ICallbackService callback, string clientVersion) {
      try {
        if (VersionValidator.GreaterOrEqual(clientVersion, RequiredClientVersion))
          callback.OnCheckVersion(null);
        else {
          callback.OnCheckVersion(RequiredClientVersion);
          SupervisorFeedback("Start with wrong Version " + clientVersion);
        }
      } catch (Exception ex) {
        SupervisorFeedback("CheckVersion failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Replaces any earlier supervisor; only the latest caller receives feedback.
    /// </summary>
    public void SetSupervisor(ICallbackService callback) {
      try {
        _superVisor = callback;
      } catch (Exception ex) {
        SupervisorFeedback("SetSupervisor failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Affects later PrepareGame calls only; games already open keep running.
    /// </summary>
    public void SetServiceMode(bool serviceMode) {
      try {
        _serviceMode = serviceMode;
      } catch (Exception ex) {
        SupervisorFeedback("SetServiceMode failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Builds a plain-text report of the counters, one line per open game with its creation and, if
    /// started, start time, then every captured log line separated by dashes, and sends it to the
    /// caller.
    /// </summary>
    public void GetState(ICallbackService callback) {
      try {
        var states = "";

        states += "\nServerStartUTC: " + _timeStampServerStartUtc.ToString();
        states += "\nRequiredClientVersion: " + RequiredClientVersion;
        states += "\nServiceMode: " + _serviceMode.ToString();
        states += "\nGamesCreatedToday: " + _gamesCreatedToday.ToString();
        states += "\nGamesStartedToday: " + _gamesStartedToday.ToString();
        states += "\nChannelsCount: " + _playerMap.Count.ToString();
        states += "\nGamesOpen: " + _games.Count.ToString();


        // Games are numbered from 1 in list order.
        var index = 1;
        foreach (var game in _games) {
          states += "\n " + (index++).ToString();
          states += " Create: " + game.TimeStampCreate.ToString();

          if (game.Started) {
            states += " Start: " + game.TimeStampStart.ToString();
          }
        }

        states += "\n\nLog:";
        foreach (var line in _log) {
          states += "\n ---------------------------------------------";
          states += "\n" + line;
        }

        callback.OnGetState(states);
      } catch (Exception ex) {
        SupervisorFeedback("GetState failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    public void AddCommands(string connectionId, List<CommandBaseDto> commands) {
      try {
        var callerFound = _playerMap.TryGetValue(connectionId, out var player);
        if (!callerFound)
          return;

        player.Game.AddCommands(player, commands);
      } catch (Exception ex) {
        SupervisorFeedback("AddCommands failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }


    /// <summary>
    /// Stamps the entry with a new timestamp and merges it into the stored list by game mode; load,
    /// merge and save all run under the blob lock so a concurrent upload or donation cannot
    /// interleave between them.
    /// </summary>
    public void UploadHighScores(string entry) {
      try {
        entry = HighscoreHelper.UpdateTimestamp(entry);

        var gameMode = HighscoreHelper.GetGameMode(entry);
        lock (BlobStorageHelper.BlobLockObject) {
          var entries = BlobStorageHelper.Load(FileNameHighScores, _traceSource, _useLocalStorage);

          // Deathmatch entries from clients older than 2.2.7 are dropped without error;
          // Multiplayer entries are accepted only while an open game has a player with that
          // nickname; any other mode throws into the catch below.
          switch (gameMode) {
            case GameMode.Battle:
              HighscoreHelper.UpdateSingleplayer(entry, entries);
              break;
            case GameMode.Deathmatch:
              var clientVersion = HighscoreHelper.GetVersion(entry);
              if (VersionValidator.GreaterOrEqual(clientVersion, "2.2.7"))
                HighscoreHelper.UpdateDeathMatch(entry, entries);
              break;
            case GameMode.Multiplayer:
              // Returning here inside the lock skips the save, so nothing is written for this
              // upload.
              if (!IsMultiplayerGameAlive(entry))
                return;
              HighscoreHelper.UpdateMultiplayer(entry, entries);
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }

          // Alte einträge löschen.
          entries = entries.Where(e
              => HighscoreHelper.GetNickname(e) != Constants.NoNickname
                 || HighscoreHelper.GetTimestamp(e) > DateTime.Now.AddDays(-3))
            .ToList();


          // Saving the filtered list rewrites the whole file, so entries without a nickname older
          // than three days are gone after any successful upload.
          BlobStorageHelper.Save(FileNameHighScores, entries, _traceSource, _useLocalStorage);
        }
      } catch (Exception ex) {
        SupervisorFeedback("UploadHighScores failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Sends every stored high-score entry to the caller as loaded; a null callback makes the call
    /// do nothing.
    /// </summary>
    public void RequestHighScore(ICallbackService callback) {
      try {
        if (callback == null)
          return;

        var entries = BlobStorageHelper.Load(FileNameHighScores, _traceSource, _useLocalStorage);
        callback.OnRequestHighScore(entries);
      } catch (Exception ex) {
        SupervisorFeedback("RequestHighScore failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Appends the entry unchanged, duplicates included; load, add and save share the lock with
    /// UploadHighScores because both rewrite blob files.
    /// </summary>
    public void AddDonation(string entry) {
      try {
        lock (BlobStorageHelper.BlobLockObject) {
          var entries = BlobStorageHelper.Load(FileNameDonations, _traceSource, _useLocalStorage);
          entries.Add(entry);
          BlobStorageHelper.Save(FileNameDonations, entries, _traceSource, _useLocalStorage);
        }
      } catch (Exception ex) {
        SupervisorFeedback("AddDonation failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    public void RequestDonations(ICallbackService callback) {
      try {
        if (callback == null)
          return;

        var entries = BlobStorageHelper.Load(FileNameDonations, _traceSource, _useLocalStorage);
        callback.OnRequestDonations(entries);
      } catch (Exception ex) {
        SupervisorFeedback("RequestDonations failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Uses the same matching rule as GetGame, so the count is the number of network players in the
    /// game a PrepareGame with this config and password would join, or 0 when no such game is open.
    /// </summary>
    public void GetWaitingPlayerCount(ICallbackService callback, List<PlayerDto> playerConfig, string password) {
      try {
        var count = 0;

        var game = _games.FirstOrDefault(g => !g.Started && Equals(g.PlayerConfig, playerConfig) && g.Password == password);
        if (game != null)
          count = game.GetNetworkPlayersSafe().Count;

        callback.OnGetWaitingPlayerCount(count);
      } catch (Exception ex) {
        SupervisorFeedback("GetWaitingPlayerCount failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Forwards the checksum to the player's game; calls from unknown connections are ignored.
    /// </summary>
    public void AddChecksum(string connectionId, int checksum) {
      try {
        var callerFound = _playerMap.TryGetValue(connectionId, out var player);
        if (!callerFound)
          return;

        player.Game.AddChecksum(player, checksum);
      } catch (Exception ex) {
        SupervisorFeedback("AddChecksum failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Same lookup and forwarding as AddChecksum, for lock-step turn changes.
    /// </summary>
    public void AddLockStepTurnChange(string connectionId, TurnChange change) {
      try {
        var callerFound = _playerMap.TryGetValue(connectionId, out var player);
        if (!callerFound)
          return;

        player.Game.AddLockStepTurnChange(player, change);
      } catch (Exception ex) {
        SupervisorFeedback("AddLockStepTurnChange failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Passes the heartbeat to the player, which was given OnPlayerConnectionLost as its callback
    /// in GetPlayer.
    /// </summary>
    public void HeartBeat(string connectionId) {
      try {
        _traceSource.TraceEvent(TraceEventType.Information, 0, "HeartBeat received.");
        var callerFound = _playerMap.TryGetValue(connectionId, out var player);
        if (!callerFound)
          return;

        player.HeartBeat();
      } catch (Exception ex) {
        SupervisorFeedback("HeartBeat failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Callback given to every NetworkPlayer. The player is marked lost first so RemoveLeftGames
    /// treats it as gone; LeaveGame must run before the map removal because it finds the player by
    /// connection id.
    /// </summary>
    private void OnPlayerConnectionLost(NetworkPlayer player) {
      try {
        player.ConnectionLost = true;

        if (player.Game != null)
          LeaveGame(player.ConnectionId);

        _playerMap.Remove(player.ConnectionId);

        player.Dispose();
      } catch (Exception ex) {
        SupervisorFeedback("OnPlayerConnectionLost failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Only traces the exception at Error level, so it shows up in GetState's log.
    /// </summary>
    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ex) {
      _traceSource.TraceEvent(TraceEventType.Error, 0, "Unhandled Exception! " + ex?.ExceptionObject?.ToString());
    }

    /// <summary>
    /// Drops games created more than a day ago by local time, started or not; the ToList copy lets
    /// the loop remove from _games while iterating.
    /// </summary>
    private void RemoveOldGames() {
      try {
        var limit = DateTime.Now.AddDays(-1);
        var oldGames = _games.Where(g => g.TimeStampCreate < limit).ToList();
        foreach (var oldGame in oldGames) {
          _games.Remove(oldGame);
        }
      } catch (Exception ex) {
        SupervisorFeedback("RemoveOldGames failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// Removes a game when every network player has lost connection; a game with no network players
    /// also matches, since All is true on an empty set.
    /// </summary>
    private void RemoveLeftGames() {
      try {
        var gamesToDelete = _games.Where(g => g.GetNetworkPlayersSafe().All(player => player.ConnectionLost)).ToList();
        foreach (var game in gamesToDelete) {
          _games.Remove(game);
        }
      } catch (Exception ex) {
        SupervisorFeedback("RemoveLeftGames failed: " + ex.Message);
        _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
      }
    }

    /// <summary>
    /// A known connection reuses its player and only refreshes the nickname, keeping the callback
    /// from the first call. A new connection gets a player wired to OnPlayerConnectionLost and
    /// registered in the map.
    /// </summary>
    private NetworkPlayer GetPlayer(string connectionId, ICallbackService callback, PrepareDto startData) {
      NetworkPlayer callbackPlayer;

      if (_playerMap.ContainsKey(connectionId)) {
        callbackPlayer = _playerMap[connectionId];
        callbackPlayer.Nickname = startData.Nickname;
      } else {
        callbackPlayer = new NetworkPlayer(_traceSource, OnPlayerConnectionLost, startData.Nickname, callback, connectionId);
        _playerMap.Add(connectionId, callbackPlayer);
      }

      return callbackPlayer;
    }

    /// <summary>
    /// Joins the first unstarted game whose config matches by Equals below and whose password
    /// matches exactly; otherwise creates a game from this request's width, config and password and
    /// counts it as created today.
    /// </summary>
    private NetworkGame GetGame(PrepareDto startData) {
      var game = _games.FirstOrDefault(g => !g.Started && Equals(g.PlayerConfig, startData.PlayerConfig) && g.Password == startData.Password);
      if (game == null) {
        game = new NetworkGame(startData.GroundWidth, startData.PlayerConfig, startData.Password);
        _games.Add(game);
        SupervisorFeedback("GameCreated");
        _gamesCreatedToday++;
      }

      return game;
    }

    /// <summary>
    /// Level is fixed at 1 and the terrain seed is drawn from 0 to 999; all players receive the
    /// same start object.
    /// </summary>
    private OnStartDto CreateCallbackStartData(NetworkGame game) {
      var startData = new OnStartDto {
        Level = 1,
        TerrainBuilderSeed = _rand.Next(1000),
        GroundWidth = game.GroundWidth,
        Players = new List<PlayerDto>()
      };

      // Loads the high-score file once per slot and appends the value of the first Multiplayer
      // entry for that nickname, e.g. Player1 with value 12 becomes Player1(12) and one without an
      // entry becomes Player1(0).
      foreach (var player in game.PlayerConfig) {
        var scores = BlobStorageHelper.Load(FileNameHighScores, _traceSource, _useLocalStorage);
        var entry = scores.FirstOrDefault(s => HighscoreHelper.GetGameMode(s) == GameMode.Multiplayer && HighscoreHelper.GetNickname(s) == player.Nickname);
        var value1 = entry == null ? 0 : HighscoreHelper.GetValue1(entry);

        // Finds the slot by Number; with unique numbers this is the same entry as player.
        var p = game.PlayerConfig.First(p => p.Number == player.Number);
        startData.Players.Add(new PlayerDto {
          Color = p.Color,
          Number = player.Number,
          Team = p.Team,
          Nickname = player.Nickname + $"({value1})",
          Ai = p.Ai
        });
      }

      return startData;
    }

    /// <summary>
    /// Sends on a thread-pool task so the caller never waits on the supervisor; if the call throws,
    /// the supervisor is dropped and later messages go nowhere until SetSupervisor is called again.
    /// </summary>
    private void SupervisorFeedback(string message) {
      Task.Run(() => {
        try {
          var data = new SupervisorDto { Message = message };
          _superVisor?.OnSuperVisorFeedback(data);
        } catch (Exception) {
          _superVisor = null;
        }
      });
    }

    /// <summary>
    /// Also called from OnPlayerConnectionLost. Removes the player from its game and closes the
    /// game once no connected player remains.
    /// </summary>
    public void LeaveGame(string connectionId) {
      _traceSource.TraceEvent(TraceEventType.Information, 0, "LeaveGame()");

      var callerFound = _playerMap.TryGetValue(connectionId, out var player);
      if (!callerFound)
        return;

      var game = player.Game;

      if (game == null)
        return;

      game.RemovePlayer(player);

      SupervisorFeedback("Player left game.");

      if (game.ConnectedPlayersCount == 0) {
        _games.Remove(game);
        SupervisorFeedback("Game closed.");
      }
    }

    /// <summary>
    /// Matches by nickname only, across every open game, started or waiting.
    /// </summary>
    private bool IsMultiplayerGameAlive(string entry) {
      var nickName = HighscoreHelper.GetNickname(entry);

      return _games.Any(g => g.GetNetworkPlayersSafe().Any(p => p.Nickname == nickName));
    }

    /// <summary>
    /// Treats two configs as equal when they have the same size and, for each AI/team combination
    /// in config1, the same number of slots; colors, numbers and nicknames are ignored. E.g. human
    /// on team 1 and human on team 2 matches the same pair in reverse order, but not two humans on
    /// team 1.
    /// </summary>
    private bool Equals(IList<PlayerDto> config1, ICollection<PlayerDto> config2) {

      if (config1.Count != config2.Count)
        return false;

      foreach (var player in config1) {
        var count1 = config1.Count(p => p.Ai == player.Ai && p.Team == player.Team);
        var count2 = config2.Count(p => p.Ai == player.Ai && p.Team == player.Team);

        if (count1 != count2)
          return false;
      }

      return true;
    }

  }
}
