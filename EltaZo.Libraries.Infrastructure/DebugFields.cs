/*
 * Holds global debug switches and counters, plus the longest elapsed time reported for each name
 * since the last read. PerformStopwatch feeds AddElapsedTime, and ConsumeElapsedTimes drains the
 * record.
 */
using System.Collections.Generic;

namespace EltaZo.Libraries.Infrastructure
{
    public static class DebugFields
    {
        public static bool DebugMode = false;
        public static bool CollisionDetection = true;
        public static bool MapUpdate = true;
        public static bool EnemyAi = true;
        public static bool VillagerAi = true;
        public static bool RetrainAi = true;
        public static bool BuildAi = true;
        public static bool ShowCalculationObjects = false;
        public static bool Draw = true;
        public static bool Update = true;

        public static int PresentationItemsCount;
        public static int CollisionItemsCount;
        public static int CollisionItemsDistinctCount;
        public static int CollisionZones;
        public static int AnyCounter;

        private static readonly Dictionary<string, long> ElapsedTimes = new Dictionary<string, long>();

        /// <summary>
        /// Returns a copy and then empties the record, so each time is handed out once.
        /// </summary>
        public static Dictionary<string, long> ConsumeElapsedTimes()
        {
            var result = new Dictionary<string, long>(ElapsedTimes);
            ElapsedTimes.Clear();
            return result;
        }

        public static void AddElapsedTime(string name, long milliseconds)
        {
            // A zero-millisecond report is dropped, so a name appears only after a nonzero time.
            if (milliseconds == 0)
                return;

            if (!ElapsedTimes.ContainsKey(name))
            {
                ElapsedTimes.Add(name, milliseconds);
                return;
            }

            // Keeps the larger value: with 5 stored, a report of 3 is ignored and a report of 8
            // replaces it.
            if (ElapsedTimes[name] > milliseconds)
                return;

            ElapsedTimes[name] = milliseconds;
        }
    }
}
