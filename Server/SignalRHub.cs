/*
 * Exposes the game service to SignalR clients: each hub method forwards to the singleton
 * IEltaZoService, passing Clients.Caller so replies reach only the calling connection, or
 * Context.ConnectionId where the service must find the caller's player. SignalR creates a hub
 * instance per call, so all state lives in the service.
 */
namespace Server {
  using System.Collections.Generic;
  using System.Threading.Tasks;
  using EltaZo.Libraries.Data;
  using EltaZo.Libraries.Data.DataTransferObjects;
  using EltaZo.Libraries.Data.Interfaces;
  using Interfaces;
  using Microsoft.AspNetCore.SignalR;

  /// <summary>
  /// As a typed hub, Clients.Caller is an ICallbackService proxy, so the service's callback calls
  /// become messages to that client.
  /// </summary>
  public class SignalRHub : Hub<ICallbackService>, INetworkService {

    private readonly IEltaZoService _eltaZoService;

    public SignalRHub(IEltaZoService eltaZoService) {
      _eltaZoService = eltaZoService;
    }

    public void CheckVersion(string version) {
      _eltaZoService.CheckVersion(Clients.Caller, version);
    }

    public void SetSupervisor() {
      _eltaZoService.SetSupervisor(Clients.Caller);
    }

    public void GetState() {
      _eltaZoService.GetState(Clients.Caller);
    }

    public void SetServiceMode(bool serviceMode) {
      _eltaZoService.SetServiceMode(serviceMode);
    }

    public void GetWaitingPlayerCount(List<PlayerDto> config, string password) {
      _eltaZoService.GetWaitingPlayerCount(Clients.Caller, config, password);
    }

    /// <summary>
    /// Passes both the connection id, which keys the player, and the caller proxy, which a new
    /// player keeps for later game messages.
    /// </summary>
    public void PrepareGame(PrepareDto prepareData) {
      _eltaZoService.PrepareGame(Context.ConnectionId, Clients.Caller, prepareData);
    }

    public void UploadHighScores(string entry) {
      _eltaZoService.UploadHighScores(entry);
    }

    public bool Connected {
      get {
        throw new System.NotImplementedException();
      }
    }

    public Task ConnectToServerAsync(ICommandBaseParams commandBaseParams, string url, IServerCallbackSynchronizer callbackSynchronizer) {
      throw new System.NotImplementedException();
    }

    public void RequestHighScore() {
      _eltaZoService.RequestHighScore(Clients.Caller);
    }

    public void RequestDonations() {
      _eltaZoService.RequestDonations(Clients.Caller);
    }

    public void AddDonation(string donation) {
      _eltaZoService.AddDonation(donation);
    }

    /// <summary>
    /// Keyed by connection id, so a client can only leave the game it joined from this connection.
    /// </summary>
    public void LeaveGame() {
      _eltaZoService.LeaveGame(Context.ConnectionId);
    }

    public void HeartBeat() {
      _eltaZoService.HeartBeat(Context.ConnectionId);
    }

    /// <summary>
    /// Despite the Async suffix, these run synchronously and return nothing to the client.
    /// </summary>
    public void AddLockStepTurnChangeAsync(TurnChange change) {
      _eltaZoService.AddLockStepTurnChange(Context.ConnectionId, change);
    }

    public void AddChecksumAsync(int checksum) {
      _eltaZoService.AddChecksum(Context.ConnectionId, checksum);
    }

    public void AddCommands(List<CommandBaseDto> commandDtos) {
      _eltaZoService.AddCommands(Context.ConnectionId, commandDtos);
    }
  }
}
