/*
 * Defines an indestructible, ownerless 30 by 30 ground tile that collides with nothing in either
 * direction and needs no UnitParameterMap entry.
 */
namespace EltaZo.Libraries.WorldModel
{
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public class TemporaryGround2D : ImageItem2D
    {
        #region [ Loading / Serializing ]

        public TemporaryGround2D() //used for loading
        {
        }

        public TemporaryGround2D(PointF2D position, int layer)
            : base(position, layer, null)
        {
            Destroyable = false;
            Dimension = new SizeF2D(30, 30);
            Depth = Depths.Ground;
            OtherItemsCanCollide = CollisionCalculation.None;
            ThisItemCanCollideWith = CollisionCalculation.None;
        }

        #endregion
    }
}
