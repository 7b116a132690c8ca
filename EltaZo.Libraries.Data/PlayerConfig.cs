/*
 * Holds the player list and which player is the local one, and answers team, enemy and identity
 * questions relative to that local player. ApplyData refills the list in place so references to
 * Players stay valid. Serialize persists both the list and Myself.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

public class PlayerConfig : ISerializable
{
  private Player? _myself;

  /// <summary>
  /// Starts with room for eight players; the list grows beyond that if needed.
  /// </summary>
  private List<Player?> _players = new(8);

  public List<Player?> Players => _players;

  public Player? Myself
  {
    get => _myself;
    set => _myself = value;
  }

  public void ApplyData(PlayerConfig config)
  {
    Players.Clear();
    Players.AddRange(config.Players);

    Myself = config.Myself;
  }

  public bool IsMyself(Player? player)
  {
    return player == Myself;
  }

  /// <summary>
  /// Team and enemy checks are delegated to Player methods, with Myself as the other side.
  /// </summary>
  public bool IsMyTeam(Player? player)
  {
    return player.IsFriend(Myself);
  }

  public bool IsMyEnemy(Player? player)
  {
    return player.IsEnemy(Myself);
  }

  /// <summary>
  /// Uses DeterministicRandom so that all peers choose the same enemy. Returns null if there are
  /// no enemies.
  /// </summary>
  public Player? GetRandomEnemy(Player? player)
  {
    // An enemy is any player whose Team differs from the given player's, so the list entries and
    // the player must all be non-null. Example: with teams 1, 1, 2 and 3, a team-1 player gets two
    // candidates.
    var enemies = Players.Where(p => p!.Team != player!.Team).ToList();
    // The draw is made before the empty check, so it happens on every call.
    var index = DeterministicRandom.Next(0, enemies.Count);
    return enemies.Count > 0 ? enemies[index] : null;
  }

  public Player? Get(int playerIndex)
  {
    // Matches on Number, not on list position, and returns null when no player has that number.
    return Players.FirstOrDefault(p => p!.Number == playerIndex);
  }

  #region ISerializable

  public void Serialize(ISerializingContext context)
  {
    context.Serialize("Players", ref _players);
    context.Serialize("Myself", ref _myself);
  }

  #endregion
}
