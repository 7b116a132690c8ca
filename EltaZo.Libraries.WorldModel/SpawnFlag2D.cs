/*
 * A 30×60, non-destroyable building that collides with nothing. It takes its price and hit points
 * from UnitParameterMap and its color from the owning player, whose Color is read, so the player
 * must not be null.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Infrastructure;

    public sealed class SpawnFlag2D : Building2D
    {
        private static readonly SizeF2D DIMENSION = new(30, 60);

        public SpawnFlag2D()
        {
        }

        public SpawnFlag2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            this.Dimension = DIMENSION;
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            this.OtherItemsCanCollide = CollisionCalculation.None;
            this.ThisItemCanCollideWith = CollisionCalculation.None;
            this.Destroyable = false;
            this.Color = player.Color;
        }
    }
}
