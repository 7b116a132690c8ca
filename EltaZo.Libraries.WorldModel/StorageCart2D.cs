/*
 * Defines a passive, movable unit that also implements IStorage. Its constructor sets size and
 * depth and reads speed, hit points, price and damage from the UnitParameterMap entry for its
 * runtime type.
 */
namespace EltaZo.Libraries.WorldModel
{
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public class StorageCart2D : PassiveUnit2D, IStorage
    {

        #region [ Loading / Serializing ]

        public StorageCart2D()
            // used for loading
        {
        }

        public StorageCart2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            Dimension = new SizeF2D(40, 40);

            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            Price = UnitParameterMap.Map[GetType()].Price;
            // The map gives this type a damage of 0.
            Damage = UnitParameterMap.Map[GetType()].Damage;
            Depth = Depths.UnitRam;
        }

        #endregion
    }
}
