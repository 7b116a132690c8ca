/*
 * Shared random source whose sequence becomes repeatable only after Reset reseeds it with zero;
 * before any Reset it uses the default seed, which is not fixed. Each Next call stores its result
 * in LastRandom.
 */
using System;

namespace EltaZo.Libraries.Infrastructure
{
    public static class DeterministicRandom
    {
        private static Random _rand = new Random();

        public static int LastRandom { get; private set; }

        public static void Reset()
        {
            _rand = new Random(0);
        }

        public static int Next(int inclusiveStart, int exclusiveEnd)
        {
            var result = _rand.Next(inclusiveStart, exclusiveEnd);
            LastRandom = result;
            return result;
        }

        public static int Next(int exclusiveEnd)
        {
            var result = _rand.Next(0, exclusiveEnd);
            LastRandom = result;
            return result;
        }
    }
}
