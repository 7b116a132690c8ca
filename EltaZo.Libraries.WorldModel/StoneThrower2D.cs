/*
 * Defines a long-range unit that throws Stone2D projectiles, with its stats set in the constructor
 * from UnitParameterMap. Its hit points, sighting time, speed and price come from its own map
 * entry. Its damage, projectile speed and projectile acceleration come from the Stone2D entry and
 * constant, so the thrower's figures match the stone it creates.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public sealed class StoneThrower2D : LongRangeUnit2D
    {
        #region [ Loading / Serializing ]

        public StoneThrower2D()  //used for loading
        {
        }

        public StoneThrower2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(50, 50);
            HitFreezeTime = 400;
            InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            SightingTime = UnitParameterMap.Map[GetType()].SightenTime;
            // Damage is read from the Stone2D entry (3), not from this unit's own entry.
            Damage = UnitParameterMap.Map[typeof(Stone2D)].Damage;
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
            RelativeProjectileStartPoint = new SizeF2D(5, 30);
            Price = UnitParameterMap.Map[this.GetType()].Price;

            InitHittableLines(new List<Line2D>
                              {
                                  new Line2D(-1, 5, 2, 40),
                                  new Line2D(-7, 30, 8, 28)
                              });
        }

        #endregion

        public override Projectile2D CreateProjectile(PointF2D position, float shootAngle, Player player, bool fletching)
        {
            // The speed comes from ProjectileSpeed and the layer from this unit; the fletching
            // flag is not used.
            return new Stone2D(position, this, shootAngle, player, ProjectileSpeed, Layer);
        }

        public override float GetMaxAngleDistortion(bool fletching)
        {
            // Returns 6 whether or not fletching is set.
            return 6;
        }

        public override float ProjectileSpeed
        {
            get { return UnitParameterMap.Map[typeof(Stone2D)].Speed; }
        }

        public override float ProjectileAccelerationY
        {
            get { return Stone2D.AccelerationY; }
        }
    }
}
