/*
 * A world item whose geometry is a Box2D, with an integer stroke width. Its position is the box
 * position. A move replaces the box with the result of Box2D.Move and ignores the flags. Saving
 * writes stroke width and then the box after the base state.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Common.Persistence;

    public class RectangleItem2D : WorldItem2D
    {
        private int _strokeWidth;
        private Box2D _innerGeometry;

        public RectangleItem2D()
        {
        }

        public RectangleItem2D(Box2D geometry, int layer)
            : base(layer)
        {
            this.InnerGeometry = geometry;
        }

        public int StrokeWidth
        {
            get
            {
                return this._strokeWidth;
            }
            set
            {
                this._strokeWidth = value;
            }
        }

        public Box2D InnerGeometry
        {
            get
            {
                return this._innerGeometry;
            }

            set
            {
                this._innerGeometry = value;
            }
        }

        public override PointF2D Position
        {
            get
            {
                return this.InnerGeometry.Position;
            }
        }

        public override void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems, bool moveWayPoints)
        {
            // The flags are ignored; attached items and way points are not moved here.
            this.InnerGeometry = this.InnerGeometry.Move(size);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            context.Serialize(nameof(this.StrokeWidth), ref this._strokeWidth);
            context.Serialize(nameof(this.InnerGeometry), ref this._innerGeometry);
        }
    }
}
