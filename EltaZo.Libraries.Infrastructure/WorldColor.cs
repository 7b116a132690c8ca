/*
 * Names colors with fixed numbers 0 to 20. None is 20, the last value, so an unset field of this
 * type is 0, which is White rather than None.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum WorldColor
    {
        White = 0,
        Black = 1,
        Green = 2,
        GreenYellow = 3,
        Red = 4,
        WhiteSmoke = 5,
        Gray = 6,
        LightGray = 7,
        DimGray = 8,
        Gold = 9,
        PowderBlue = 10,
        DarkGoldenRod = 11,
        Silver = 12,
        Yellow = 13,
        Orange = 14,
        LawnGreen = 15,
        LightCoral = 16,
        Brown = 17,
        Violet = 18,
        DeepSkyBlue = 19,
        None = 20,

    }
}
