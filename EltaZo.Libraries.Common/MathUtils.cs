using System;

namespace EltaZo.Libraries.Common
{
    public static class MathUtils
    {


        /// <summary>
        /// Example: 90 degrees gives 90 / 180 * 3.1415927 = 1.5707964 radians.
        /// </summary>
        public static float Rad(float angle) //angle in degrees zu radian umrechnen
        {
            return (angle / 180.0f) * MathF.PI;
        }


        public static float Deg(float angle) //angle in radians in degrees umrechnen
        {
            return (angle / MathF.PI) * 180.0f;
        }
    }
}
