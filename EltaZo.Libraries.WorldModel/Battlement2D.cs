/*
 * Battlement2D is a 30×30 building that blocks walking on it and always stays flat. Only enemies
 * can collide with it, and it collides with nothing itself. Its price and hit points come from
 * UnitParameterMap.
 */
using System.Collections.Generic;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Battlement2D : Building2D
    {
        public static readonly SizeF2D DIMENSION = new SizeF2D(30, 30);

        public Battlement2D() { }

        public Battlement2D(PointF2D position, Player player, int layer) : base(position, layer, player)
        {
            Price = UnitParameterMap.Map[this.GetType()].Price;
            InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            Dimension = DIMENSION;
            IsWalkOnBlock = true;
            AlwaysFlat = true;
            OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            ThisItemCanCollideWith = CollisionCalculation.None;
            // A single diagonal line is the only part of the battlement that counts for hits.
            InitHittableLines(new List<Line2D>
            {
                new Line2D(-15, 10, 13, 28)
            });
        }
    }
}
