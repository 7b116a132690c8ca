/*
 * Describes one villager zone by player number, layer and two float positions, and persists those
 * four values by key.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;

public class VillagerZone : ISerializable
{
  private int _player;
  private int _layer;
  private float _positoin1;
  private float _position2;

  public int Player
  {
    get => _player;
    set => _player = value;
  }

  public int Layer
  {
    get => _layer;
    set => _layer = value;
  }

  public float Positoin1
  {
    get => _positoin1;
    set => _positoin1 = value;
  }

  public float Position2
  {
    get => _position2;
    set => _position2 = value;
  }


  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    // Saved data is matched against these key strings, including "Positoin1", so changing a key
    // changes which stored value gets read.
    context.Serialize("Player", ref _player);
    context.Serialize("Layer", ref _layer);
    context.Serialize("Positoin1", ref _positoin1);
    context.Serialize("Position2", ref _position2);
  }

  #endregion
}
