/*
 * Defines a short-range melee unit. Its constructor sets size, timer intervals and hittable lines,
 * and reads speed, hit points, price and damage from the UnitParameterMap entry for its type.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public sealed class SwordFighter2D : ShortRangeUnit2D
    {
        #region [ Loading / Serializing ]

        public SwordFighter2D() //used for loading
        {
        }

        public SwordFighter2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(50, 50);
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            // These two values set the Interval of Unit2D's hit-freeze and short-range hurt-delay
            // timers, which Unit2D.Update advances with simulation time.
            HitFreezeTime = 500;
            ShortRangeHurtDelayTime = 1000;
            Price = UnitParameterMap.Map[this.GetType()].Price;

            InitHittableLines(new List<Line2D>
                              {
                                  new Line2D(0, 10, 0, 42),
                                  new Line2D(-8, 26, 8, 26)
                              });

            // The map gives this type a damage of 4.
            Damage = UnitParameterMap.Map[GetType()].Damage;
        }

        #endregion
    }
}
