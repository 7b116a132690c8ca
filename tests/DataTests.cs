/*
 * Exercises the game data model, starting with a full GameData that is saved and loaded through
 * the Xml helper. The loaded copy is checked for shared references, restored defaults and timers
 * that resume. ApplyData is tested by copying a loaded game into a live one, checking which
 * collections keep their identity, which values are copied and in what order change events fire.
 * Smaller tests cover GameState events and ids, PlayerConfig lookups and random enemy choice, the
 * tech tree, statistics and a pending AI unit whose type must round-trip. NewGame builds every
 * game around the same two player fields, so players can be compared by reference across games.
 */
using EltaZo.Libraries.Data;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;
using Xunit;

namespace EltaZo.Tests;

public class DataTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for every test, so these players are fresh per
    /// test yet shared by every game NewGame builds within that test.
    /// </summary>
    private readonly Player _blue = new(0, 0, false, false, "Blue", WorldColor.DeepSkyBlue);
    private readonly Player _red = new(1, 1, false, true, "Red", WorldColor.LightCoral);

    private GameData NewGame()
    {
        var config = new PlayerConfig { Myself = _blue };
        config.Players.AddRange([_blue, _red]);
        // Every collection starts empty so that the tests can add to them directly.
        var world = new WorldData { Items = [], ItemsToAdd = [], LayerRootGrounds = new(), LayerLeafGrounds = new(), LayerImageMap = new() };
        return new GameData(world, new MapData(), new GameState(), config);
    }

    [Fact]
    public void GamesAreSavedAndLoadedWithSharedObjectsAndLiveTimers()
    {
        var ground = new Ground2D(new PointF2D(100, 0), 0);
        var gate = new Gate2D(new PointF2D(100, 30), _blue, 0, 0);
        ground.Attach(gate);
        var archer = new Archer2D(new PointF2D(400, 0), 0, _red);
        var bow = new Bow2D(archer.Position, _red, 0);
        archer.Attach(bow);
        archer.Weapon = bow;
        // The die timer is started and the archer advanced 1000 ms before saving, so the timer is
        // saved part-way through its run.
        archer.DieTimer.ResetAndStart();
        archer.Update(1000, 1000);

        var game = NewGame();
        game.Checksum = 42;
        // TemporaryGround2D is included so that its own type name has to survive next to Ground2D.
        game.WorldData!.Items!.AddRange([ground, gate, new TemporaryGround2D(new PointF2D(130, 0), 0), archer, bow]);
        game.WorldData.LayerRootGrounds![0] = [ground];
        game.WorldData.LayerLeafGrounds![0] = [ground];
        game.WorldData.BuyedDevelopments.Add(_blue, ButtonSprites.DevelopHalberd);
        game.MapData!.MapVisible = true;
        // The constructor arguments 1, 2 and 3 come back as Column, Row and LayerCode.
        game.MapData.MapTiles.Add(new MapTile2D(PointF2D.Zero, 0, 1, 2, 3, new SizeF2D(10, 10)) { Selected = true });
        game.MapData.SymbolLayers["units"] = [1, 2];
        game.GameState!.Level = 2;
        game.GameState.GameMode = GameMode.Deathmatch;
        game.GameState.State = GameStates.Running;
        var ai = new AiData(_red, 3) { AttackTimeIndex = 2 };
        ai.SuspendedUnits!.Add(archer);
        // The archer sits in both the suspended list and the hash set; after loading, the hash set
        // must hold the same instance as the world items.
        ai.SuspendedUnitsHash!.Add(archer);
        game.AiData!.Add(ai);
        game.StatisticData!.PlayerData[_blue] = new PlayerStatistics { Goods = 12 };
        game.CommandData!.ShortCutButton = new GameButton2D(PointF2D.Zero, ButtonSprites.BuildWall, "Wall", new SizeF2D(80, 80), 0);
        game.CommandData.DeathMatchStage = 4;
        game.ControllerData!.VillagerZones!.Add(new VillagerZone { Player = 0, Positoin1 = 10, Position2 = 90.5f });

        var loaded = Xml.Load<GameData>(Xml.Save(game));
        // OnGameLoaded runs before any assertion or update, because the timer checks further down
        // depend on it.
        foreach (var item in loaded.WorldData!.Items!)
            item.OnGameLoaded();

        // GameData sets Version itself; only the checksum comes from the test.
        Assert.Equal(("5.0.1", 42), (loaded.Version, loaded.Checksum));
        var items = loaded.WorldData.Items!;
        // Items come back in their saved order, which the casts below rely on.
        Assert.Equal(["Ground2D", "Gate2D", "TemporaryGround2D", "Archer2D", "Bow2D"], items.Select(i => i.GetType().Name));
        var (loadedGround, loadedGate, loadedArcher) = ((Ground2D)items[0], (Gate2D)items[1], (Archer2D)items[3]);
        var (blue, red) = (loaded.PlayerConfig!.Players[0]!, loaded.PlayerConfig.Players[1]!);
        Assert.Same(blue, loaded.PlayerConfig.Myself);
        Assert.Same(blue, loadedGate.Player);
        Assert.Same(loadedGround, loadedGate.ParentItem);
        // Layer lists, parents, weapons, owners and AI players all point at the loaded items and
        // players, not at copies of them.
        Assert.Same(loadedGround, loaded.WorldData.LayerRootGrounds![0]![0]);
        Assert.Same(items[4], loadedArcher.Weapon);
        Assert.Same(red, loaded.AiData![0].AiPlayer);
        Assert.Same(loadedArcher, Assert.Single(loaded.AiData[0].SuspendedUnitsHash!));
        Assert.Equal(12, loaded.StatisticData!.PlayerData[blue].Goods);
        Assert.True(loaded.WorldData.BuyedDevelopments.Contains(blue, ButtonSprites.DevelopHalberd));

        // The test never sets these, so they must come back with the values a new gate and game
        // state start with.
        Assert.Equal((255, true, ParentRemoveAction.AttachToParentsParent), (loadedGate.Opacity, loadedGate.Clickable, loadedGate.ParentRemoveAction));
        Assert.Equal((180f, 1f), (loadedGate.HitPoints, loaded.GameState!.SpeedFactor));
        Assert.Equal((2, GameMode.Deathmatch, GameStates.Running), (loaded.GameState.Level, loaded.GameState.GameMode, loaded.GameState.State));
        Assert.True(loaded.MapData!.MapVisible);
        var tile = Assert.Single(loaded.MapData.MapTiles);
        Assert.Equal((true, 1, 2, 3), (tile.Selected, tile.Column, tile.Row, tile.LayerCode));
        Assert.Equal([1, 2], loaded.MapData.SymbolLayers["units"]);
        Assert.Equal((ButtonSprites.BuildWall, 4), (loaded.CommandData!.ShortCutButton!.CommandName, loaded.CommandData.DeathMatchStage));
        Assert.Equal(90.5f, Assert.Single(loaded.ControllerData!.VillagerZones!).Position2);

        // The timers go on where they were saved, with their handlers hooked up again.
        var killed = 0;
        loadedArcher.Killed += _ => killed++;
        // 1000 ms ran before saving, and a further 3000 ms must let the resumed die timer fire
        // Killed exactly once.
        loadedArcher.Update(3000, 3000);
        Assert.Equal(1, killed);
        loadedGate.Open(30);
        // 25 updates of 20 ms give the gate 500 ms to open by 30.
        for (var t = 0; t < 500; t += 20)
            loadedGate.Update(20, 20);
        Assert.True(loadedGate.IsOpen);
    }

    [Fact]
    public void LoadedGamesApplyToTheLiveGame()
    {
        var loaded = NewGame();
        var ground = new Ground2D(PointF2D.Zero, 0);
        var wall = new Wall2D(new PointF2D(0, 30), _red, 0, 0);
        loaded.WorldData!.Items!.Add(ground);
        loaded.WorldData.ItemsToAdd!.Add(wall);
        // Each of these values differs from a new game's, so the copy can be told apart.
        loaded.WorldData.CurrentLayer = 2;
        loaded.WorldData.BuyedDevelopments.Add(_red, ButtonSprites.DevelopLongBow);
        loaded.MapData!.MapVisible = true;
        loaded.GameState!.Level = 5;
        loaded.GameState.SpeedFactor = 2;
        loaded.GameState.State = GameStates.Paused;
        loaded.CommandData!.DeathMatchSecond = 30;
        loaded.AiData!.Add(new AiData(_red, 1));

        var live = NewGame();
        // Emptying the live player list shows whether the players are copied over from the loaded
        // game.
        live.PlayerConfig!.Players.Clear();
        var events = new List<string>();
        live.WorldData!.CurrentLayerChanged += () => events.Add("layer");
        live.MapData!.MapVisibleChanged += _ => events.Add("map");
        live.GameState!.SpeedFactorChanged += _ => events.Add("speed");
        // References to the live collections are kept to check that ApplyData fills them rather
        // than replacing them.
        var liveAi = live.AiData!;
        var liveItems = live.WorldData.Items!;
        // A ground on layer 1 that the copy has to drop.
        liveItems.Add(new Ground2D(PointF2D.Zero, 1));

        live.ApplyData(loaded);

        // Each event fires once, in this order.
        Assert.Equal(["map", "layer", "speed"], events);
        Assert.Equal((2, 5, 30), (live.WorldData.CurrentLayer, live.GameState.Level, live.CommandData!.DeathMatchSecond));
        Assert.True(live.WorldData.BuyedDevelopments.Contains(_red, ButtonSprites.DevelopLongBow));
        // The loaded state was Paused, yet the live state ends as None.
        Assert.Equal(GameStates.None, live.GameState.State);
        Assert.Equal([_blue, _red], live.PlayerConfig.Players);
        // The live AI list is the same object and holds only the single loaded entry.
        Assert.Same(liveAi, live.AiData);
        Assert.Single(liveAi);
        Assert.Same(liveItems, live.WorldData.Items);
        // The live item list keeps its identity but its contents are replaced, so only the loaded
        // ground remains.
        Assert.Same(ground, Assert.Single(liveItems));
        Assert.Same(wall, Assert.Single(live.WorldData.ItemsToAdd!));
    }

    [Fact]
    public void GameStateChangesRaiseEventsOnlyOnRealChanges()
    {
        var state = new GameState();
        var changes = 0;
        var speeds = new List<float>();
        state.GameStateChanged1 += () => changes++;
        state.GameStateChanged2 += () => changes++;
        state.SpeedFactorChanged += speeds.Add;

        // Every real change fires both events, so Running and then Paused count 4, and setting
        // Running a second time counts nothing; LastState holds the state before the last change.
        state.State = GameStates.Running;
        state.State = GameStates.Running;
        state.State = GameStates.Paused;
        Assert.Equal((4, GameStates.Running), (changes, state.LastState));

        // 1.000000001f rounds to 1 as a float, so it is no change and raises no event; 3 is a
        // change and raises one.
        state.SpeedFactor = 1.000000001f;
        state.SpeedFactor = 3;
        Assert.Equal([3f], speeds);
        // Ids start at 1 and rise by one per call.
        Assert.Equal((1, 2), (state.NextId(), state.NextId()));

        string? asked = null;
        state.OnShowTextBox += (text, _, _) => asked = text;
        state.ShowTextBox("Nickname?", _ => { }, () => { });
        Assert.Equal("Nickname?", asked);

        var normal = new GameState { GameMode = GameMode.Multiplayer };
        var xml = Xml.Save(normal);
        Assert.DoesNotContain("SpeedFactor", xml);
        // SpeedFactor is left out of the save when it is 1; loading into the changed state resets
        // speed to 1 and State to None, while GameMode comes from the XML.
        var loaded = Xml.Load(xml, state);
        Assert.Equal((1f, GameMode.Multiplayer, GameStates.None), (loaded.SpeedFactor, loaded.GameMode, loaded.State));
    }

    [Fact]
    public void PlayerConfigLooksPlayersUpByNumberAndTeam()
    {
        var ally = new Player(5, 0, false, true, "Ally", WorldColor.Yellow);
        var config = new PlayerConfig { Myself = _blue };
        config.Players.AddRange([_red, ally, _blue]);

        // Get looks players up by Number, not by list position, and no player has number 2.
        Assert.Same(ally, config.Get(5));
        Assert.Null(config.Get(2));
        Assert.True(config.IsMyself(_blue));
        // The ally shares team 0 with Blue, so it counts as team and not as enemy.
        Assert.True(config.IsMyTeam(ally));
        Assert.True(config.IsMyEnemy(_red));
        Assert.False(config.IsMyEnemy(ally));

        // Resetting the shared random source before each run makes both runs pick the same
        // sequence.
        DeterministicRandom.Reset();
        var picks = Enumerable.Range(0, 6).Select(_ => config.GetRandomEnemy(_red)).ToList();
        DeterministicRandom.Reset();
        Assert.Equal(picks, Enumerable.Range(0, 6).Select(_ => config.GetRandomEnemy(_red)));
        // Red's enemies are Blue and the ally, both on team 0.
        Assert.All(picks, p => Assert.Equal(0, p!.Team));
        Assert.Same(_red, config.GetRandomEnemy(_blue));
        // An empty config has no enemy to return.
        Assert.Null(new PlayerConfig().GetRandomEnemy(_blue));
    }

    [Fact]
    public void TechTreeAndStatisticsKeepTheirOrder()
    {
        var root = new TechTreeItem("Develop", CommandNames.PrefixDevelop, "Develop", null);
        var ranged = root.AddItem("Ranged", ButtonSprites.DevelopLongRangeUnit, "Bow");
        var longBow = ranged.AddItem("Long bow", ButtonSprites.DevelopLongBow, "LongBow");
        // Level is the depth below the root.
        Assert.Equal((0, 1, 2), (root.Level, ranged.Level, longBow.Level));
        Assert.Same(ranged, longBow.Parent);
        Assert.Equal((false, true), (ranged.IsLeaf, longBow.IsLeaf));

        var statistics = new GameStatistics();
        statistics.PlayerData[_blue] = new PlayerStatistics { Goods = 1, SpawnedUnits = 2, LostUnits = 3, KilledUnits = 4 };
        // GetValues lists Goods, SpawnedUnits, LostUnits and KilledUnits, in that order.
        Assert.Equal([1, 2, 3, 4], statistics.PlayerData[_blue].GetValues());
        // ApplyData accepts null without throwing; Reset then zeros the values but keeps the
        // player's entry.
        statistics.ApplyData(null);
        statistics.Reset();
        Assert.Equal([0, 0, 0, 0], statistics.PlayerData[_blue].GetValues());
    }

    [Fact]
    public void PendingAiUnitsFindTheirTypeInTheWorldModel()
    {
        var pending = new PendingAiUnitData { UnitType = typeof(Archer2D), Free = true, Action = AiAction.RetrainUnitOffensive };
        // The Type value has to be stored so that loading finds Archer2D in the world model
        // assembly.
        var loaded = Xml.Load<PendingAiUnitData>(Xml.Save(pending));
        Assert.Equal((typeof(Archer2D), true, AiAction.RetrainUnitOffensive), (loaded.UnitType, loaded.Free, loaded.Action));
    }
}
