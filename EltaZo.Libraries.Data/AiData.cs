/*
 * Holds the save-game state for one computer player: the player it drives, a strategy script
 * number, an attack time index, and a set of suspended units kept both as a list and as a hash
 * set. Serialize reads or writes the same five fields by key in a single pass, so one method
 * serves both load and save.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;

public class AiData : ISerializable
{
  private Player? _aiPlayer;
  private int _attackTimeIndex;
  private List<ILockable>? _passableLockables;
  private List<Unit2D>? _waitingUnits;
  private ImageItem2D? _target;
  private List<Unit2D>? _suspendedUnits;
  private HashSet<Unit2D>? _suspendedUnitsHash;
  private int _strategyScript;

  public AiData()
  {
  }

  /// <summary>
  /// Both suspended-unit collections start empty here. The parameterless constructor leaves them
  /// null until Serialize fills them during a load.
  /// </summary>
  public AiData(Player aiPlayer, int strategyScript)
  {
    AiPlayer = aiPlayer;
    StrategyScript = strategyScript;
    SuspendedUnitsHash = new();
    SuspendedUnits = new();
  }

  public Player? AiPlayer
  {
    get => _aiPlayer;
    set => _aiPlayer = value;
  }

  public int AttackTimeIndex
  {
    get => _attackTimeIndex;
    set => _attackTimeIndex = value;
  }

  public List<Unit2D>? SuspendedUnits
  {
    get => _suspendedUnits;
    set => _suspendedUnits = value;
  }

  public HashSet<Unit2D>? SuspendedUnitsHash
  {
    get => _suspendedUnitsHash;
    set => _suspendedUnitsHash = value;
  }

  public int StrategyScript
  {
    get => _strategyScript;
    set => _strategyScript = value;
  }


  #region ISerializable

  /// <summary>
  /// Only these five fields are persisted. The lockable, waiting-unit and target fields keep their
  /// defaults after a load.
  /// </summary>
  public void Serialize(ISerializingContext context)
  {
    context.Serialize("AiPlayer", ref _aiPlayer);
    context.Serialize("AttackTimeIndex", ref _attackTimeIndex);
    context.Serialize("SuspendedUnits", ref _suspendedUnits);
    context.Serialize("SuspendedUnitsHash", ref _suspendedUnitsHash);
    context.Serialize("StrategyScript", ref _strategyScript);
  }

  #endregion
}
