/*
 * Archer2D is a long-range unit that fires Arrow2D projectiles. Its hit points, sighting time,
 * speed and price come from the UnitParameterMap entry for its own type. Its damage and its base
 * projectile speed come from the Arrow2D entry instead. Setting ShootAngle also passes the angle
 * to the attached weapon when that weapon is a DistanceWeapon2D. ProjectileSpeed scales the
 * arrow's base speed by that weapon's speed factor.
 */
using System.Collections.Generic;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Archer2D : LongRangeUnit2D
    {
        private const float MaxAngleDistortionDefault = 6.0f;
        /// <summary>
        /// Half of the default, so a fletched shot is allowed at most 3.0 of distortion instead of
        /// 6.0.
        /// </summary>
        private const float MaxAngleDistortionFletched = MaxAngleDistortionDefault / 2;
        public Archer2D() { }

        public Archer2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            HitFreezeTime = 500;
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            Dimension = new SizeF2D(50, 50);
            SightingTime = UnitParameterMap.Map[this.GetType()].SightenTime;
            // Damage is read from the Arrow2D entry, because the arrow rather than the archer
            // carries the hit.
            Damage = UnitParameterMap.Map[typeof(Arrow2D)].Damage;
            SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
            RelativeProjectileStartPoint = new SizeF2D(0, 34); //weapon centre
            Price = UnitParameterMap.Map[this.GetType()].Price;
            InitHittableLines(new List<Line2D>
            {
                new Line2D(-3, 5, -3, 40),
                new Line2D(-9, 30, 3, 30)
            });
        }

        /// <summary>
        /// Yields null when Weapon is missing or is not a DistanceWeapon2D; ShootAngle checks for
        /// that before forwarding.
        /// </summary>
        public DistanceWeapon2D DistanceWeapon
        {
            get
            {
                return Weapon as DistanceWeapon2D;
            }
        }

        /// <summary>
        /// Worked cases: fletching with PreferLowerAngle false gives 3.0 / 3 = 1.0; no fletching
        /// with PreferLowerAngle true gives 6.0.
        /// </summary>
        public override float GetMaxAngleDistortion(bool fletching)
        {
            var maxAngleDistortion = fletching ? MaxAngleDistortionFletched : MaxAngleDistortionDefault;
            if (!PreferLowerAngle)
            {
                maxAngleDistortion = maxAngleDistortion/3;
            }

            return maxAngleDistortion;
        }

        public override float ShootAngle
        {
            get
            {
                return base.ShootAngle;
            }
            set
            {
                base.ShootAngle = value;
                if (DistanceWeapon != null)
                {
                    DistanceWeapon.ShootAngle = value;
                }
            }
        }

        public override Projectile2D CreateProjectile(PointF2D position, float shootAngle, Player player, bool fletching)
        {
            // The fletching flag is passed on to the arrow, which stores it and saves it with the
            // game.
            return new Arrow2D(position, this, shootAngle, player, ProjectileSpeed, Layer, fletching);
        }

        public override float ProjectileSpeed
        {
            get
            {
                // With a Bow2D, whose factor is 1, this equals the Arrow2D base speed from
                // UnitParameterMap.
                return DistanceWeapon.GetProjectileSpeedFactor() * UnitParameterMap.Map[typeof(Arrow2D)].Speed;
            }
        }

        public override float ProjectileAccelerationY
        {
            get
            {
                return Arrow2D.AccelerationY;
            }
        }

    }
}
