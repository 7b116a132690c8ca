/*
 * Names side positions with explicit numbers. None is 0, the value of any unset field of this
 * type, and there is no Top member.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum Orientation
    {
        None = 0,
        Right = 1,
        Left = 2,
        Bottom = 3
    }
}
