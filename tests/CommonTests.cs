/*
 * Checks the common library, starting with the XML save contexts, which the Xml helper drives.
 * Those tests show defaults left out, shared objects kept as one instance, null entries skipped,
 * floats read the same in any culture and a stored type of the wrong kind rejected. Further tests
 * pin down how XnaTimer fires and carries time between updates, the tolerance rules of Compare,
 * the math, wrapping and guard helpers, and the debug stopwatch. The last test drives GuiConstants
 * through a Fake proxy of IGameSettings. Tests that touch static state, the current culture and
 * DebugFields, restore or drain it so that other tests see it unchanged.
 */
using System.Globalization;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Data;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using Xunit;
using Guard = EltaZo.Libraries.Common.Guard;

namespace EltaZo.Tests;

public class CommonTests
{
    [Fact]
    public void SerializerLeavesOutDefaultsAndLoadsThemBack()
    {
        var timer = new XnaTimer { Interval = 100 };
        var xml = Xml.Save(timer);
        Assert.Contains("<Interval>100</Interval>", xml);
        Assert.DoesNotContain("Enabled", xml);
        Assert.DoesNotContain("CurrentTime", xml);

        // Loading into a timer that already runs, with interval 7 and 5 ms elapsed, resets Enabled
        // and the elapsed time; elements missing from the XML load as defaults instead of keeping
        // the old values.
        var running = new XnaTimer { Interval = 7 };
        running.ResetAndStart();
        running.Update(5);
        var loaded = Xml.Load(xml, running);
        Assert.Equal((100, false, 0), (loaded.Interval, loaded.Enabled, loaded._currentTime));
    }

    [Fact]
    public void SerializerKeepsSharedObjectsAsOneInstance()
    {
        var blue = new Player(0, 0, false, false, "Blue", WorldColor.DeepSkyBlue);
        var config = new PlayerConfig { Myself = blue };
        config.Players.AddRange([blue, new Player(1, 1, true, true, "Gaia", WorldColor.White)]);

        // Myself and the first list entry are one object before saving, and the assertions below
        // require them to be one object again after loading.
        var loaded = Xml.Load<PlayerConfig>(Xml.Save(config));

        Assert.Same(loaded.Players[0], loaded.Myself);
        Assert.Equal(("Blue", WorldColor.DeepSkyBlue), (loaded.Myself!.Name, loaded.Myself.Color));
        Assert.True(loaded.Players[1]!.Gaia);
    }

