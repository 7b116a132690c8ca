/*
 * Building2D is the base for buildings; it adds only the Depths.Building draw depth on top of
 * RotatableImage2D.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Building2D : RotatableImage2D
    {
        public Building2D() { }

        public Building2D(PointF2D position, int layer, Player player) : base(position, layer, player)
        {
            Depth = Depths.Building;
        }
    }
}
