/*
 * Stores a segment as a start point and an end point. Length, signed extents and an angle are
 * derived from them, with Height measured as Start.Y minus End.Y. Move, RotateTo, MirrorAt and the
 * setters all return new segments. RotateTo keeps Start and the length and places End using the
 * cosine and sine of the new angle.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using System;
    using Common.Persistence;

    public struct Line2D : ISerializable
    {
        /// <summary>
        /// Both ends are PointF2D.Empty, so all four coordinates are NaN.
        /// </summary>
        public static Line2D Empty = new Line2D(PointF2D.Empty, PointF2D.Empty);

        private PointF2D _start;

        private PointF2D _end;

        public Line2D(PointF2D start, PointF2D end)
        {
            _start = start;
            _end = end;
        }

        public Line2D(float startX, float startY, float endX, float endY)
        {
            _start = new PointF2D(startX, startY);
            _end = new PointF2D(endX, endY);
        }

        public PointF2D Start => _start;

        public PointF2D End => _end;

        public Line2D Move(SizeF2D size)
        {
            return new Line2D(_start + size, _end + size);
        }

        /// <summary>
        /// Applies Pythagoras to the signed extents; a segment from (0, 0) to (3, -4) has Width 3,
        /// Height 4 and Length 5.
        /// </summary>
        public float Length => (float) Math.Sqrt((Height * Height) + (Width * Width));

        public float Height => Start.Y - End.Y;

        public float Width => End.X - Start.X;

        /// <summary>
        /// Math.Atan returns values between -pi/2 and pi/2, so segments pointing in opposite
        /// directions share an angle. A vertical segment divides by a zero Width and gets plus or
        /// minus pi/2.
        /// </summary>
        public float Angle => (float) Math.Atan(Height/Width);

        public static bool operator ==(Line2D value1, Line2D value2) { return value1.Equals(value2); }

        public static bool operator !=(Line2D value1, Line2D value2) { return !value1.Equals(value2); }

        /// <summary>
        /// Keeps Start and the length and replaces End. newAngle is in radians and measured like
        /// Angle, so a line rotated to its own Angle stays as it is.
        /// </summary>
        public Line2D RotateTo(double newAngle)
        {
            //https://gamedev.stackexchange.com/a/15235
            float newWidth = Length * (float)Math.Cos(newAngle); // a = c * cos(alpha)
            float newHeight = Length * (float)Math.Sin(newAngle); // b = c * sin(alpha)

            float newEndX = Start.X + newWidth;
            // Subtracts because Height is Start.Y minus End.Y; rotating the length-5 segment that
            // starts at (1, 1) to angle 0 puts End at (6, 1).
            float newEndY = Start.Y - newHeight;

            var newEnd = new PointF2D(newEndX, newEndY);
            
            return new Line2D(_start, newEnd);
        }

        /// <summary>
        /// Mirrors both ends across the vertical line at x and leaves their Y values unchanged.
        /// </summary>
        public Line2D MirrorAt(float x)
        {
            PointF2D start = PointF2D.MirrorAt(Start, x);
            PointF2D end = PointF2D.MirrorAt(End, x);

            return new Line2D(start, end);
        }

        public bool Contains(PointF2D p)
        {
            throw new Exception("nicht getestet");
        }

        public Line2D SetStart(PointF2D start)
        {
            return new Line2D(start, _end);
        }

        public Line2D SetEnd(PointF2D end)
        {
            return new Line2D(_start, end);
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("Start", ref _start);
            context.Serialize("End", ref _end);
        }
     }
}
