/*
 * Counts four per-player figures: lost, spawned and killed units, and goods. Reset sets them to
 * zero, GetValues returns them as a list, and Serialize persists each under its own key.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;

public class PlayerStatistics : ISerializable
{
  private int _lostUnits;
  private int _goods;
  private int _spawnedUnits;
  private int _killedUnits;

  public int LostUnits
  {
    get => _lostUnits;
    set => _lostUnits = value;
  }

  public int Goods
  {
    get => _goods;
    set => _goods = value;
  }

  public int SpawnedUnits
  {
    get => _spawnedUnits;
    set => _spawnedUnits = value;
  }

  public int KilledUnits
  {
    get => _killedUnits;
    set => _killedUnits = value;
  }

  public void Reset()
  {
    LostUnits = 0;
    Goods = 0;
    SpawnedUnits = 0;
    KilledUnits = 0;
  }

  /// <summary>
  /// The order is Goods, SpawnedUnits, LostUnits, KilledUnits, which differs from the field order.
  /// Anything reading the list by index depends on this order. Example: goods 5, spawned 3, lost 1
  /// and killed 2 give [5, 3, 1, 2].
  /// </summary>
  public List<int> GetValues()
  {
    return new()
    {
      Goods,
      SpawnedUnits,
      LostUnits,
      KilledUnits
    };
  }

  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    context.Serialize("LostUnits", ref _lostUnits);
    context.Serialize("Goods", ref _goods);
    context.Serialize("SpawnedUnits", ref _spawnedUnits);
    context.Serialize("KilledUnits", ref _killedUnits);
  }

  #endregion
}
