/*
 * Defines the small stone projectile. Its constructor fixes its size, attack point and origin,
 * passes its downward acceleration to the base, and reads its damage from the shared parameter
 * table.
 */
namespace EltaZo.Libraries.WorldModel
{
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public sealed class Stone2D : Projectile2D
    {
        /// <summary>
        /// Passed to the base constructor as the vertical acceleration; StoneThrower2D also returns
        /// this value as its ProjectileAccelerationY.
        /// </summary>
        public const float AccelerationY = -0.0006f;

        #region [ Loading / Serializing ]

        public Stone2D()  //used for loading
        {
        }

        public Stone2D(PointF2D position, LongRangeUnit2D firingUnit, float angle, Player player, float speedAbsolute, int layer)
            : base(position, firingUnit, player, AccelerationY, angle, speedAbsolute, layer)
        {
            Dimension = new SizeF2D(8, 8);
            RelativeAttackPoint = new SizeF2D(0, 0);
            OriginPercentage = new SizeF2D(0.5f, 0.5f);

            Damage = UnitParameterMap.Map[this.GetType()].Damage;
        }

        #endregion
    }
}
