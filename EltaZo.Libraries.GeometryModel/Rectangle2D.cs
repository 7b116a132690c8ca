/*
 * Holds a mutable integer rectangle as a plain class with settable position and size; unlike Box2D
 * it has no geometry operations or equality of its own.
 */
namespace EltaZo.Libraries.GeometryModel
{
    public class Rectangle2D
    {
        public Rectangle2D(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
