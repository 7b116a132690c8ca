using EltaZo.Libraries.Data.DataTransferObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EltaZo.Libraries.Data.Interfaces
{
    /// <summary>
    /// Callbacks from the server to the client; each returns a Task.
    /// </summary>
    public interface ICallbackService
	{
		#region Client Commands
		/// <summary>
		/// Reply to CheckVersion, carrying the error text.
		/// </summary>
		Task OnCheckVersion(string error);

		/// <summary>
		/// Called when server receives a command to prepare the game.
		/// </summary>
		/// <param name="data">Container for communication.</param>
		/// <returns></returns>
		Task OnPrepareGame(OnPrepareDto data);

		/// <summary>
		/// Called when server receives a command to start the game.
		/// </summary>
		/// <param name="data">Container for communication.</param>
		/// <returns></returns>
		Task OnStartGame(OnStartDto data);

		/// <summary>
		/// Called when server receives a command to update.
		/// </summary>
		/// <returns></returns>
		Task OnGetState(string data);

		/// <summary>
		/// Delivers supervisor messages after SetSupervisor.
		/// </summary>
		Task OnSuperVisorFeedback(SupervisorDto data);

		/// <summary>
		/// Called when server receives a command to start the game
		/// </summary>
		/// <returns></returns>
		Task OnExecuteCommands(List<CommandBaseDto> data);

		/// <summary>
		/// Called when server sends a message, that a player is out of sync.
		/// </summary>
		/// <returns></returns>
		Task OnOutOfSync();

		/// <summary>
		/// Called if a turn change was registered.
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		Task OnChangeLockStepTurn(TurnChange change);

		/// <summary>
		/// Called if a Player left the game.
		/// </summary>
		/// <param name="player"></param>
		/// <returns></returns>
		Task OnPlayerLeft(int player);

		/// <summary>
		/// A callback to ensure the client is still connected to the server.
		/// </summary>
		/// <returns></returns>
		Task OnConnectionCheck();

		/// <summary>
		/// Reply to RequestHighScore, with the entries as strings.
		/// </summary>
		Task OnRequestHighScore(List<string> entries);
		#endregion Commands

		/// <summary>
		/// Called to get various donations.
		/// </summary>
		/// <param name="donations"></param>
		/// <returns></returns>
		Task OnRequestDonations(List<string> donations);

		/// <summary>
		/// Called to get the count of the players waiting for a new game(room) 
		/// </summary>
		/// <param name="count">the player count</param>
		/// <returns></returns>
		Task OnGetWaitingPlayerCount(int count);
	}
}
