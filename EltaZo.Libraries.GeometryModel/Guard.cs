/*
 * Throws a plain Exception when two sizes are equal by Equals, which for SizeF2D is the inherited
 * value equality rather than its == operator.
 */
namespace EltaZo.Libraries.GeometryModel
{
    using System;

    public static class Guard
    {
        public static void NotEquals(SizeF2D value1, SizeF2D value2)
        {
            if (value1.Equals(value2))
            {
                throw new Exception("Should not be equal!");
            }
        }
    }
}
