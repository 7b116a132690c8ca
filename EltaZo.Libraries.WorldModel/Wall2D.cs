/*
 * A square 30×30 wall with level-scaled hit points; it blocks walking, always lies flat, and only
 * enemies and friends collide with it.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Wall2D : WallBase
    {
        public static readonly SizeF2D DIMENSION = new SizeF2D(30, 30);

        public Wall2D()
        { }

        public Wall2D(PointF2D position, Player player, int layer, int level)
            : base(position, layer, true, player, level)
        {
            Price = UnitParameterMap.Map[GetType()].Price;
            Dimension = DIMENSION;
            // Runs after the base constructor has already applied the level, setting hit points to
            // that level's full maximum.
            InitHitPoints(GetInitialHitPoints(level));
            IsWalkOnBlock = true;
            AlwaysFlat = true;
            OtherItemsCanCollide = CollisionCalculation.JustEnemiesAndFriends;
            ThisItemCanCollideWith = CollisionCalculation.None;
        }
    }
}
