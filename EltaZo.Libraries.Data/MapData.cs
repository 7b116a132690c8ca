/*
 * Holds the map view: whether it is visible, its tiles, its overlay images, and symbol layers
 * keyed by name with lists of ints. Changing MapVisible raises MapVisibleChanged. ApplyData clears
 * and refills the collections in place so outside references to them stay valid. Serialize
 * persists visibility, symbol layers and tiles.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.WorldModel;

public class MapData : ISerializable
{
  private bool _mapVisible;
  private List<MapTile2D> _mapTiles = [];
  private readonly List<ImageItem2D> _mapOverlays;
  private Dictionary<string, List<int>> _symbolLayers = [];

  public MapData()
  {
    _mapOverlays = [];
  }

  public bool MapVisible
  {
    get => _mapVisible;
    set
    {
      if (_mapVisible == value)
        return;

      _mapVisible = value;
      MapVisibleChanged?.Invoke(value);
    }
  }

  public List<MapTile2D> MapTiles => _mapTiles;
  /// <summary>
  /// The collections are exposed without setters, so callers change their contents but never
  /// replace them.
  /// </summary>
  public List<ImageItem2D> MapOverlays => _mapOverlays;
  public Dictionary<string, List<int>> SymbolLayers => _symbolLayers;

  #region Global Events

  public event Action<bool>? MapVisibleChanged;

  #endregion

  public void Reset()
  {
    MapTiles.Clear();
    MapOverlays.Clear();
    SymbolLayers.Clear();
  }

  /// <summary>
  /// Visibility is set first, so MapVisibleChanged may fire before the lists are refilled. Reset
  /// has just emptied SymbolLayers and the source is a Dictionary with unique keys, so Add meets no
  /// duplicate key. The int lists are shared with the source, not copied.
  /// </summary>
  public void ApplyData(MapData? mapData)
  {
    MapVisible = mapData!.MapVisible;

    Reset();
    MapTiles.AddRange(mapData.MapTiles);
    MapOverlays.AddRange(mapData.MapOverlays);
    foreach (var symbolLayer in mapData.SymbolLayers)
    {
      SymbolLayers.Add(symbolLayer.Key, symbolLayer.Value);
    }
  }

  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    // Overlays are not listed here, so a freshly loaded MapData has an empty overlay list.
    context.Serialize("MapVisible", ref _mapVisible);
    context.Serialize("SymbolLayers", ref _symbolLayers);
    context.Serialize("MapTiles", ref _mapTiles);
  }

  #endregion
}
