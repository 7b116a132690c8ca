/*
 * Arrow2D is a projectile with a vertical acceleration of -0.0007. While it flies unattached, each
 * update turns its angle and origin to follow its velocity. On a hit it moves to the hit point. If
 * its parent is then an ImageItem2D, it subscribes to that item's OrientationChanged so it can
 * mirror itself when the item flips. Serialize stores only Fletching beyond the base data, so
 * OnGameLoaded makes the subscription again after a load.
 */
using System;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Arrow2D : Projectile2D
    {
        public const float AccelerationY = -0.0007f;
        public const float ArrowLength = 24;
        private bool _fletching;

        public Arrow2D() { }

        public Arrow2D(PointF2D position, LongRangeUnit2D firingUnit, float angleRad, Player player, float speedAbsolute, int layer, bool fletching)
            : base(position, firingUnit, player, AccelerationY, angleRad, speedAbsolute, layer)
        {
            Damage = UnitParameterMap.Map[this.GetType()].Damage;
            RelativeAttackPoint = SizeF2D.Zero;
            Fletching = fletching;
        }

        public bool Fletching
        {
            get { return _fletching; }
            set { _fletching = value; }
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);

            // An arrow with a parent is stuck in something, so its angle and origin stay fixed
            // from then on.
            if (ParentItem != null) { return; }
            
            // The angle is -atan(vy / vx); for example vx = 1, vy = 1 gives -π/4. A zero
            // horizontal speed is special-cased to -π/2 so the division is never done. Atan alone
            // cannot tell left-moving from right-moving flight.
            AngleRad = Compare.IsNotZero(SpeedComponents.X) ? (float)-Math.Atan(SpeedComponents.Y / SpeedComponents.X) : (-(float)(Math.PI / 2));
            // The origin sits at 80% of the width when the arrow moves right and at 20% otherwise,
            // so the pivot follows the direction of travel.
            OriginPercentage = (SpeedComponents.X > 0.0f) ? new SizeF2D(0.8f, 0.5f) : new SizeF2D(0.2f, 0.5f);
        }

        /// <summary>
        /// Gets called, if the projectile collided with an other item and needs to do special things
        /// </summary>
        /// <param name="hitItem">The item, with which it collided.</param>
        /// <param name="hitPoint">The hitpoint.</param>
        public override void HitAnOtherItem(ImageItem2D hitItem, PointF2D hitPoint)
        {
            base.HitAnOtherItem(hitItem, hitPoint);
            SetPosition(hitPoint, false, false);
            // Does nothing unless ParentItem is an ImageItem2D at this point.
            RegisterOrientationChanged();
        }

        /// <summary>
        /// Serialize or deserialize object by using the context object
        /// </summary>
        /// <param name="context">Defines direction of serialization</param>
        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            context.Serialize("Fletching", ref _fletching);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();

            RegisterOrientationChanged();
        }

        private void Arrow2D_OnOrientationChanged(ImageItem2D parent)
        {
            // Mirrors the arrow across the parent's X: the new X is 2·parentX − X. For example,
            // parent at 100 and arrow at 90 gives 110.
            var distanceToShield = parent.Position.X - Position.X;
            var newPosition = new PointF2D(Position.X + 2 * distanceToShield, Position.Y);
            SetPosition(newPosition);
            var angle = (float)(AngleRad - (Math.PI / 2.0));
            // AngleRad − 2(AngleRad − π/2) equals π − AngleRad, so 0.2 becomes about 2.94 and the
            // arrow faces the mirrored way.
            AngleRad -= 2.0f * angle;
        }

        private void RegisterOrientationChanged()
        {
            var imageItem2D = ParentItem as ImageItem2D;
            if (imageItem2D == null) { return; }
            imageItem2D.OrientationChanged += Arrow2D_OnOrientationChanged;
        }
    }
}
