/*
 * BigStone2D is the 8×8 projectile that Catapult2D fires. Its vertical acceleration of -0.0003 is
 * weaker than the arrow's -0.0007. It rotates about its centre, and its damage comes from
 * UnitParameterMap.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class BigStone2D : Projectile2D
    {
        public const float AccelerationY = -0.0003f;

        public BigStone2D() { }

        public BigStone2D(PointF2D position, LongRangeUnit2D firingUnit, float angle, Player player, float speedAbsolute, int layer)
            : base(position, firingUnit, player, AccelerationY, angle, speedAbsolute, layer)
        {
            Dimension = new SizeF2D(8, 8);
            RelativeAttackPoint = new SizeF2D(0, 0);
            OriginPercentage = new SizeF2D(0.5f, 0.5f);
            Damage = UnitParameterMap.Map[this.GetType()].Damage;
        }

    }
}
