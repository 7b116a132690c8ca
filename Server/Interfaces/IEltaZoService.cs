/*
 * Contract for the game server. Some operations address a player by a connection id string, and
 * others receive an ICallbackService. Every member returns void, so any result or reply has to
 * reach the client through callback methods rather than return values.
 */
using System.Collections.Generic;
using EltaZo.Libraries.Data.DataTransferObjects;
using EltaZo.Libraries.Data.Interfaces;

namespace Server.Interfaces
{
	public interface IEltaZoService
	{
		void CheckVersion(ICallbackService callback, string clientVersion);
		void SetSupervisor(ICallbackService callback);
		void PrepareGame(string connectionId, ICallbackService callback, PrepareDto prepareDto);
		void LeaveGame(string connectionId);
		void SetServiceMode(bool active);
		void GetState(ICallbackService callback);
		void AddCommands(string connectionId, List<CommandBaseDto> commands);
		void AddChecksum(string connectionId, int id);
		void AddLockStepTurnChange(string connectionId, TurnChange change);
		void HeartBeat(string connectionId);
		void UploadHighScores(string entry);
		void RequestHighScore(ICallbackService callback);
		void AddDonation(string entry);
		void RequestDonations(ICallbackService callback);
		/// <summary>
		/// Takes the same player configuration and password that a NetworkGame is created with, and
		/// answers through the callback.
		/// </summary>
		void GetWaitingPlayerCount(ICallbackService callback, List<PlayerDto> playerConfig, string password);
	}
}
