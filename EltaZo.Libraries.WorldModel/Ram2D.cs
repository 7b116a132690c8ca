namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using GeometryModel;
    using Infrastructure;

    public class Ram2D : ShortRangeUnit2D
    {
        public Ram2D()
        {
        }

        public Ram2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            // The stats come from the per-type table. The ram deals melee damage 800 ms into an
            // attack.
            this.SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            this.Dimension = new SizeF2D(72, 58);
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            this.ShortRangeHurtDelayTime = 800;
            this.Damage = UnitParameterMap.Map[this.GetType()].Damage;

            List<Line2D> lines = new()
            {
                // rectangle where the left corner is the left ram hook
                // and the right corner is the top right corner of the engine
                new Line2D(-22, 25, 30, 25f),

                // rectangle where the top left corner is the top left corner of the engine,
                new Line2D(28, 10, 18, 58),
            };
            this.InitHittableLines(lines);
            // Rams share a draw depth with siege towers.
            this.Depth = Depths.UnitRam;
        }
    }
}
