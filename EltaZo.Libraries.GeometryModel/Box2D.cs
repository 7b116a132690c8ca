/*
 * Represents an axis-aligned rectangle of float coordinates. Its stored position is the
 * bottom-left corner, and Y grows upward, so Top is Y plus Height. Every operation returns a new
 * box and leaves this one unchanged. Corner, edge and center values are computed on each access
 * from the position and the two lengths. Rotate, Combine, Contains and Intersects all work on
 * these derived edges.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using System;
    using System.Collections.Generic;
    using Common.Persistence;

    public struct Box2D : ISerializable
    {
        /// <summary>
        /// Uses NaN in all four values to mark a missing box; because comparisons with NaN are
        /// false, Contains on it returns false for every point.
        /// </summary>
        public static readonly Box2D Empty = new Box2D(float.NaN, float.NaN, float.NaN, float.NaN);

        /// <summary>
        /// Bottom-left corner; X, Y and every derived corner are read from it.
        /// </summary>
        private PointF2D _position;

        private float _width;

        private float _height;

        public Box2D(float x, float y, float width, float height)
        {
            _position = new PointF2D(x, y);
            _width = width;
            _height = height;
        }

        public Box2D(PointF2D position, float width, float height)
        {
            _position = position;
            _width = width;
            _height = height;
        }

        public Box2D(PointF2D position, SizeF2D size)
        {
            _position = position;
            _width = size.X;
            _height = size.Y;
        }

        public float X => _position.X;

        public float Y => _position.Y;

        public PointF2D Position => _position;

        public float Width => _width;

        public float Height => _height;

        /// <summary>
        /// A box at (1, 2) sized 3 by 4 has Right 4 and Top 6.
        /// </summary>
        public float Right => X + Width;

        public float Top => Y + Height;

        public PointF2D Center => new PointF2D(X + (Width / 2), Y + (Height / 2));

        public PointF2D TopLeft => new PointF2D(X, Top);

        public PointF2D TopRight => new PointF2D(Right, Top);

        public PointF2D TopCenter => new PointF2D(X + (Width / 2), Top);

        public PointF2D BottomRight => new PointF2D(Right, Y);

        public PointF2D BottomLeft => new PointF2D(X, Y);

        public SizeF2D GetSize() => new SizeF2D(Width, Height);

        public Line2D LeftLine => new Line2D(BottomLeft, TopLeft);

        public Line2D TopLine => new Line2D(TopLeft, TopRight);

        public Line2D RightLine => new Line2D(BottomRight, TopRight);

        public Line2D BottomLine => new Line2D(BottomLeft, BottomRight);

        /// <summary>
        /// Builds the axis-aligned box that encloses originalBox after its four corners are turned
        /// by angleRad around rotationCenter; only the arguments are read, not this instance. For a
        /// box at (0, 0) sized 2 by 1 turned by pi/2 around the origin, the corners land at (-1,
        /// 0), (-1, 2), (0, 2) and (0, 0), giving a box at (-1, 0) sized 1 by 2.
        /// </summary>
        public Box2D Rotate(float angleRad, Box2D originalBox, PointF2D rotationCenter)
        {
            PointF2D p1 = PointF2D.Rotate(originalBox.TopLeft, rotationCenter, angleRad);
            PointF2D p2 = PointF2D.Rotate(originalBox.TopRight, rotationCenter, angleRad);
            PointF2D p3 = PointF2D.Rotate(originalBox.BottomRight, rotationCenter, angleRad);
            PointF2D p4 = PointF2D.Rotate(originalBox.Position, rotationCenter, angleRad);

            float xMin = Math.Min(p4.X, p1.X);
            xMin = Math.Min(xMin, p2.X);
            xMin = Math.Min(xMin, p3.X);

            float yMin = Math.Min(p4.Y, p1.Y);
            yMin = Math.Min(yMin, p2.Y);
            yMin = Math.Min(yMin, p3.Y);

            float xMax = Math.Max(p4.X, p1.X);
            xMax = Math.Max(xMax, p2.X);
            xMax = Math.Max(xMax, p3.X);

            float yMax = Math.Max(p4.Y, p1.Y);
            yMax = Math.Max(yMax, p2.Y);
            yMax = Math.Max(yMax, p3.Y);


            // Width and height come out as max minus min, so for finite corners they are never
            // negative.
            return new Box2D(new PointF2D(xMin, yMin), xMax - xMin, yMax - yMin);
        }

        public Box2D SetSize(SizeF2D size)
        {
            return new Box2D(_position, size);
        }

        /// <summary>
        /// Edges are inclusive, so a point exactly on Right or Top counts as inside.
        /// </summary>
        public bool Contains(PointF2D point)
        {
            return (point.X >= X) && (point.X <= Right) && (point.Y >= Y) && (point.Y <= Top);
        }

        /// <summary>
        /// Same inclusive test; the integer coordinates are widened to float before comparing.
        /// </summary>
        public bool Contains(int x, int y)
        {
            return (x >= X) && (x <= Right) && (y >= Y) && (y <= Top);
        }

        public Box2D Move(SizeF2D size)
        {
            return new Box2D(new PointF2D(_position.X + size.X, _position.Y + size.Y), _width, _height);
        }

        public Box2D Move(float x, float y)
        {
            return new Box2D(new PointF2D(_position.X + x, _position.Y + y), _width, _height);
        }

        public Box2D MoveTo(PointF2D pos)
        {
            return new Box2D(pos, _width, _height);
        }

        public Box2D MoveTo(float x, float y)
        {
            return new Box2D(x, y, _width, _height);
        }

        /// <summary>
        /// Returns false only when one box lies wholly left of, right of, below or above the other;
        /// boxes that just share an edge, such as Right equal to box.X, count as intersecting.
        /// </summary>
        public bool Intersects(Box2D box)
        {
            if ((Right < box.X) || (X > box.Right)) { return false; }

            if ((Top < box.Y) || (Y > box.Top)) { return false; }

            return true;
        }

        public List<Line2D> ToLines()
        {
            return new List<Line2D> { LeftLine, RightLine, TopLine, BottomLine };
        }

        /// <summary>
        /// Returns the smallest box covering both: (0, 0, 2, 2) combined with (1, 1, 3, 1) gives
        /// left 0, bottom 0, right 4 and top 2, so (0, 0, 4, 2).
        /// </summary>
        public Box2D Combine(Box2D box2)
        {
            float left = Math.Min(X, box2.X);
            float bottom = Math.Min(Y, box2.Y);
            float right = Math.Max(Right, box2.Right);
            float top = Math.Max(Top, box2.Top);
            
            return new Box2D(new PointF2D(left, bottom), right - left, top - bottom);
        }

        /// <summary>
        /// Grows only toward Right and Top because Position stays fixed: (0, 0, 2, 2).Inflate(1, 1)
        /// is (0, 0, 3, 3), not a box grown around its center.
        /// </summary>
        public Box2D Inflate(float x, float y)
        {
            return new Box2D(Position, Width + x, Height + y);
        }

        public static bool operator ==(Box2D box1, Box2D box2)
        {
            return box1.Equals(box2);
        }

        public static bool operator !=(Box2D box1, Box2D box2)
        {
            return !box1.Equals(box2);
        }

        /// <summary>
        /// Scales position and size by the same integer, so a box at (1, 2) sized 3 by 4 times 2
        /// becomes (2, 4) sized 6 by 8.
        /// </summary>
        public static Box2D operator *(Box2D box, int factor)
        {
            PointF2D position = box.Position * factor;
            SizeF2D size = box.GetSize() * factor;
            return new Box2D(position, size);
        }

        /// <summary>
        /// Compares the position with PointF2D.Equals and the two lengths with
        /// Common.Compare.IsEqual, not with ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            Box2D b = (Box2D) obj;
            return _position.Equals(b.Position) &&
                   Common.Compare.IsEqual(_width, b._width) &&
                   Common.Compare.IsEqual(_height, b._height);
        }

        /// <summary>
        /// Passes each field by reference under its key, so the context can assign the fields as
        /// well as read them.
        /// </summary>
        public void Serialize(ISerializingContext context)
        {
            context.Serialize("Position", ref _position);
            context.Serialize("Height", ref _height);
            context.Serialize("Width", ref _width);
        }
    }
}
