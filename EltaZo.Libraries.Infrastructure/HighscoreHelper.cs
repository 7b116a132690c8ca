/*
 * Encodes highscore entries as single strings of fields joined by a fixed separator, reads those
 * fields back, and updates the entry lists in place. The fields are, in order: UTC timestamp,
 * numeric game mode, nickname, three integer values and a version. Battle entries keep the best
 * time for each nickname and level. Deathmatch lists are pruned, and multiplayer entries add up
 * totals for each nickname. Every getter splits the whole string again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EltaZo.Libraries.Infrastructure
{
    public static class HighscoreHelper
    {
        /// <summary>
        /// No field may contain this separator, or every later field shifts by one position.
        /// </summary>
        public const string SplitSymbol = "_ç%ç_";

        /// <summary>
        /// This field order fixes the indices the getters use: 0 timestamp, 1 mode, 2 nickname, 3
        /// to 5 the values, and 6 the version.
        /// </summary>
        public static string CreateEntry(GameMode gameMode, string nickname, int value1, int value2, int value3, string version)
        {
            var sb = new StringBuilder();

            var timestamp = DateTime.Now.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
            sb.Append(timestamp);
            sb.Append(SplitSymbol);
            sb.Append((int)gameMode);
            sb.Append(SplitSymbol);
            sb.Append(nickname);
            sb.Append(SplitSymbol);
            sb.Append(value1);
            sb.Append(SplitSymbol);
            sb.Append(value2);
            sb.Append(SplitSymbol);
            sb.Append(value3);
            sb.Append(SplitSymbol);
            sb.Append(version);

            return sb.ToString();
        }

        public static DateTime GetTimestamp(string entry)
        {
            return DateTime.Parse(Split(entry, SplitSymbol)[0], CultureInfo.InvariantCulture);
        }

        public static GameMode GetGameMode(string entry)
        {
            return (GameMode)Convert.ToInt32(Split(entry, SplitSymbol)[1]);
        }

        public static string GetNickname(string entry)
        {
            return Split(entry, SplitSymbol)[2];
        }

        public static int GetValue1(string entry)
        {
            return Convert.ToInt32(Split(entry, SplitSymbol)[3]);
        }

        public static int GetValue2(string entry)
        {
            return Convert.ToInt32(Split(entry, SplitSymbol)[4]);
        }

        /// <summary>
        /// An entry with five fields or fewer has no third value and yields 0.
        /// </summary>
        public static int GetValue3(string entry)
        {
            var values = Split(entry, SplitSymbol);
            if (values.Count <= 5)
                return 0;

            return Convert.ToInt32(values[5]);
        }

        /// <summary>
        /// An entry with six fields or fewer carries no version and reports "2.2.6".
        /// </summary>
        public static string GetVersion(string entry)
        {
            var values = Split(entry, SplitSymbol);
            if (values.Count <= 6)
                return "2.2.6";

            return values[6];
        }

        /// <summary>
        /// A battle score falls as value2 rises but never goes below 20: value2 of 30 gives 70, and
        /// 95 gives 20. Deathmatch adds 100 for each value1, so value1 of 3 and value2 of 50 give
        /// 350. Multiplayer uses value1 alone.
        /// </summary>
        public static int GetScore(string entry)
        {
            var value1 = GetValue1(entry);
            var value2 = GetValue2(entry);
            var gameMode = GetGameMode(entry);

            switch (gameMode)
            {
                case GameMode.Battle: return Math.Max(100 - value2, 20);
                case GameMode.Deathmatch: return 100 + 100 * value1 - value2;
                case GameMode.Multiplayer: return value1;
                default: return 0;
            }
        }

        public static void UpdateSingleplayer(string entry, ICollection<string> entries)
        {
            var level = GetValue1(entry);
            var time = GetValue2(entry);
            var nickname = GetNickname(entry);
            var version = GetVersion(entry);

            // Only a battle entry with the same nickname and level counts as a previous result.
            var highscore = entries.FirstOrDefault(e => GetGameMode(e) == GameMode.Battle && GetNickname(e) == nickname && GetValue1(e) == level);

            // A first result is added. An existing one is replaced only by a strictly smaller
            // time, so an equal or slower time changes nothing.
            if (highscore == null)
            {
                var newEntry = CreateEntry(GameMode.Battle, nickname, level, time, 0, version);
                entries.Add(newEntry);
            }
            else if (time < GetValue2(highscore))
            {
                entries.Remove(highscore);
                var newEntry = CreateEntry(GameMode.Battle, nickname, level, time, 0, version);
                entries.Add(newEntry);
            }
        }

        /// <summary>
        /// Adds the entry, then prunes deathmatch entries while more than 60 remain. Starting from
        /// the lowest score, it removes entries older than 14 days and skips newer ones, so a
        /// recent low score survives while an older, higher one goes.
        /// </summary>
        public static void UpdateDeathMatch(string entry, List<string> entries)
        {
            entries.Add(entry);

            var sorted = entries.Where(e => GetGameMode(e) == GameMode.Deathmatch).ToList();
            sorted = sorted.OrderBy(GetScore).ToList();

            for (var i = 0; i < sorted.Count; i++)
            {
                if (sorted.Count <= 60)
                    break;

                var item = sorted[i];
                if (GetTimestamp(item) > DateTime.Now.AddDays(-14))
                    continue;

                sorted.Remove(item);
                entries.Remove(item);

                // Steps back because Remove shifted the next item into index i.
                i--;
            }
        }

        public static void UpdateMultiplayer(string entry, ICollection<string> entries)
        {
            var value1 = GetValue1(entry);
            var value2 = GetValue2(entry);
            var nickname = GetNickname(entry);
            var version = GetVersion(entry);

            // Any earlier multiplayer entry for the nickname is removed and its values are added
            // to the new ones: totals of 5 and 12 plus an entry of 1 and 3 give 6 and 15. The
            // timestamp is the current time.
            var current = entries.FirstOrDefault(e => GetGameMode(e) == GameMode.Multiplayer && GetNickname(e) == nickname);

            if (current != null)
                entries.Remove(current);

            var oldValue1 = current == null ? 0 : GetValue1(current);
            var oldValue2 = current == null ? 0 : GetValue2(current);

            var newEntry = CreateEntry(GameMode.Multiplayer, nickname, oldValue1 + value1, oldValue2 + value2, 0, version);
            entries.Add(newEntry);
        }

        /// <summary>
        /// Folds all entries into one battle entry per nickname, whose value2 starts at 100 and
        /// drops by each entry's score: scores of 70 and then 350 give 30, then -320.
        /// </summary>
        public static List<string> CreateOverallHighscores(List<string> entries)
        {
            var dic = new Dictionary<string, string>();

            foreach (var entry in entries)
            {
                var score = 100;
                var nickname = GetNickname(entry);

                if (dic.TryGetValue(nickname, out var oldEntry))
                {
                    score = GetValue2(oldEntry);
                    dic.Remove(nickname);
                }

                var value = GetScore(entry);
                var newEntry = CreateEntry(GameMode.Battle, nickname, 0, score - value, 0, "");

                dic.Add(nickname, newEntry);
            }

            return dic.Values.ToList();
        }

        /// <summary>
        /// Rebuilds the entry with a fresh timestamp. A missing value3 or version comes back as 0
        /// and "2.2.6".
        /// </summary>
        public static string UpdateTimestamp(string entry)
        {
            return CreateEntry(GetGameMode(entry), GetNickname(entry), GetValue1(entry), GetValue2(entry), GetValue3(entry), GetVersion(entry));
        }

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
