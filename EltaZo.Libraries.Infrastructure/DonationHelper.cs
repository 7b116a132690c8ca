/*
 * Builds and reads donation records stored as one string: a UTC timestamp in the invariant
 * culture, then a comma, then a value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace EltaZo.Libraries.Infrastructure
{
    public static class DonationHelper
    {
        public const string SplitSymbol = ",";

        public static string CreateEntry(string value)
        {
            var sb = new StringBuilder();

            // The invariant culture's general date format contains slashes, spaces and colons but
            // no comma, so the first comma always ends the timestamp.
            var timestamp = DateTime.Now.ToUniversalTime().ToString(CultureInfo.InvariantCulture);

            sb.Append(timestamp);
            sb.Append(SplitSymbol);
            sb.Append(value);

            return sb.ToString();
        }

        public static DateTime GetTimestamp(string entry)
        {
            return DateTime.Parse(Split(entry, SplitSymbol)[0], CultureInfo.InvariantCulture);
        }

        public static string GetValue(string entry)
        {
            // Returns only the text between the first and second comma, so a value that itself
            // contains a comma comes back cut short.
            return Split(entry, SplitSymbol)[1];
        }

        /// <summary>
        /// Splits at every occurrence and keeps empty pieces: "a,,b" gives "a", "" and "b", and a
        /// string with no separator gives one piece.
        /// </summary>
        private static List<string> Split(string entry, string symbol)
        {
            var result = new List<string>();

            while (true)
            {
                var index = entry.IndexOf(symbol, StringComparison.Ordinal);

                if (index == -1)
                {
                    result.Add(entry);
                    break;
                }

                result.Add(entry.Substring(0, index));
                entry = entry.Substring(index + symbol.Length, entry.Length - index - symbol.Length);
            }

            return result;
        }
    }
}
