/*
 * An abstract unit base with no members of its own; it only passes position, layer and player to
 * Unit2D.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Infrastructure;

    public abstract class ShortRangeUnit2D : Unit2D
    {
        protected ShortRangeUnit2D()
        {
        }

        protected ShortRangeUnit2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
        }
    }
}
