/*
 * A water building linked into a row through left and right neighbour references. When one piece
 * is marked for removal, its neighbours are killed with the same killer. It keeps the position it
 * was created at in OriginalPos and persists that position and both neighbours.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Water2D : Building2D
    {
        private static readonly SizeF2D DIMENSION = new SizeF2D(30, 28);
        private Water2D _neighbourLeft;
        private Water2D _neighbourRight;
        private PointF2D _originalPos;

        public Water2D()
        { }

        public Water2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            Price = UnitParameterMap.Map[GetType()].Price;
            Dimension = DIMENSION;
            Depth = Depths.Water;
            // Recorded once here; nothing in this class updates it when the item moves.
            OriginalPos = position;
            OtherItemsCanCollide = CollisionCalculation.JustEnemiesAndFriends;
            ThisItemCanCollideWith = CollisionCalculation.None;
        }

        public Water2D NeighbourLeft
        {
            get { return _neighbourLeft; }
            set { _neighbourLeft = value; }
        }

        public Water2D NeighbourRight
        {
            get { return _neighbourRight; }
            set { _neighbourRight = value; }
        }

        public PointF2D OriginalPos
        {
            get { return _originalPos; }
            set { _originalPos = value; }
        }

        /// <summary>
        /// Kills each neighbour that is set, passing on this item's Killer; a null neighbour ends
        /// the row on that side.
        /// </summary>
        public override void OnRememberItemToRemove()
        {
            base.OnRememberItemToRemove();
            if (NeighbourLeft != null)
                NeighbourLeft.Kill(Killer);
            if (NeighbourRight != null)
                NeighbourRight.Kill(Killer);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize("NeighbourLeft", ref _neighbourLeft);
            context.Serialize("NeighbourRight", ref _neighbourRight);
            context.Serialize("OriginalPos", ref _originalPos);
        }
    }
}
