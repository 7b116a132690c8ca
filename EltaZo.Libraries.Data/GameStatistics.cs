/*
 * Maps each player to its PlayerStatistics; the key type allows null. It can zero every entry and
 * persists the whole map under one key.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

public class GameStatistics : ISerializable
{
  private Dictionary<Player?, PlayerStatistics> _playerData = null!;

  public GameStatistics() => PlayerData = new();

  public Dictionary<Player?, PlayerStatistics> PlayerData
  {
    get => _playerData;
    set => _playerData = value;
  }

  /// <summary>
  /// Zeroes each entry's counters but keeps every player as a key.
  /// </summary>
  public void Reset()
  {
    foreach (var items in PlayerData)
      items.Value.Reset();
  }

  /// <summary>
  /// Null leaves the data as it is. Otherwise the dictionary reference is taken over, so both
  /// instances share it.
  /// </summary>
  public void ApplyData(GameStatistics? dataSet)
  {
    if (dataSet == null)
      return;

    PlayerData = dataSet.PlayerData;
  }

  #region ISerializable

  public void Serialize(ISerializingContext context)
  {
    context.Serialize("PlayerData", ref _playerData);
  }

  #endregion
}
