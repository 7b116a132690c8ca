/*
 * Holds a float point that raises PropertyChanged when X or Y is set to a new value. It supplies
 * the arithmetic the other geometry types use: adding or subtracting a SizeF2D, taking the
 * difference of two points as a SizeF2D, scaling, mirroring, distance and rotation about a center.
 * Equality compares each coordinate with Common.Compare.IsEqual, and Empty marks a missing point
 * with NaN.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using System;
    using System.ComponentModel;
    using Common.Persistence;

    public struct PointF2D : ISerializable
    {
        public static PointF2D Empty = new PointF2D(float.NaN, float.NaN);

        /// <summary>
        /// Builds a new point on every access.
        /// </summary>
        public static PointF2D Zero => new PointF2D(0f, 0f);

        /// <summary>
        /// These strings, not the property names, are what PropertyChanged reports.
        /// </summary>
        public const string PropertyNameX = "propertyNameX";
        public const string PropertyNameY = "propertyNameY";

        private float _x;

        private float _y;

        /// <summary>
        /// this() zeroes the fields first so the setters can run; no handler is attached yet, so no
        /// event fires here.
        /// </summary>
        public PointF2D(float x, float y) : this()
        {
            X = x;
            Y = y;
        }

        public float X
        {
            get => _x;
            set
            {
                // Skips the event for an unchanged value; NaN never equals itself, so assigning
                // NaN always raises the event.
                if (_x == value)
                {
                    return;
                }

                _x = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyNameX));
            }
        }

        public float Y
        {
            get => _y;
            set
            {
                if (_y == value)
                {
                    return;
                }

                _y = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyNameY));
            }
        }

        public static bool operator ==(PointF2D value1, PointF2D value2) { return value1.Equals(value2); }

        public static PointF2D operator +(PointF2D value1, SizeF2D value2) { return new PointF2D(value1.X + value2.X, value1.Y + value2.Y); }

        public static PointF2D operator -(PointF2D value1, SizeF2D value2) { return new PointF2D(value1.X - value2.X, value1.Y - value2.Y); }

        public static SizeF2D operator -(PointF2D value1, PointF2D value2) { return new SizeF2D(value1.X - value2.X, value1.Y - value2.Y); }

        public static PointF2D operator *(PointF2D value1, float factor) { return new PointF2D(value1.X * factor, value1.Y * factor); }

        public static bool operator !=(PointF2D value1, PointF2D value2) { return !value1.Equals(value2); }

        public static PointF2D Add(PointF2D point, SizeF2D size) { return new PointF2D(point.X + size.X, point.Y + size.Y); }

        public static PointF2D Subtract(PointF2D point, SizeF2D size) { return new PointF2D(point.X - size.X, point.Y - size.Y); }

        public static PointF2D MirrorAt(PointF2D point, float x) { return new PointF2D(point.X.MirrorAt(x), point.Y); }

        /// <summary>
        /// Euclidean distance; from (0, 0) to (3, 4) it is 5.
        /// </summary>
        public float Distance(PointF2D point)
        {
            var dX = Math.Abs(X - point.X);
            var dY = Math.Abs(Y - point.Y);
            
            return (float) Math.Sqrt((dX * dX) + (dY * dY));
        }
        
        /// <summary>
        /// Rotates counterclockwise in a Y-up frame by turning the offset from the center into an
        /// angle and a radius, adding angleRad, and converting back. For (2, 0) around (1, 0) by
        /// pi/2, the offset (1, 0) has angle 0 and radius 1, so the result is about (1, 1).
        /// </summary>
        public static PointF2D Rotate(PointF2D point, PointF2D rotationCenter, double angleRad)
        {
            var dX = point.X - rotationCenter.X;
            var dY = point.Y - rotationCenter.Y;

            var atan = Math.Atan2(dY, dX) + angleRad;

            var c = Math.Sqrt(dX * dX + dY * dY);

            var newDX = (float) (Math.Cos(atan) * c);
            var newDY = (float) (Math.Sin(atan) * c);

            return Add(rotationCenter, new SizeF2D(newDX, newDY));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the backing fields by reference, so reading or assigning them through the context
        /// raises no PropertyChanged.
        /// </summary>
        public void Serialize(ISerializingContext context)
        {
            context.Serialize("X", ref _x);
            context.Serialize("Y", ref _y);
        }

        public override bool Equals(object obj)
        {
            var p = (PointF2D) obj;
            
            return Common.Compare.IsEqual(X, p.X) &&
                   Common.Compare.IsEqual(Y, p.Y);
        }

        public override string ToString()
        {
            return $"{X} / {Y}";
        }
    }
}
