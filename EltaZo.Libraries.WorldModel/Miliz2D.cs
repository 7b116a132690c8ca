namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using GeometryModel;
    using Infrastructure;

    public sealed class Miliz2D : ShortRangeUnit2D
    {
        public Miliz2D()
        {
        }

        public Miliz2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            // Speed, hit points, damage and price come from the per-type table. Freeze and hurt
            // delay are fixed here in milliseconds.
            this.SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            this.Dimension = new SizeF2D(50, 50);
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            // The unit freezes for 600 ms after it is hit. It deals melee damage 300 ms after an
            // attack starts.
            this.HitFreezeTime = 600;
            this.Damage = UnitParameterMap.Map[this.GetType()].Damage;
            this.ShortRangeHurtDelayTime = 300;
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            List<Line2D> lines = new()
            {
                // rectangle where the top left corner is the spindle's top right corner,
                // and the bottom right corner is the militia's hands.
                new Line2D(-6, 10, 0, 38),
                // rectangle where the left corner is the militia's left hand
                // and the right corner is the militia's right hand.
                new Line2D(-10, 28, 8, 26),
            };
            this.InitHittableLines(lines);
        }
    }
}
