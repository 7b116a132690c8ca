/*
 * Covers the string records and static helpers of the infrastructure library. Highscore entries
 * are created, parsed, scored, merged and trimmed per game mode, and donation entries are read
 * back. Each highscore entry starts with a timestamp followed by fields joined by
 * HighscoreHelper.SplitSymbol, and Aged relies on that layout to back-date an entry. Further tests
 * check shortcut lookups, the enemy and friend rules of players, the development map and the
 * shared deterministic random source.
 */
using System.Globalization;
using EltaZo.Libraries.Infrastructure;
using Xunit;

namespace EltaZo.Tests;

public class InfrastructureTests
{
    private static string Battle(string nickname, int level, int time) =>
        HighscoreHelper.CreateEntry(GameMode.Battle, nickname, level, time, 0, "5.0.1");

    /// <summary>
    /// The nickname joins stage and time, so every generated entry is distinct.
    /// </summary>
    private static string Deathmatch(int stage, int time, int ageInDays) =>
        Aged(HighscoreHelper.CreateEntry(GameMode.Deathmatch, "p" + stage + "_" + time, stage, time, 0, "5.0.1"), ageInDays);

    /// <summary>
    /// The timestamp is replaced with one the given number of days back, written in UTC with the
    /// invariant culture; everything from the first SplitSymbol on is kept.
    /// </summary>
    private static string Aged(string entry, int days) =>
        DateTime.Now.AddDays(-days).ToUniversalTime().ToString(CultureInfo.InvariantCulture)
        + entry.Substring(entry.IndexOf(HighscoreHelper.SplitSymbol, StringComparison.Ordinal));

    [Fact]
    public void HighscoreRecordsAreCreatedReadScoredAndRanked()
    {
        var entry = HighscoreHelper.CreateEntry(GameMode.Deathmatch, "Alice", 3, 50, 7, "5.0.1");
        Assert.Equal(GameMode.Deathmatch, HighscoreHelper.GetGameMode(entry));
        Assert.Equal(("Alice", 3, 50, 7, "5.0.1"), (HighscoreHelper.GetNickname(entry), HighscoreHelper.GetValue1(entry),
            HighscoreHelper.GetValue2(entry), HighscoreHelper.GetValue3(entry), HighscoreHelper.GetVersion(entry)));
        // A minute either side allows for the clock moving during the test.
        Assert.InRange(HighscoreHelper.GetTimestamp(entry), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));

