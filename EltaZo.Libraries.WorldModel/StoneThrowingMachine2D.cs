/*
 * Abstract base for long-range siege machines such as Trebuchet2D; both constructors only pass
 * through to LongRangeUnit2D.
 */
namespace EltaZo.Libraries.WorldModel
{
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public abstract class StoneThrowingMachine2D : LongRangeUnit2D
    {
        protected StoneThrowingMachine2D()
            // used for loading
        {
        }

        protected StoneThrowingMachine2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
        }
    }
}
