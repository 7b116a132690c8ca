/*
 * Compares floats and doubles with a tolerance so that values differing only by rounding count as
 * equal; the overloads without an explicit tolerance share the static FloatTol, and the zero, less
 * and greater checks shift their bound by it.
 */
using System;

namespace EltaZo.Libraries.Common
{
    public class Compare
    {
        /// <param name="tolerance">Toleranz, ab wann sie als identisch angethen wird.</param>
        public static bool IsEqual(float value1, float value2, float tolerance)
        {
            // Exact equality is checked first because two equal infinities differ by NaN, which
            // fails the tolerance test; float.Equals also treats NaN as equal to NaN.
            if (value1.Equals(value2)) return true;
            return Math.Abs(value1 - value2) <= tolerance;
        }

        public static bool IsEqual(float value1, float value2)
        {
            if (value1.Equals(value2)) return true;
            return Math.Abs(value1 - value2) <= FloatTol;
        }

        public static bool IsEqual(double value1, double value2)
        {
            if (value1.Equals(value2)) return true;
            return Math.Abs(value1 - value2) <= FloatTol;
        }

        /// <summary>
        /// Public and mutable, so changing it changes every tolerance-free comparison in this class
        /// at once.
        /// </summary>
        public static double FloatTol = 1e-8;

        public static bool IsZero(float value)
        {
            return IsEqual(value, 0.0f);
        }

        public static bool IsNotZero(float value, float tolerance)
        {
            return !IsEqual(value, 0.0f, tolerance);
        }


        public static bool IsNotZero(float value)
        {
            return !IsEqual(value, 0.0f);
        }

        public static bool SmallerOrEqual(float v1, float v2)
        {
            // Equal values pass: SmallerOrEqual(2, 2) is true since 2 < 2 + 1e-8.
            return v1 < v2 + FloatTol;
        }

        public static bool IsGraterZero(float value)
        {
            return value > +FloatTol;
        }

        public static bool IsLessZero(float value)
        {
            return value < -FloatTol;
        }


        public static bool IsLess(int v1, int v2)
        {
            // Like IsGrater, equal values are not less: IsLess(3, 3) is false because 3 + 1e-8 is
            // not below 3.
            return v1 + FloatTol < v2;
        }


        public static bool IsGrater(int v1, int v2)
        {
            return v1 - FloatTol > v2;
        }

        public static bool IsLess(float v1, float v2)
        {
            return v1 + FloatTol < v2;
        }

        public static bool IsGrater(float v1, float v2)
        {
            return v1 - FloatTol > v2;
        }
    }
}
