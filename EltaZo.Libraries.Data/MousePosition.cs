/*
 * An immutable pair of an integer view position (ViewX, ViewY) and the matching point in world
 * coordinates.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.GeometryModel;

public struct MousePosition
{
  public MousePosition(int viewX, int viewY, PointF2D worldCoordinates)
  {
    ViewX = viewX;
    ViewY = viewY;
    WorldCoordinates = worldCoordinates;
  }

  public int ViewX { get; }
  public int ViewY { get; }
  public PointF2D WorldCoordinates { get; }
}
