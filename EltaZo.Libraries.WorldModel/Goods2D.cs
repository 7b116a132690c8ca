using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    /// <summary>
    /// A thin item that other players' items can hit. It is detached and killed when its parent is
    /// removed.
    /// </summary>
    public class Goods2D : ImageItem2D
    {
        public static readonly SizeF2D DIMENSION = new SizeF2D(30F, 3F);
        public Goods2D()
        { }

        public Goods2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;

            Dimension = DIMENSION;
            Depth = Depths.Building;
            InheritOrientation = true;
        }

        public override Orientation Orientation
        {
            get
            {
                return base.Orientation;
            }
            // Flips the sign of the angle each time the orientation changes, so the slope stays
            // mirrored with the item; setting the same value again changes nothing.
            set
            {
                if (Orientation == value)
                    return;
                base.Orientation = value;
                this.AngleRad = -1 * AngleRad;
            }
        }
    }
}
