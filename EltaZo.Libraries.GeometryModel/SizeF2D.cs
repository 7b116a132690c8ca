/*
 * Holds a float offset or extent as X and Y; it serves both as a box size and as the result of
 * subtracting two points. It adds, subtracts, scales, divides and mirrors component by component.
 * Its == operator treats two all-NaN sizes as equal.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using System;
    using Common.Persistence;

    public struct SizeF2D : ISerializable
    {
        private float _x;

        private float _y;

        public SizeF2D(float x, float y) : this()
        {
            X = x;
            Y = y;
        }

        public SizeF2D(PointF2D point) : this(point.X, point.Y)
        {

        }

        /// <summary>
        /// A new all-NaN size is built on each access, as is Zero.
        /// </summary>
        public static SizeF2D Empty => new SizeF2D(float.NaN, float.NaN);

        public static SizeF2D Zero => new SizeF2D(0f, 0f);

        public float X
        {
            get => _x;
            set => _x = value;
        }

        public float Y
        {
            get => _y;
            set => _y = value;
        }

        /// <summary>
        /// Length of the vector (X, Y); (3, 4) gives 5.
        /// </summary>
        public float Diagonal => (float) Math.Sqrt((X * X) + (Y * Y));

        public static SizeF2D operator *(SizeF2D size, float factor) { return new SizeF2D(size.X * factor, size.Y * factor); }

        /// <summary>
        /// Two all-NaN sizes compare equal here, and != agrees, so Empty equals Empty.
        /// </summary>
        public static bool operator ==(SizeF2D s1, SizeF2D s2)
        {
            if ( Single.IsNaN( s1.X ) && Single.IsNaN( s1.Y ) && Single.IsNaN( s2.X ) && Single.IsNaN( s2.Y ) )
            {
                return true;
            }

            // Any other NaN falls through to float comparison, so (NaN, 1) is not equal to (NaN,
            // 1).
            return s1.X == s2.X && s1.Y == s2.Y;
        }

        public static bool operator !=(SizeF2D s1, SizeF2D s2)
        {
            return !(s1 == s2);
        }

        /// <summary>
        /// Float division, so dividing by zero yields infinities or NaN rather than throwing.
        /// </summary>
        public static SizeF2D operator /(SizeF2D s, float div) { return new SizeF2D(s.X / div, s.Y / div); }


        public static SizeF2D operator -(SizeF2D s1, SizeF2D s2)
        {
            return new SizeF2D(s1.X - s2.X, s1.Y - s2.Y);
        }

        public static SizeF2D operator +(SizeF2D s1, SizeF2D s2)
        {
            return new SizeF2D(s1.X + s2.X, s1.Y + s2.Y);
        }

        /// <summary>
        /// Mirrors only X across the axis and keeps Y.
        /// </summary>
        public SizeF2D MirrorAt(float mirrorAxis)
        {
            return new SizeF2D(X.MirrorAt(mirrorAxis), Y);
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("X", ref _x);
            context.Serialize("Y", ref _y);
        }

        public override string ToString() { return $"{X} / {Y}"; }
    }
}
