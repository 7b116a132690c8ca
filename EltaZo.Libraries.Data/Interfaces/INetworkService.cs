/*
 * Client network contract: ConnectToServerAsync takes the server URL and an
 * IServerCallbackSynchronizer whose methods mirror the server callbacks, such as OnCheckVersion
 * and OnPrepareGame. After that, the void methods send requests such as PrepareGame, AddCommands,
 * checksums and turn changes without returning a result to await. Connected reports the connection
 * status.
 */
using EltaZo.Libraries.Data.DataTransferObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface INetworkService
	{
		bool Connected { get; }

		Task ConnectToServerAsync(ICommandBaseParams commandBaseParams, string url, IServerCallbackSynchronizer callbackSynchronizer);

		#region Client Commands
		void GetWaitingPlayerCount(List<PlayerDto> config, string password);
		void PrepareGame(PrepareDto startData);
		void SetSupervisor();
		void CheckVersion(string clientVersion);
		void RequestHighScore();
		void RequestDonations();
		void AddDonation(string donation);
		void LeaveGame();
		void HeartBeat();
		void AddLockStepTurnChangeAsync(TurnChange change);
		void AddChecksumAsync(int checksum);
		void AddCommands(List<CommandBaseDto> commandDtos);
		#endregion Client Commands

		#region High Score
		void UploadHighScores(string entry);
		#endregion High Score
	}
}
