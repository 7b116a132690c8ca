/*
 * Reflects a value across an axis as twice the axis minus the value, so 3 mirrored at 5 gives 7.
 */
namespace EltaZo.Libraries.GeometryModel
{
    public static class FloatExtensions
    {
        public static float MirrorAt(this float value, float mirrorAxis)
        {
             return mirrorAxis - (value - mirrorAxis);
        }
    }
}