        // Scores depend on the mode: the deathmatch entry above scores 350, battle times of 30 and
        // 95 score 70 and 20, and a multiplayer entry scores its first value, 4.
        Assert.Equal(350, HighscoreHelper.GetScore(entry));
        Assert.Equal(70, HighscoreHelper.GetScore(Battle("Alice", 1, 30)));
        Assert.Equal(20, HighscoreHelper.GetScore(Battle("Alice", 1, 95)));
        Assert.Equal(4, HighscoreHelper.GetScore(HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Bob", 4, 9, 0, "5.0.1")));

        List<string> entries = [Battle("Alice", 1, 70), Battle("Bob", 1, 60), Battle("Alice", 2, 80)];
        var overall = HighscoreHelper.CreateOverallHighscores(entries);
        // Building the overall list leaves the input list untouched.
        Assert.Equal(3, entries.Count);
        // The two levels of the first nickname merge into one entry with value 50, listed ahead of
        // the other nickname's single entry.
        Assert.Equal([("Alice", 50), ("Bob", 60)], overall.Select(e => (HighscoreHelper.GetNickname(e), HighscoreHelper.GetValue2(e))));
    }

    [Fact]
    public void ShortHighscoreRecordsGetDefaultsAndANewTimestamp()
    {
        // An old record of five fields, with no third value and no version.
        var old = string.Join(HighscoreHelper.SplitSymbol, "01/02/2020 10:00:00", "2", "Carol", "5", "6");
        // Missing fields read as 0 and as the fallback version.
        Assert.Equal((0, "2.2.6"), (HighscoreHelper.GetValue3(old), HighscoreHelper.GetVersion(old)));

        // UpdateTimestamp rewrites the record with a current timestamp and fills in the defaults,
        // keeping the other fields.
        var updated = HighscoreHelper.UpdateTimestamp(old);
        Assert.Equal(("Carol", 5, 6, 0, "2.2.6"), (HighscoreHelper.GetNickname(updated), HighscoreHelper.GetValue1(updated),
            HighscoreHelper.GetValue2(updated), HighscoreHelper.GetValue3(updated), HighscoreHelper.GetVersion(updated)));
        Assert.True(HighscoreHelper.GetTimestamp(updated) > new DateTime(2021, 1, 1));
    }

    [Fact]
    public void BattleKeepsOnlyABetterTimePerNicknameAndLevel()
    {
        var entries = new List<string>();
        HighscoreHelper.UpdateSingleplayer(Battle("Alice", 1, 50), entries);
        // An equal time is not better, and 70 is worse than 50, so neither call adds an entry.
        HighscoreHelper.UpdateSingleplayer(Battle("Alice", 1, 50), entries);
        HighscoreHelper.UpdateSingleplayer(Battle("Alice", 1, 70), entries);
        HighscoreHelper.UpdateSingleplayer(Battle("Alice", 2, 90), entries);
        HighscoreHelper.UpdateSingleplayer(Battle("Bob", 1, 80), entries);
        // A different level or nickname gets its own entry.
        Assert.Equal([50, 90, 80], entries.Select(HighscoreHelper.GetValue2));

        // A better time removes the old entry and appends the new one at the end.
        HighscoreHelper.UpdateSingleplayer(Battle("Alice", 1, 40), entries);
        Assert.Equal([90, 80, 40], entries.Select(HighscoreHelper.GetValue2));
    }

    [Fact]
    public void DeathmatchTrimsOnlyOldLowScoresPastSixty()
    {
        var entries = Enumerable.Range(0, 58).Select(i => Deathmatch(5, i, 1)).ToList();
        // 58 recent stage-5 entries, four stage-0 entries 20 days old and one battle entry make 63
        // records.
        entries.AddRange([Deathmatch(0, 90, 20), Deathmatch(0, 10, 20), Deathmatch(0, 50, 20), Deathmatch(0, 70, 20)]);
        entries.Add(Battle("Alice", 1, 99));

        // The new entry makes 64; trimming removes the three old entries with times 90, 50 and 70,
        // which leaves 60 deathmatch entries plus the battle entry.
        HighscoreHelper.UpdateDeathMatch(Deathmatch(1, 0, 0), entries);

        Assert.Equal(61, entries.Count);
        var old = entries.Where(e => HighscoreHelper.GetValue1(e) == 0).ToList();
        Assert.Equal([10], old.Select(HighscoreHelper.GetValue2));

        var recent = Enumerable.Range(0, 61).Select(i => Deathmatch(5, i, 1)).ToList();
        // When every entry is recent, nothing is trimmed, even past sixty.
        HighscoreHelper.UpdateDeathMatch(Deathmatch(1, 0, 0), recent);
        Assert.Equal(62, recent.Count);
    }

    [Fact]
    public void MultiplayerKeepsRunningTotals()
    {
        var entries = new List<string>();
        HighscoreHelper.UpdateMultiplayer(HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Bob", 1, 10, 5, "5.0.1"), entries);
        // A second game by the same nickname adds to that player's totals.
        HighscoreHelper.UpdateMultiplayer(HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Bob", 2, 4, 5, "5.0.1"), entries);
        HighscoreHelper.UpdateMultiplayer(HighscoreHelper.CreateEntry(GameMode.Multiplayer, "Eve", 1, 1, 0, "5.0.1"), entries);

        var bob = entries.Single(e => HighscoreHelper.GetNickname(e) == "Bob");
        // The first and second values add up (1 + 2 = 3, 10 + 4 = 14), while the third ends at 0
        // rather than at 5 + 5.
        Assert.Equal((3, 14, 0), (HighscoreHelper.GetValue1(bob), HighscoreHelper.GetValue2(bob), HighscoreHelper.GetValue3(bob)));
        // Each nickname has one entry.
        Assert.Equal(2, entries.Count);
    }

    [Fact]
    public void DonationRecordsHoldTimestampAndValue()
    {
        var entry = DonationHelper.CreateEntry("5 EUR");
        Assert.Equal("5 EUR", DonationHelper.GetValue(entry));
        Assert.InRange(DonationHelper.GetTimestamp(entry), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        // The value is cut at the comma, so "5,50 EUR" reads back as "5".
        Assert.Equal("5", DonationHelper.GetValue(DonationHelper.CreateEntry("5,50 EUR")));
    }

    [Fact]
    public void ShortCutsFindCommandsByKey()
    {
        // The first argument selects the ctrl combination.
        Assert.Equal("Chat", ShortCuts.GetCommand(false, "Enter", false));
        Assert.Equal("SaveGame", ShortCuts.GetCommand(true, "S", false));
        // Without ctrl, S maps to a retrain command.
        Assert.Equal("Retrain_SwordFighter", ShortCuts.GetCommand(false, "S", false));
        // With the third argument set, lowercase s finds nothing.
        Assert.Null(ShortCuts.GetCommand(false, "s", true));
        // The prefix limits the search to commands starting with Build, where s has no command and
        // w finds Build_Wall.
        Assert.Null(ShortCuts.GetCommand(false, "s", false, "Build"));
        Assert.Equal("Build_Wall", ShortCuts.GetCommand(false, "w", false, "Build"));
        Assert.Null(ShortCuts.GetCommand(false, "q", false));

        // Display texts are lowercase.
        Assert.Equal("ctrl+s", ShortCuts.GetShortCutDisplayText("SaveGame"));
        Assert.Equal("enter", ShortCuts.GetShortCutDisplayText("Chat"));
        // A command without a shortcut gives null.
        Assert.Null(ShortCuts.GetShortCutDisplayText("Build_Ground"));
    }

    [Fact]
    public void PlayersTellEnemiesAndFriends()
    {
        var blue = new Player(0, 0, false, false, "Blue", Player.GetDefaultColor(0));
        var ally = new Player(1, 0, false, true, "Ally", Player.GetDefaultColor(1));
        var red = new Player(2, 1, false, true, "Red", Player.GetDefaultColor(2));
        // Gaia has number −1, team 9 and the Gaia flag set.
        var gaia = new Player(-1, 9, true, true, "Gaia", Player.GetDefaultColor(-1));

        Assert.True(blue.IsEnemy(red));
        Assert.False(blue.IsEnemy(ally));
        // Blue treats Gaia as an enemy, Gaia treats nobody as an enemy, and IsEnemy(null) is
        // false.
        Assert.True(blue.IsEnemy(gaia));
        Assert.False(gaia.IsEnemy(blue));
        Assert.False(blue.IsEnemy(null!));

        Assert.True(blue.IsFriend(ally));
        Assert.False(blue.IsFriend(red));
        // Gaia counts as a friend in both directions.
        Assert.True(blue.IsFriend(gaia));
        Assert.True(gaia.IsFriend(red));
        // IsFriend is called on a null player without throwing, so it must be an extension method,
        // and it returns true here.
        Assert.True(((Player)null!).IsFriend(red));

        // Numbers −1 to 7 have default colors; 8 is out of range.
        Assert.Equal([WorldColor.White, WorldColor.DeepSkyBlue, WorldColor.LightCoral, WorldColor.Brown],
            new[] { -1, 0, 1, 7 }.Select(Player.GetDefaultColor));
        Assert.Throws<ArgumentOutOfRangeException>(() => Player.GetDefaultColor(8));
    }

    [Fact]
    public void DevelopmentMapAddsClonesAndApplies()
    {
        var blue = new Player { Number = 0 };
        var far = new Player { Number = 9 };
        var map = new DevelopmentMap();
        map.Add(blue, ButtonSprites.DevelopHalberd);
        map.Add(far, ButtonSprites.DevelopLongBow);
        // Contains accepts either a player or a player number.
        Assert.True(map.Contains(blue, ButtonSprites.DevelopHalberd));
        Assert.False(map.Contains(1, ButtonSprites.DevelopHalberd));
        Assert.True(map.Contains(9, ButtonSprites.DevelopLongBow));

        var clone = map.Clone();
        // The clone sees this later add, so cloning does not make a deep copy.
        map.Add(blue, ButtonSprites.DevelopFletching);
        Assert.True(clone.Contains(blue, ButtonSprites.DevelopFletching));

        var other = new DevelopmentMap();
        // ApplyData copies the entries into another map.
        other.ApplyData(map);
        Assert.True(other.Contains(far, ButtonSprites.DevelopLongBow));

        map.Clear();
        Assert.False(map.Contains(blue, ButtonSprites.DevelopHalberd));
        // After Clear, the lookup for player 9 throws KeyNotFoundException instead of returning
        // false.
        Assert.Throws<KeyNotFoundException>(() => map.Contains(far, ButtonSprites.DevelopLongBow));
    }

    [Fact]
    public void DeterministicRandomRepeatsAfterReset()
    {
        // DeterministicRandom is static, and Reset makes its sequence start over.
        DeterministicRandom.Reset();
        var first = Enumerable.Range(0, 5).Select(_ => DeterministicRandom.Next(100)).ToList();
        // LastRandom holds the most recent result.
        Assert.Equal(first[^1], DeterministicRandom.LastRandom);

        DeterministicRandom.Reset();
        // After a reset, Next(100) and Next(0, 100) give the same sequence.
        Assert.Equal(first, Enumerable.Range(0, 5).Select(_ => DeterministicRandom.Next(0, 100)));
        // The upper bound is exclusive, so the only possible value is 0.
        Assert.Equal(0, DeterministicRandom.Next(0, 1));
    }
}
