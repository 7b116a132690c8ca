/*
 * Bow2D is a distance weapon whose projectile speed factor is 1. Archer2D multiplies the arrow's
 * base speed by this factor. The bow takes its origin and orientation from its parent item.
 */
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Bow2D : DistanceWeapon2D
    {
        public const float ProjectileSpeedFactor = 1f;

        public Bow2D() { }

        public Bow2D(PointF2D position, Player player, int layer) : base(position, layer, player)
        {
            InheritOriginPercentage = true;
            InheritOrientation = true;
        }

        public override float GetProjectileSpeedFactor()
        {
            return ProjectileSpeedFactor;
        }
    }
}
