/*
 * A 30×30 building whose price and hit points come from UnitParameterMap. Enemies can hit it
 * through one slanted line from (-15,30) to (15,15). When its parent is removed, it attaches to
 * the parent's parent.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using GeometryModel;
    using Infrastructure;

    public class Roof2D : Building2D
    {
        public Roof2D()
        {
        }

        public Roof2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            this.Dimension = new SizeF2D(30, 30);
            this.ParentRemoveAction = ParentRemoveAction.AttachToParentsParent;
            this.OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            List<Line2D> lines = new()
            {
                new Line2D(-15, 30, 15, 15),
            };
            this.InitHittableLines(lines);
        }
    }
}
