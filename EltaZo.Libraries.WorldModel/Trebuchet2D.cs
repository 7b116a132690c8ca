/*
 * Defines a trebuchet that hurls BigStone2D projectiles with half the downward acceleration of
 * Stone2D. Its projectile speed and launch point depend on the weapon image. The TrebuchetArm
 * image gives full speed and the higher start point; any other image gives reduced speed and a
 * lower start point. Hit points, sighting time, speed and price come from its UnitParameterMap
 * entry.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public sealed class Trebuchet2D : StoneThrowingMachine2D
    {
        /// <summary>
        /// Scales the BigStone2D speed when the weapon image is not TrebuchetArm: 0.4 × 0.7 = 0.28.
        /// </summary>
        const float WeaponFactor = 0.7f;
        const float AccelerationYValue = -0.0003f;
        #region [ Loading / Serializing ]

        public Trebuchet2D()
        // used for loading
        {
        }

        public Trebuchet2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(50, 50);
            HitFreezeTime = 400;
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            SightingTime = UnitParameterMap.Map[GetType()].SightenTime;
            // Damage is read from the Stone2D entry (3).
            Damage = UnitParameterMap.Map[typeof(Stone2D)].Damage;
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
            Price = UnitParameterMap.Map[GetType()].Price;

            InitHittableLines(new List<Line2D> { new Line2D(-22, 25, 30, 25), new Line2D(28, 10, 18, 58) });
            Depth = Depths.UnitRam;
        }
        #endregion

        public override Projectile2D CreateProjectile(PointF2D position, float shootAngle, Player player, bool fletching)
        {
            // The speed comes from ProjectileSpeed, which depends on Weapon; the fletching flag is
            // not used.
            return new BigStone2D(position, this, shootAngle, player, ProjectileSpeed, Layer);
        }

        public override float GetMaxAngleDistortion(bool fletching)
        {
            return 6;
        }

        public override float ProjectileSpeed
        {
            get
            {
                // Reads Weapon.ImageName, so Weapon must be set before this property is read.
                if (Weapon.ImageName == @"TrebuchetArm")
                    return UnitParameterMap.Map[typeof(BigStone2D)].Speed;
                return UnitParameterMap.Map[typeof(BigStone2D)].Speed * WeaponFactor;
            }
        }


        public override float ProjectileAccelerationY
        {
            get { return AccelerationYValue; }
        }

        public override SizeF2D RelativeProjectileStartPoint
        {
            get
            {
                // TrebuchetArm gives (23, 149); any other image gives (10, 85).
                if (Weapon.ImageName != @"TrebuchetArm")
                    return new SizeF2D(10, 85);
                return new SizeF2D(23, 149);
            }
        }
    }
}
