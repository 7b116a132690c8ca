/*
 * A non-destroyable, non-rotating building that units walk on and that collides with nothing. It
 * keeps a callback together with a per-layer ground map and opaque multiplayer data. After any
 * move with a negative Y component, it calls the callback with itself, the map and the data.
 * SetSinkPreventer replaces all three at once.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using GeometryModel;
    using Infrastructure;
    using Common.Persistence;

    public class Stair2D : Building2D
    {
        public delegate void PreventSinkDel(ImageItem2D stair, Dictionary<int, Ground2D[]> layerLeafGrounds, object multiplayerData);

        public static readonly SizeF2D DIMENSION = new SizeF2D(30, 30);

        private Dictionary<int, Ground2D[]> _layerLeafGrounds;
        private object _multiplayerData;
        private PreventSinkDel _preventSink;

        public Stair2D()
        {
        }

        public Stair2D(PointF2D position, Player player, Dictionary<int, Ground2D[]> layerLeafGrounds, int layer, PreventSinkDel preventSink, object multiplayerData)
            : base(position, layer, player)
        {
            this.Dimension = DIMENSION;
            this.Depth = Depths.Stairs;
            this._layerLeafGrounds = layerLeafGrounds;
            this.IsWalkOnBlock = true;
            this.AllowRotate = false;
            this._preventSink = preventSink;
            this._multiplayerData = multiplayerData;
            this.OtherItemsCanCollide = CollisionCalculation.None;
            this.ThisItemCanCollideWith = CollisionCalculation.None;
            this.Destroyable = false;
            // The stair does nothing when its parent begins to die, and it detaches and begins
            // dying when its parent is removed.
            this.ParentBeginKillAction = ParentBeginKillAction.DoNothing;
            this.ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
        }

        /// <summary>
        /// No Serialize in this class writes these three fields, so this is how an instance from
        /// the parameterless constructor gets them.
        /// </summary>
        public void SetSinkPreventer(PreventSinkDel preventSink, Dictionary<int, Ground2D[]> layerLeafGrounds, object multiplayerData)
        {
            this._preventSink = preventSink;
            this._multiplayerData = multiplayerData;
            this._layerLeafGrounds = layerLeafGrounds;
        }

        public override void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems, bool moveWayPoints)
        {
            // The base move runs first, so the callback sees the stair after the move.
            base.MovePosition(size, updateMovingDirection, moveAttachedItems, moveWayPoints);

            // Only a negative Y step calls the callback. Example: an offset of (5,0) returns here,
            // while (0,-2) goes on.
            if (size.Y >= 0)
            {
                return;
            }

            // Without a callback, a negative move just completes.
            if (this._preventSink != null)
            {
                this._preventSink(this, this._layerLeafGrounds, this._multiplayerData);
            }
        }
    }
}
