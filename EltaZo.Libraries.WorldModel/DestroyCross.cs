/*
 * DestroyCross is an ImageItem2D with no behaviour of its own; its constructor only forwards
 * position, layer and player to the base.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class DestroyCross : ImageItem2D
    {
        public DestroyCross() {}

        public DestroyCross(PointF2D position, int layer, Player player) : base(position, layer, player)
        {

        }
    }
}
