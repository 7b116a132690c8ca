/*
 * A 30×30 building with its origin at the bottom centre. Its price and hit points come from the
 * UnitParameterMap entry for its runtime type. Enemies can hit it through two lines, and it
 * collides with nothing itself.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using GeometryModel;
    using Infrastructure;

    public sealed class Merlon2D : Building2D
    {
        public Merlon2D()
        {
        }

        public Merlon2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            // The map is looked up by GetType(), so a subclass would need its own entry.
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            this.Dimension = new SizeF2D(30, 30);
            this.OriginPercentage = new SizeF2D(0.5f, 0f);

            List<Line2D> lines = new()
            {
                // right line of the pyramid
                new Line2D(5, 28, 14, 22),

                // mid line of the pyramid
                new Line2D(14, 0, 14, 22)
            };
            // There are two segments: a slanted one from (5,28) to (14,22), and a vertical one at
            // x = 14 from 0 to 22.
            this.InitHittableLines(lines);

            this.OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            this.ThisItemCanCollideWith = CollisionCalculation.None;
        }
    }
}
