/*
 * A world item whose geometry is one line segment with a float stroke width. Its position is the
 * segment's start point. A move rebuilds the segment with both endpoints shifted by the same
 * offset. Saving writes the base state, then the segment, then the stroke width.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Common.Persistence;

    public class LineItem2D : WorldItem2D
    {
        private float _strokeWidth;
        private Line2D _innerGeometry;

        public LineItem2D()
        {
        }

        public LineItem2D(Line2D line, int layer)
            : base(layer)
        {
            this.InnerGeometry = line;
        }

        public Line2D InnerGeometry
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

        public float StrokeWidth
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

        public override PointF2D Position
        {
            get
            {
                return this.InnerGeometry.Start;
            }
        }

        /// <summary>
        /// All three flags are ignored; only the segment moves, and nothing is done for attached
        /// items or way points.
        /// </summary>
        public override void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems, bool moveWayPoints)
        {
            PointF2D start = PointF2D.Add(this.InnerGeometry.Start, size);
            PointF2D end = PointF2D.Add(this.InnerGeometry.End, size);
            // Example: start (0,0) and end (10,5) moved by (2,3) become (2,3) and (12,8).
            this.InnerGeometry = new Line2D(start, end);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            context.Serialize(nameof(this.InnerGeometry), ref this._innerGeometry);
            context.Serialize(nameof(this.StrokeWidth), ref this._strokeWidth);
        }
    }
}
