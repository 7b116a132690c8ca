/*
 * Synchronous counterparts of ICallbackService callbacks with the same names; Update is the only
 * member without one, and state, command execution, turn change, supervisor and connection-check
 * callbacks have no counterpart here.
 */
using EltaZo.Libraries.Data.DataTransferObjects;
using System.Collections.Generic;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface IServerCallbackSynchronizer
	{
		void Update();

		void OnCheckVersion(string error);

		void OnPrepareGame(OnPrepareDto data);

		void OnStartGame(OnStartDto startData);

		void OnOutOfSync();

		/// <summary>
		/// Called if a Player left the game.
		/// </summary>
		/// <param name="playerIndex"></param>
		void OnPlayerLeft(int playerIndex);

		void OnRequestHighScore(List<string> entries);

		void OnRequestDonations(List<string> donations);

		void OnGetWaitingPlayerCount(int count);
	}
}
