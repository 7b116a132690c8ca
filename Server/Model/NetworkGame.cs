/*
 * Coordinates one multiplayer match in lock-step rounds. For commands, checksums and turn changes,
 * each player submits once per round into a dictionary keyed by player. When the number of entries
 * reaches the number of connected players, the round is resolved, broadcast to every player whose
 * connection is not lost, and cleared. Failed callbacks are stored on the player's
 * CommunicationException, so one broken client does not stop the broadcast to the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EltaZo.Libraries.Data.DataTransferObjects;

namespace Server.Model
{
	public class NetworkGame
	{
		private readonly object _commandSetLock = new object();
		private readonly List<NetworkPlayer> _networkPlayers = new List<NetworkPlayer>();
		private readonly Dictionary<NetworkPlayer, int> _syncCheckSums = new Dictionary<NetworkPlayer, int>();
		private readonly Dictionary<NetworkPlayer, TurnChange> _lockStepTurnChange = new Dictionary<NetworkPlayer, TurnChange>();
		private readonly Dictionary<NetworkPlayer, List<CommandBaseDto>> _currentCommandSet = new Dictionary<NetworkPlayer, List<CommandBaseDto>>();

		public NetworkGame(int groundWidth, IList<PlayerDto> playerConfig, string password)
		{
			TimeStampCreate = DateTime.Now;
			GroundWidth = groundWidth;
			PlayerConfig = playerConfig;
			Password = password;
		}

		public int GroundWidth { get; set; }
		public bool Started { get; private set; }
		public DateTime TimeStampCreate { get; private set; }
		public DateTime TimeStampStart { get; private set; }
		public int ConnectedPlayersCount => _networkPlayers.Count;
		public IList<PlayerDto> PlayerConfig { get; set; }
		public string Password { get; set; }

		public void AddPlayer(NetworkPlayer player)
		{
			lock (_networkPlayers)
			{
				_networkPlayers.Add(player);
			}
		}
		/// <summary>
		/// Notifies the other players before removing the leaving player, so the leaving player is
		/// still in the snapshot and is skipped by the identity check.
		/// </summary>
		public void RemovePlayer(NetworkPlayer player)
		{
			SendPlayerLeft(player);

			lock (_networkPlayers)
			{
				_networkPlayers.Remove(player);
			}
		}

		public void Start(OnStartDto onStartData, TraceSource traceSource)
		{
			Started = true;
			TimeStampStart = DateTime.Now;

			foreach (var networkPlayer in GetNetworkPlayersSafe())
			{
				// One shared OnStartDto is changed before each call, so every player receives the
				// same data with only its own PlayerNumber.
				onStartData.PlayerNumber = networkPlayer.Number;
				try
				{
					networkPlayer.Callback.OnStartGame(onStartData);
				}
				catch (Exception e)
				{
					networkPlayer.CommunicationException = e;
				}
			}
		}

		/// <summary>
		/// Drops a player's pending command submission so it is not counted in the current round.
		/// </summary>
		public void RemoveCommands(NetworkPlayer player)
		{
			lock (_commandSetLock)
			{
				_currentCommandSet.Remove(player);
			}
		}

		public void AddCommands(NetworkPlayer player, List<CommandBaseDto> commands)
		{
			lock (_commandSetLock)
			{
				// A second submission from the same player in the same round is ignored, and the
				// first one is kept.
				if (!_currentCommandSet.ContainsKey(player))
				{
					_currentCommandSet.Add(player, commands);
				}

				// With three players, the first two calls return here; the third merges all three
				// command lists and broadcasts them.
				if (_currentCommandSet.Count < _networkPlayers.Count)
				{
					return;
				}

				// Commands are flattened into one list before the clear, because the clear would
				// otherwise discard them.
				var allCommands = _currentCommandSet.SelectMany(i => i.Value).ToList();

				_currentCommandSet.Clear();

				foreach (var networkPlayer in GetNetworkPlayersSafe())
				{
					if (!networkPlayer.ConnectionLost)
					{
						try
						{
							networkPlayer.Callback.OnExecuteCommands(allCommands);
						}
						catch (Exception e)
						{
							networkPlayer.CommunicationException = e;
						}
					}
				}
			}
		}

		public void AddChecksum(NetworkPlayer player, int checkSum)
		{
			lock (_syncCheckSums)
			{
				if (!_syncCheckSums.ContainsKey(player))
				{
					_syncCheckSums.Add(player, checkSum);
				}

				if (_syncCheckSums.Count < _networkPlayers.Count)
				{
					return;
				}

				// SyncTest compares every checksum with the first one. For example, 5, 5 and 7
				// trigger OnOutOfSync, while 5, 5 and 5 send nothing.
				SyncTest(_syncCheckSums.Select(s => s.Value).ToList());

				_syncCheckSums.Clear();
			}
		}

		public void AddLockStepTurnChange(NetworkPlayer player, TurnChange change)
		{
			lock (_lockStepTurnChange)
			{
				if (!_lockStepTurnChange.ContainsKey(player))
				{
					_lockStepTurnChange.Add(player, change);
				}

				if (_lockStepTurnChange.Count < _networkPlayers.Count)
				{
					return;
				}

				// Any disagreement among players turns the result into None; otherwise the calling
				// player's own change is broadcast.
				var first = _lockStepTurnChange.Values.First();

				// Wenn ein Spieler was anderes will also alle, ansonsten auf None setzen
				if (_lockStepTurnChange.Values.Any(v => v != first))
				{
					// The value broadcast otherwise is this call's own change parameter, which in
					// that case equals every stored value.
					change = TurnChange.None;
				}

				foreach (var networkPlayer in GetNetworkPlayersSafe())
				{
					if (!networkPlayer.ConnectionLost)
					{
						try
						{
							networkPlayer.Callback.OnChangeLockStepTurn(change);
						}
						catch (Exception e)
						{
							networkPlayer.CommunicationException = e;
						}
					}
				}

				// Cleared only after the broadcast, so submissions for the next round start from
				// an empty dictionary.
				_lockStepTurnChange.Clear();
			}
		}

		/// <summary>
		/// Returns a copy, so broadcast loops can run without holding the lock and are not affected
		/// by concurrent AddPlayer or RemovePlayer calls.
		/// </summary>
		public IList<NetworkPlayer> GetNetworkPlayersSafe()
		{
			lock (_networkPlayers)
			{
				return _networkPlayers.ToList();
			}
		}

		private void SyncTest(IList<int> allChecksums)
		{
			if (allChecksums.Any(s => s != allChecksums[0]))
			{
				foreach (var networkPlayer in GetNetworkPlayersSafe())
				{
					if (!networkPlayer.ConnectionLost)
					{
						try
						{
							networkPlayer.Callback.OnOutOfSync();
						}
						catch (Exception) { /* Dann halt nicht :) */ }
					}
				}
			}
		}

		private void SendPlayerLeft(NetworkPlayer leftPlayer)
		{
			foreach (var networkPlayer in GetNetworkPlayersSafe())
			{
				if (networkPlayer != leftPlayer && !networkPlayer.ConnectionLost)
				{
					try
					{
						networkPlayer.Callback.OnPlayerLeft(leftPlayer.Number);
					}
					catch (Exception e)
					{
						networkPlayer.CommunicationException = e;
					}
				}
			}
		}
	}
}
