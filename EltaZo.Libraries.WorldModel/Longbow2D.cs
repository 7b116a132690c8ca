/*
 * A distance weapon with a fixed projectile speed factor of 1.3. Its positioned constructor also
 * turns on InheritOriginPercentage and InheritOrientation.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Infrastructure;

    public sealed class Longbow2D : DistanceWeapon2D
    {
        public const float ProjectileSpeedFactor = 1.3f;

        public Longbow2D()
        {
        }

        public Longbow2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            this.InheritOriginPercentage = true;
            this.InheritOrientation = true;
        }

        public override float GetProjectileSpeedFactor()
        {
            return ProjectileSpeedFactor;
        }
    }
}
