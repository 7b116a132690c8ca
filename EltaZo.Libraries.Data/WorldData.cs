/*
 * Holds the world's contents and view settings: the items, the items waiting to be added,
 * per-layer root and leaf ground arrays, per-layer images, bought developments, the current layer,
 * the canvas size and the ground width. Changing CurrentLayer or CanvasSize raises an event.
 * ApplyData merges a loaded WorldData into this instance in place. Serialize persists items,
 * grounds, developments, layer and ground width, but not the images or the canvas size.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;
using System.Collections.Generic;

public class WorldData : ISerializable
{
  private DevelopmentMap _buyedDevelopments = new();

  // Currently set layer to view and to repair/build with drag
  private int _currentLayer;

  // Management of view cut
  private SizeF2D _canvasSize;

  // Allgemeine Weltdaten (werden gesichert/geladen)
  private List<WorldItem2D>? _items;
  private List<WorldItem2D>? _itemsToAdd;
  private Dictionary<int, Ground2D[]?>? _layerRootGrounds;
  private Dictionary<int, Ground2D[]?>? _layerLeafGrounds;

  private int _groundWidthPixel;

  #region Properties

  public List<WorldItem2D>? Items
  {
    get => _items;
    set => _items = value;
  }

  public List<WorldItem2D>? ItemsToAdd
  {
    get => _itemsToAdd;
    set => _itemsToAdd = value;
  }

  /// <summary>
  /// Looks up the images for CurrentLayer. A layer with no entry in LayerImageMap throws
  /// KeyNotFoundException.
  /// </summary>
  public List<ImageItem2D> LayerImages => LayerImageMap[CurrentLayer];

  /// <summary>
  /// Starts as null!, so it must be assigned before LayerImages or ApplyData use it.
  /// </summary>
  public Dictionary<int, List<ImageItem2D>> LayerImageMap { get; set; } = null!;

  public Dictionary<int, Ground2D[]?>? LayerRootGrounds
  {
    get => _layerRootGrounds;
    set => _layerRootGrounds = value;
  }

  public Dictionary<int, Ground2D[]?>? LayerLeafGrounds
  {
    get => _layerLeafGrounds;
    set => _layerLeafGrounds = value;
  }

  /// <summary>
  /// Unlike CurrentLayer, this setter fires CanvasSizeChanged on every assignment, even when the
  /// size is unchanged.
  /// </summary>
  public SizeF2D CanvasSize
  {
    get => _canvasSize;
    set
    {
      _canvasSize = value;
      CanvasSizeChanged?.Invoke();
    }
  }

  public int CurrentLayer
  {
    get => _currentLayer;
    set
    {
      if (_currentLayer == value)
        return;

      _currentLayer = value;
      CurrentLayerChanged?.Invoke();
    }
  }

  public DevelopmentMap BuyedDevelopments => _buyedDevelopments;

  public int GroundWidthPixel
  {
    get => _groundWidthPixel;
    set => _groundWidthPixel = value;
  }

  #endregion

  #region Global Events

  public event Action? CurrentLayerChanged;

  public event Action? CanvasSizeChanged;

  #endregion

  #region Methods

  /// <summary>
  /// Clears the collections in place and then refills them. LayerImageMap is cleared but not
  /// refilled from the source. Items and grounds arrays are shared with the source, not copied.
  /// </summary>
  public void ApplyData(WorldData worldData)
  {
    // No constructor creates these collections, so a load or a caller must have set them before
    // this runs.
    Items!.Clear();
    ItemsToAdd!.Clear();
    LayerImageMap.Clear();
    LayerRootGrounds!.Clear();
    LayerLeafGrounds!.Clear();
    BuyedDevelopments.Clear();

    Items.AddRange(worldData.Items!);
    ItemsToAdd.AddRange(worldData.ItemsToAdd!);

    // The targets were just cleared, so Add finds no duplicate keys.
    foreach (var items in worldData.LayerRootGrounds!)
      LayerRootGrounds.Add(items.Key, items.Value);

    foreach (var items in worldData.LayerLeafGrounds!)
      LayerLeafGrounds.Add(items.Key, items.Value);

    BuyedDevelopments.ApplyData(worldData.BuyedDevelopments);

    // Set after the collections are filled, so a CurrentLayerChanged handler already sees the new
    // items and grounds. The event fires only if the layer actually differs.
    CurrentLayer = worldData.CurrentLayer;
    GroundWidthPixel = worldData.GroundWidthPixel;
  }

  /// <summary>
  /// Leaves Items, ItemsToAdd, the layer images and the current layer untouched.
  /// </summary>
  public void Reset()
  {
    BuyedDevelopments.Clear();
    LayerRootGrounds!.Clear();
    LayerLeafGrounds!.Clear();
  }

  #endregion

  #region ISerializable

  public void Serialize(ISerializingContext context)
  {
    // Written through the field, so a load does not raise CurrentLayerChanged.
    context.Serialize("CurrentLayer", ref _currentLayer);
    context.Serialize("Items", ref _items);
    context.Serialize("ItemsToAdd", ref _itemsToAdd);
    context.Serialize("LayerRootGrounds", ref _layerRootGrounds);
    context.Serialize("LayerLeafGrounds", ref _layerLeafGrounds);
    context.Serialize("BuyedDevelopments", ref _buyedDevelopments);
    context.Serialize("GroundWidthPixel", ref _groundWidthPixel);
  }

  #endregion
}
