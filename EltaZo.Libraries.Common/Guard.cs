/*
 * Argument checks that throw a plain Exception whose message starts with the given parameter name,
 * stopping the caller on a null object, a false condition, a non-positive value or zero.
 */
using System;

namespace EltaZo.Libraries.Common
{
    public static class Guard
    {
        public static void IsNotNull(object obj, string param) //obj MUSS not NULL sein, sonst Exception
        {
            if (obj == null) throw new Exception(param + " should not be NULL.");
        }


        public static void IsTrue(bool b, string param)
        {
            if (b == false) throw new Exception(param + " is not TRUE.");
        }


        public static void IsGreaterZero(int value, string param) //value MUSS grösser null sein, sonst Exception
        {
            // Zero fails here as well as negatives.
            if (value <= 0) throw new Exception(param + " is smaller or equal 0!");
        }


        public static void NotZero(int value, string param)
        {
            if (value == 0) throw new Exception(param + " is equal 0!");
        }
    }
}
