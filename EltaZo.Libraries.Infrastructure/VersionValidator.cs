/*
 * Compares the first three dot-separated numbers of two versions as integers, so "2.10.0" beats
 * "2.9.5" and equal versions return true. Extra parts are ignored, while fewer than three parts or
 * a non-numeric part throws.
 */
using System;

namespace EltaZo.Libraries.Infrastructure
{
    public static class VersionValidator
    {
        public static bool GreaterOrEqual(string version1, string version2)
        {
            var parts1 = version1.Split('.');
            var parts2 = version2.Split('.');

            for (var i = 0; i < 3; i++)
            {
                var part1 = Convert.ToInt32(parts1[i]);
                var part2 = Convert.ToInt32(parts2[i]);

                if (part1 > part2)
                    return true;

                if (part1 < part2)
                    return false;
            }

            return true;
        }
    }
}
