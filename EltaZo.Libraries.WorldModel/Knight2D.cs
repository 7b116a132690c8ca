/*
 * Configures a 60×58 melee unit whose speed, hit points, price and damage come from the parameter
 * map by runtime type, with fixed hit-freeze and hurt-delay times.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Knight2D : ShortRangeUnit2D
    {
        #region Construktor

        public Knight2D()
        { }

        public Knight2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
                Dimension = new SizeF2D(60, 58);
                SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
                InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
                HitFreezeTime = 300;
                ShortRangeHurtDelayTime = 600;
                Price = UnitParameterMap.Map[GetType()].Price;
                Damage = UnitParameterMap.Map[GetType()].Damage;
                // Two slanted lines, given relative to the unit and made absolute by
                // InitHittableLines; they count as left-facing and are mirrored when the
                // orientation flips.
                InitHittableLines(new System.Collections.Generic.List<Line2D>()
                {
                    new Line2D(-8, 16, 2, 50),
                    new Line2D(-22, 27, 8, 30),
                });
        }
        #endregion

    }
}
