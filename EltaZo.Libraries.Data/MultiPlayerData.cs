/*
 * Plain settings for a multiplayer session: network service, terrain seed, player count, ground
 * width, player list and password. None of it goes through ISerializable.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Data.DataTransferObjects;
using EltaZo.Libraries.Data.Interfaces;

public class MultiPlayerData
{
  public INetworkService? Service { get; set; }

  public int TerrainBuilderSeed { get; set; }

  public int PlayerCount { get; set; }

  public int GroundWidth { get; set; }

  public List<PlayerDto>? PlayerConfig { get; set; }

  public string? Password { get; set; }
}
