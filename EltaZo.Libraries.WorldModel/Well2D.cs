/*
 * A 30×30 well building whose price and hit points come from UnitParameterMap; only enemies
 * collide with it, and it collides with nothing.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Well2D : Building2D
    {
        public Well2D()
        { }

        public Well2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            Price = UnitParameterMap.Map[GetType()].Price;
            Dimension = new SizeF2D(30, 30);
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            ThisItemCanCollideWith = CollisionCalculation.None;
            
        }
    }
}
