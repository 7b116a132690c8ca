/*
 * Defines a storage building whose constructor reads price and hit points from UnitParameterMap
 * and sets a 30 by 8 size and the storage-pit depth.
 */
namespace EltaZo.Libraries.WorldModel
{
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public class StoragePit2D : Building2D, IStorage
    {
        #region [ Loading / Serializing ]

        public StoragePit2D() //used for loading
        {
        }

        /// <summary>
        /// Takes player before layer, the reverse of the base constructor's order.
        /// </summary>
        public StoragePit2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            Price = UnitParameterMap.Map[this.GetType()].Price;

            Dimension = new SizeF2D(30, 8);
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            Depth = Depths.StoragePit;
            // Only enemy items may collide with the pit.
            OtherItemsCanCollide = CollisionCalculation.JustEnemies;
        }

        #endregion
    }
}
