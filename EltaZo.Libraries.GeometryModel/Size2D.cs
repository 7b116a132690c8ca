/*
 * Holds an integer width and height as X and Y, with scaling by an integer factor and persistence
 * of both fields.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using Common.Persistence;

    public struct Size2D : ISerializable
    {
        private int _x;

        private int _y;

        public Size2D(int x, int y) : this()
        {
            X = x;
            Y = y;
        }

        public int X
        {
            get => _x;
            set => _x = value;
        }

        public int Y
        {
            get => _y;
            set => _y = value;
        }

        /// <summary>
        /// Multiplies each component, so (3, 4) times 2 is (6, 8).
        /// </summary>
        public static Size2D operator *(Size2D size, int factor)
        {
            return new Size2D(size.X * factor, size.Y * factor);
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("X", ref _x);
            context.Serialize("Y", ref _y);
        }
    }
}
