/*
 * Keeps controller bookkeeping for villagers: the item each villager has locked, a reverse map
 * from locked ground to villager, and a list of villager zones. The constructor calls Reset so the
 * last two collections exist from the start. ApplyData takes over another instance's collections,
 * and Serialize persists all three.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.WorldModel;

public class ControllerData : ISerializable
{
  #region Fields

  private Dictionary<Villager2D, ImageItem2D?>? _lockedItems;
  private Dictionary<ImageItem2D?, Villager2D>? _villagerLockedGrounds;
  private List<VillagerZone>? _villagerZones;

  #endregion

  #region Ctors

  public ControllerData()
  {
    Reset();
  }

  #endregion

  #region Properties

  public Dictionary<Villager2D, ImageItem2D?>? LockedItems
  {
    get => _lockedItems;
    set => _lockedItems = value;
  }

  public Dictionary<ImageItem2D?, Villager2D>? VillagerLockedGrounds
  {
    get => _villagerLockedGrounds;
    set => _villagerLockedGrounds = value;
  }

  public List<VillagerZone>? VillagerZones
  {
    get => _villagerZones;
    set => _villagerZones = value;
  }

  #endregion

  #region  Methods

  /// <summary>
  /// Replaces the two collections with new empty ones. LockedItems is left as it is, and after
  /// construction it is null.
  /// </summary>
  public void Reset()
  {
    VillagerLockedGrounds = new();
    VillagerZones = new();
  }

  /// <summary>
  /// Assigns the source's collections rather than copying their entries, so both instances share
  /// them afterwards. LockedItems is not taken over.
  /// </summary>
  public void ApplyData(ControllerData data)
  {
    VillagerLockedGrounds = data.VillagerLockedGrounds;
    VillagerZones = data.VillagerZones;
  }


  #endregion

  #region ISerializable

  public void Serialize(ISerializingContext context)
  {
    context.Serialize("LockedItems", ref _lockedItems);
    context.Serialize("VillagerLockedGrounds", ref _villagerLockedGrounds);
    context.Serialize("VillagerZones", ref _villagerZones);
  }

  #endregion
}
