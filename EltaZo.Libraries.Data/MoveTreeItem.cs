/*
 * Pairs a world item with a collision flag and a Sides value. The two-argument constructor
 * defaults the side to Sides.Both.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.WorldModel;

public class MoveTreeItem
{
  public MoveTreeItem(WorldItem2D item, bool collision)
    : this(item, collision, Sides.Both)
  {
  }

  public MoveTreeItem(WorldItem2D item, bool collision, Sides side)
  {
    Item = item;
    Collision = collision;
    Side = side;
  }

  public WorldItem2D Item { get; set; }
  public bool Collision { get; set; }
  public Sides Side { get; set; }
}
