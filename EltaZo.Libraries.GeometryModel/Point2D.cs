/*
 * Holds a mutable integer point; subtracting a Size2D offsets both components, so (5, 5) minus (2,
 * 3) is (3, 2).
 */
namespace EltaZo.Libraries.GeometryModel
{
    public struct Point2D
    {
        public Point2D(int x, int y) : this()
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public static Point2D operator -(Point2D point, Size2D size)
        {
            return new Point2D(point.X - size.X, point.Y - size.Y);
        }
    }
}