    /// <summary>
    /// Generic, so its type name holds a backtick; its members are saved through an interface.
    /// </summary>
    private sealed class Holder<T> : ISerializable
    {
        /// <summary>
        /// This member is typed as the interface, so the saved element has to carry the concrete
        /// type for loading to build it.
        /// </summary>
        public ISerializable? Item;
        public List<ISerializable?> Items = [];
        public Dictionary<int, List<string?>> Names = [];
        public Dictionary<int, XnaTimer[]>? Timers;

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("Item", ref Item);
            context.Serialize("Items", ref Items);
            context.Serialize("Names", ref Names);
            context.Serialize("Timers", ref Timers);
        }
    }

    [Fact]
    public void SerializerSavesItemsThroughInterfacesAndSkipsNullEntries()
    {
        var timer = new XnaTimer { Interval = 7 };
        // Items holds the timer that Item also holds, a null entry and a generic Holder<string>;
        // Names holds a null string; Timers stays null.
        var holder = new Holder<int> { Item = timer, Items = [timer, null, new Holder<string>()], Names = new() { [1] = ["a", null, "b"] } };

        var loaded = Xml.Load<Holder<int>>(Xml.Save(holder));

        Assert.Equal(7, Assert.IsType<XnaTimer>(loaded.Item).Interval);
        // The null entry is dropped, so three entries come back as two, and the first of them is
        // the very instance held by Item.
        Assert.Equal(2, loaded.Items.Count);
        Assert.Same(loaded.Item, loaded.Items[0]);
        Assert.IsType<Holder<string>>(loaded.Items[1]);
        Assert.Equal(["a", "b"], loaded.Names[1]);
        // Timers was null when saved but comes back as an empty dictionary.
        Assert.Empty(loaded.Timers!);
    }

    [Fact]
    public void SerializerReadsFloatsTheSameInEveryCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // German formatting uses a comma as decimal separator, so a culture-bound save or load
        // would break values such as 1.5; the finally block restores the culture for the other
        // tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var box = new Box2D(1.5f, -2.25f, 30, 0.5f);
            Assert.Equal(box, Xml.Load<Box2D>(Xml.Save(box)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SerializerRejectsAStoredTypeOfTheWrongKind()
    {
        var config = new PlayerConfig { Myself = new Player() };
        // Swapping the Player's assembly-qualified name for XnaTimer's leaves a stored type that
        // is not a Player where a Player is expected.
        var xml = Xml.Save(config).Replace(typeof(Player).AssemblyQualifiedName!, typeof(XnaTimer).AssemblyQualifiedName);

        // Assert.Throws matches the exact type, so the load must throw a plain Exception, not a
        // subclass.
        Assert.Equal("Typ ist nicht zulässig.", Assert.Throws<Exception>(() => Xml.Load<PlayerConfig>(xml)).Message);
    }

    [Fact]
    public void TimerFiresOncePerUpdateAndCarriesTheRemainder()
    {
        var timer = new XnaTimer { Interval = 100 };
        var fired = 0;
        timer.Elapsed += () => fired++;

        // The timer has not been started, so no time accumulates and nothing fires.
        timer.Update(500);
        Assert.Equal(0, fired);

        timer.ResetAndStart();
        // The assertions fit a timer that fires at most once per update and keeps 250 mod 100 = 50
        // ms: then 50 + 60 = 110 fires and leaves 10, and 10 + 80 = 90 stays below the interval.
        timer.Update(250);
        Assert.Equal(1, fired);
        timer.Update(60);
        Assert.Equal(2, fired);
        timer.Update(80);
        Assert.Equal(2, fired);

        timer.Stop();
        timer.Enabled = true;
        // After Stop the elapsed time starts over, so 99 ms stays below 100; carrying on from 90
        // would have fired.
        timer.Update(99);
        Assert.Equal(2, fired);

        timer.Interval = 0;
        timer.Update(1);
        // With interval 0 every update fires, two more in all.
        timer.Update(1);
        Assert.Equal(4, fired);
    }

    [Fact]
    public void CompareUsesItsTolerance()
    {
        // The default tolerance lets a 1e-9 difference count as equal but not a 0.001 difference;
        // the third argument widens the tolerance.
        Assert.True(Compare.IsEqual(0.1, 0.1 + 1e-9));
        Assert.False(Compare.IsEqual(1f, 1.001f));
        Assert.True(Compare.IsEqual(1f, 1.001f, 0.01f));
        Assert.True(Compare.IsEqual(float.PositiveInfinity, float.PositiveInfinity));
        Assert.False(Compare.IsEqual(float.NaN, 0f));
        Assert.True(Compare.IsZero(0f));
        Assert.True(Compare.IsNotZero(0.5f));
        // With a tolerance of 1, the value 0.5 counts as zero.
        Assert.False(Compare.IsNotZero(0.5f, 1f));
        Assert.True(Compare.SmallerOrEqual(1f, 1f));
        Assert.False(Compare.SmallerOrEqual(1.1f, 1f));
        // A value within the tolerance of zero is not greater than zero.
        Assert.False(Compare.IsGraterZero(1e-9f));
        Assert.True(Compare.IsLessZero(-0.5f));
        // IsLess and IsGrater are strict, for ints and floats alike.
        Assert.False(Compare.IsLess(3, 3));
        Assert.False(Compare.IsLess(3f, 3f));
        Assert.True(Compare.IsLess(2, 3));
        Assert.False(Compare.IsGrater(3, 3));
        Assert.True(Compare.IsGrater(4, 3));
        Assert.True(Compare.IsLess(2.5f, 3f));
        Assert.False(Compare.IsGrater(2.5f, 3f));
    }

    [Fact]
    public void HelpersConvertWrapAndGuard()
    {
        // The last argument is the number of decimal places compared.
        Assert.Equal(Math.PI / 2, MathUtils.Rad(90), 5);
        Assert.Equal(45, MathUtils.Deg(MathUtils.Rad(45)), 4);

        var text = string.Join(" ", Enumerable.Repeat("word", 30));
        // Thirty four-letter words give 149 characters, which must split into three lines of 40 to
        // 70 characters each.
        var lines = text.WrapText().Split('\n');
        Assert.Equal(3, lines.Length);
        Assert.All(lines, line => Assert.InRange(line.Length, 40, 70));
        // Text that needs no wrapping still gets a trailing space.
        Assert.Equal("short text ", "short text".WrapText());

        // The message is the given name followed by " should not be NULL.".
        Assert.Equal("unit should not be NULL.", Assert.Throws<Exception>(() => Guard.IsNotNull(null!, "unit")).Message);
        Assert.Throws<Exception>(() => Guard.IsTrue(false, "b"));
        Assert.Throws<Exception>(() => Guard.IsGreaterZero(0, "count"));
        Assert.Throws<Exception>(() => Guard.NotZero(0, "count"));
        Guard.IsGreaterZero(1, "count");

        var pairs = new TupleList<string, int> { { "a", 1 }, { "b", 2 } };
        // The collection initializer calls Add with two values for each entry.
        Assert.Equal(("b", 2), (pairs[1].Item1, pairs[1].Item2));
    }

    [Fact]
    public void StopwatchReportsPeaksOnlyInDebugMode()
    {
        // DebugFields is static; draining it first keeps times left by other tests out of the
        // assertions.
        DebugFields.ConsumeElapsedTimes();
        // With debug mode off, the stopwatch reports -1 as its elapsed time.
        using (var off = new PerformStopwatch("off"))
            Assert.Equal(-1, off.ElapsedMilliseconds);

        DebugFields.DebugMode = true;
        try
        {
            using (var sw = new PerformStopwatch("draw"))
                Thread.Sleep(20);
        }
        finally
        {
            // Restored in finally so that a failing assertion cannot leave debug mode on for other
            // tests.
            DebugFields.DebugMode = false;
        }
        // Adding 1 ms to draw must not bring its time below the roughly 20 ms measured, and a time
        // of 0 adds no entry.
        DebugFields.AddElapsedTime("draw", 1);
        DebugFields.AddElapsedTime("zero", 0);

        var times = DebugFields.ConsumeElapsedTimes();
        Assert.Equal(["draw"], times.Keys);
        // Checking for 15 rather than 20 leaves a margin below the 20 ms sleep.
        Assert.True(times["draw"] >= 15);
        // Consuming the times empties the store.
        Assert.Empty(DebugFields.ConsumeElapsedTimes());
    }

    [Fact]
    public void GuiConstantsScaleWithTheZoomFactor()
    {
        var (settings, fake) = Fake.Create<IGameSettings>();
        // DispatchProxy sees a property read as a call to its get_ method, so this entry answers
        // UiZoomFactor.
        fake.Returns["get_UiZoomFactor"] = 2;
        var gui = new GuiConstants(settings);

        // At zoom 2, BuildX is 40 and the scaled square buttons grow to 160, while the static
        // square stays at 80.
        Assert.Equal(40, gui.BuildX);
        Assert.Equal(200, gui.RetrainX);
        Assert.Equal(gui.ChatX, gui.SaveX);
        Assert.Equal(new SizeF2D(160, 160), gui.ButtonSquare);
        Assert.Equal(new SizeF2D(80, 80), gui.ButtonSquareStatic);
    }
}
