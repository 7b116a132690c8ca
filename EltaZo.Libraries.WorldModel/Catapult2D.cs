/*
 * Catapult2D fires BigStone2D projectiles. Its stats come from UnitParameterMap. Its projectile
 * speed and its launch point both depend on whether the weapon's ImageName is "TrebuchetArm".
 */
using System.Collections.Generic;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Catapult2D : StoneThrowingMachine2D
    {
        public Catapult2D() { }

        public Catapult2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(50, 50);
            HitFreezeTime = 400;
            InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            SightingTime = UnitParameterMap.Map[this.GetType()].SightenTime;
            Damage = UnitParameterMap.Map[typeof(Stone2D)].Damage;
            SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            Price = UnitParameterMap.Map[this.GetType()].Price;
            InitHittableLines(new List<Line2D>
            {
                new Line2D(-22, 25, 30, 25),
                new Line2D(28, 10, 18, 58),
            });
            // Draws at the ram's depth rather than at a separate catapult depth.
            Depth = Depths.UnitRam;
        }

        public override Projectile2D CreateProjectile(PointF2D position, float shootAngle, Player player, bool fletching)
        {
            return new BigStone2D(position, this, shootAngle, player, ProjectileSpeed, Layer);
        }

        public override float GetMaxAngleDistortion(bool fletching)
        {
            // A fixed 6.0 whatever the fletching flag is.
            return 6.0f;
        }

        public override float ProjectileSpeed
        {
            get
            {
                // With a base BigStone2D speed S, the trebuchet arm throws at S and any other arm
                // at 0.7·S. For example, S = 1.0 gives 0.7.
                if (Weapon.ImageName == "TrebuchetArm")
                {
                    return UnitParameterMap.Map[typeof(BigStone2D)].Speed;
                }
                return UnitParameterMap.Map[typeof(BigStone2D)].Speed * 0.7f;
            }
        }

        public override float ProjectileAccelerationY
        {
            get
            {
                return BigStone2D.AccelerationY;
            }
        }

        public override SizeF2D RelativeProjectileStartPoint {
            get
            {
                if (Weapon.ImageName == "TrebuchetArm")
                {
                    // The trebuchet arm releases much higher (149) than the other arm (85). The X
                    // offset also differs: 23 against 10.
                    return new SizeF2D(23, 149);
                }
                return new SizeF2D(10, 85);
            }
        }
    }
}
