/*
 * Configures a 50×50 melee unit whose speed, hit points and damage come from the parameter map by
 * runtime type, with fixed hit-freeze and hurt-delay times.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class King2D : ShortRangeUnit2D
    {
        #region Konstruktoren

        public King2D()
        { }

        public King2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(50, 50);
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            HitFreezeTime = 500;
            ShortRangeHurtDelayTime = 600;
            // A vertical line and a crossbar, given relative to the unit and shifted by Position
            // inside InitHittableLines.
            InitHittableLines(new System.Collections.Generic.List<Line2D>()
            {
                new Line2D(0, 10, 0, 42),
                new Line2D(-6, 32, 6, 32),
            });
            Damage = UnitParameterMap.Map[GetType()].Damage;
        }

        #endregion
    }
}
