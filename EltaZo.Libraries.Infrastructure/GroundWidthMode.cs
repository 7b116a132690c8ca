/*
 * Lists the ways to set the ground width, with explicit numbers 0 to 3 that stay fixed if members
 * are reordered.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum GroundWidthMode
    {
        Auto = 0,
        Full = 1,
        Half = 2,
        Manual = 3
    }
}
