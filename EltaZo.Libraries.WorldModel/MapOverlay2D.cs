/*
 * A fixed 60×60, non-destroyable image drawn at user-interface zoom. It marks one of four map
 * layer kinds: own or enemy units, and own or enemy buildings. It takes no part in collisions in
 * either direction.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Infrastructure;

    public class MapOverlay2D : ImageItem2D
    {
        public static readonly SizeF2D DIMENSION = new SizeF2D(60, 60);

        public enum MapLayerType
        {
            OwnUnits,
            EnemyUnits,
            OwnBuildings,
            EnemyBuildings
        }

        public MapOverlay2D(PointF2D position, MapLayerType layerType, int layer, Player player)
            : base(position, layer, player)
        {
            this.Destroyable = false;
            this.Dimension = DIMENSION;
            this.LayerType = layerType;
            this.ZoomMode = ZoomMode.UserInterface;
            // The origin sits at the horizontal centre, 40% down the height.
            this.OriginPercentage = new SizeF2D(0.5f, 0.4f);
            // Building layers get depth 0.9 and unit layers get 0.8, which keeps the two kinds at
            // fixed depths relative to each other.
            this.Depth = layerType == MapLayerType.EnemyBuildings || layerType == MapLayerType.OwnBuildings ? 0.9f : 0.8f;
            this.OtherItemsCanCollide = CollisionCalculation.None;
            this.ThisItemCanCollideWith = CollisionCalculation.None;
        }

        public MapLayerType LayerType { get; private set; }
    }
}
