namespace EltaZo.Libraries.WorldModel
{
    using System;
    using System.Linq;
    using GeometryModel;
    using Common.Persistence;
    using Infrastructure;

    /// <summary>
    /// An image that rotates around a centre taken from its pose when attached. OriginalPosition
    /// and OriginalBounds keep the unrotated pose, so each rotation is computed from that pose and
    /// not from the previous rotated one.
    /// </summary>
    public class RotatableImage2D : ImageItem2D
    {
        private Box2D _originalBounds;
        private PointF2D _originalPosition;
        private float _currentAngle;
        private bool _allowRotate = true;
        private bool _setPositionByRotation = false;

        public RotatableImage2D()
        {
        }

        public RotatableImage2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
        }

        public event Action<RotatableImage2D> RotationChanged;

        public float CurrentAngle
        {
            get
            {
                return this._currentAngle;
            }
            set
            {
                this._currentAngle = value;
            }
        }

        public Box2D OriginalBounds
        {
            get
            {
                return this._originalBounds;
            }

            set
            {
                this._originalBounds = value;
            }
        }

        public PointF2D OriginalPosition
        {
            get
            {
                return this._originalPosition;
            }

            set
            {
                this._originalPosition = value;
            }
        }

        public bool AllowRotate
        {
            get
            {
                return this._allowRotate;
            }
            set
            {
                this._allowRotate = value;
            }
        }

        public void SetRotationAngle(float angleRad, PointF2D rotationCenter, bool rotateAttachedItems)
        {
            // The angle is stored negated, because the screen Y axis points the other way from the
            // rotation maths.
            this.AngleRad = -angleRad;
            var position = this.GetRotatedPosition(rotationCenter, angleRad);
            // The flag makes PositionChanged ignore this move, so the rotation does not shift the
            // stored unrotated pose.
            this._setPositionByRotation = true;
            this.SetPosition(position, false, false);
            this._setPositionByRotation = false;
            // The bounds are rebuilt from the original bounds, so repeated calls do not build up
            // rotation error.
            this.Bounds = this.Bounds.Rotate(angleRad, this._originalBounds, rotationCenter);
            if (rotateAttachedItems)
            {
                // Attached rotatable items turn around the same centre by the same angle,
                // recursively. Items with AllowRotate false stay as they are, along with
                // everything attached below them.
                foreach (var otherItem in this.AttachedItems.OfType<RotatableImage2D>().Where(r => r.AllowRotate))
                {
                    otherItem.SetRotationAngle(angleRad, rotationCenter, true);
                }
            }

            this.RotationChanged?.Invoke(this);
        }

        protected override void AttachedToAnOtherItem(WorldItem2D item)
        {
            // The pose is captured when the item is attached, and every later rotation is measured
            // from it.
            this.OriginalPosition = this.Position;
            this.OriginalBounds = new Box2D(this.Bounds.Position, this.Bounds.Width, this.Bounds.Height);

            // The handler is removed before it is added, so attaching the same item again does not
            // shift the original pose twice for each move.
            this.PositionChanged1 -= this.PositionChanged;
            this.PositionChanged1 += this.PositionChanged;
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize(nameof(this.CurrentAngle), ref this._currentAngle);
            context.Serialize(nameof(this.OriginalBounds), ref this._originalBounds);
            context.Serialize(nameof(this.OriginalPosition), ref this._originalPosition);
            context.Serialize(nameof(this.AllowRotate), ref this._allowRotate, true);
        }

        /// <summary>
        /// The move handler is not saved, so an attached item hooks it up again after a load.
        /// </summary>
        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            if (this.ParentItem != null)
            {
                this.PositionChanged1 += this.PositionChanged;
            }
        }

        private void PositionChanged(WorldItem2D item, SizeF2D size)
        {
            if (this._setPositionByRotation)
            {
                return;
            }

            // Ordinary moves shift the stored unrotated pose as well, so rotation still happens
            // around the right place.
            this.OriginalPosition += size;
            this.OriginalBounds = this.OriginalBounds.Move(size);
        }

        private PointF2D GetRotatedPosition(PointF2D rotationCenter, float angleRad)
        {
            // Calculate the sagitta of the triangle from the Rotation center (mid point) to the position
            var xOff = this._originalPosition.X - rotationCenter.X;
            var yOff = this._originalPosition.Y - rotationCenter.Y;
            // A chord of a circle with radius d and angle θ has length 2·d·sin(θ/2). For example,
            // d = 10 and θ = π/2 give about 14.14.
            var distanceFromMiddle = Math.Sqrt(xOff * xOff + yOff * yOff);
            var sagitta = Math.Sin(angleRad / 2) * distanceFromMiddle;

            // Calculate the angle of the line between the mid point and the original position.
            // This is 90 degrees less that angleRad * the angle that we have calculated before we had
            // a rotated item.
            var bigAngle = Math.PI / 2 - angleRad / 2;

            // The angle of the line from the middle to the original position compared to the screen
            // Again, this value is based on the calculatet rotation of our item that we didn't apply yet.
            var currentAngle = Math.Atan2(xOff, yOff);

            // Finally, we compute the angle between the line of the sagitta and the line from the
            // origin to the rotated position.
            var smallAngle = bigAngle + currentAngle - Math.PI / 2;

            // Computing the coordinate system around the sagitta, we get the following:
            // the height of the triangle is the double sagitta (2 * sin(angleRad / 2) * d)
            // the width of the triangle is the double sagitta multiplied with the cos of
            //    the angle we have calculated last.
            double xDisplacement = 2 * sagitta * Math.Cos(smallAngle);
            double yDisplacement = 2 * sagitta * Math.Sin(smallAngle);

            // We are working with a upside down screen coordinate system, so we have to negate the
            // x displacement.
            SizeF2D size = new((float)(-xDisplacement), (float)(yDisplacement));

            // Finally compute the rotated position by adding the original position to the displacement.
            return this._originalPosition + size;
        }
    }
}
