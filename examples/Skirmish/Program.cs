// A small skirmish played out with the libraries: a ground with a wall and a gate, an archer
// firing an arrow, the game saved to XML and loaded back, and a high score ranked.
using System.Text;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Data;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;
using EltaZo.Libraries.WorldModel;

// The third constructor argument is the Gaia flag, which the tests read back through Player.Gaia;
// both players here are ordinary ones.
var blue = new Player(0, 0, false, false, "Blue", Player.GetDefaultColor(0));
var red = new Player(1, 1, false, true, "Red", Player.GetDefaultColor(1));
// Myself and the first list entry are the same Blue instance, and the save keeps them as one
// object, so the reference comparison after loading still holds.
var players = new PlayerConfig { Myself = blue };
players.Players.AddRange([blue, red]);

var left = new Ground2D(new PointF2D(100, 0), 0);
// The two grounds are linked both ways; setting only NeighborLeft here would leave the left ground
// without its right neighbor.
var right = new Ground2D(new PointF2D(130, 0), 0) { NeighborLeft = left };
left.NeighborRight = right;
var wall = new Wall2D(new PointF2D(100, 30), blue, 0, 1);
var gate = new Gate2D(new PointF2D(130, 30), blue, 0, 0);
left.Attach(wall);
right.Attach(gate);

var archer = new Archer2D(new PointF2D(400, 0), 0, red);
var bow = new Bow2D(archer.Position, red, 0);
archer.Attach(bow);
archer.Weapon = bow;
// The archer creates the arrow but does not attach it, so the arrow sits in items on its own and
// is removed there when its live time runs out.
var arrow = archer.CreateProjectile(archer.ProjectileStartPoint, 2.6f, red, false);

List<WorldItem2D> items = [left, right, wall, gate, archer, bow, arrow];
// The handlers below capture time, so each log line shows the loop time at which its event fired.
var time = 0;
gate.Opened += _ => Console.WriteLine($"{time,5} ms  gate opened at y {gate.Position.Y}");
arrow.LiveTimeElapsed += a =>
{
    Console.WriteLine($"{time,5} ms  arrow came down at x {a.Position.X:0}");
    // Because the arrow is removed from items during an update, the loop below walks a ToList
    // copy; changing a list while enumerating it directly throws.
    items.Remove(a);
};

Console.WriteLine($"Wall level {wall.Level}: {wall.HitPoints} hit points; arrow factor {DamageFactorMatrix.GetFactor(archer.GetType(), wall.GetType(), red, new DevelopmentMap())}");
gate.Open(gate.Dimension.Y);
// Fifty steps of 20 ms, from 20 through 1000, each passing 20 for both Update arguments.
for (time = 20; time <= 1000; time += 20)
{
    foreach (var item in items.ToList())
        item.Update(20, 20);
}

var world = new WorldData
{
    Items = items,
    ItemsToAdd = [],
    LayerRootGrounds = new() { [0] = [left, right] },
    LayerLeafGrounds = new() { [0] = [left, right] },
};
// This is checked again after loading, through the loaded Blue instance.
world.BuyedDevelopments.Add(blue, ButtonSprites.DevelopHalberd);
var game = new GameData(world, new MapData(), new GameState { Level = 1, State = GameStates.Running }, players);
game.AiData!.Add(new AiData(red, 1));
game.StatisticData!.PlayerData[blue] = new PlayerStatistics { SpawnedUnits = 1, Goods = 12 };

var writer = new SerializingContext();
// Close has to run before XmlData is read.
writer.Serialize("GameData", ref game);
writer.Close();
Console.WriteLine($"Saved {writer.XmlData.Length} characters of XML.");

var loaded = new GameData();
// The XML string is turned back into UTF-16 bytes, the same encoding the Xml test helper uses to
// load saves.
loaded.Serialize(new DeserializingContext(new MemoryStream(Encoding.Unicode.GetBytes(writer.XmlData))));
// OnGameLoaded runs on every loaded item before any of them is updated again.
foreach (var item in loaded.WorldData!.Items!)
    item.OnGameLoaded();

var loadedGate = loaded.WorldData.Items!.OfType<Gate2D>().Single();
var loadedBlue = loaded.PlayerConfig!.Myself!;
Console.WriteLine($"Loaded version {loaded.Version}, level {loaded.GameState!.Level}, state {loaded.GameState.State}");
Console.WriteLine($"Items: {string.Join(", ", loaded.WorldData.Items!.Select(i => i.GetType().Name))}");
Console.WriteLine($"Players: {string.Join(", ", loaded.PlayerConfig.Players.Select(p => $"{p!.Name} ({p.Color})"))}; blue owns the gate: {loadedGate.Player == loadedBlue}");
Console.WriteLine($"Blue has the halberd: {loaded.WorldData.BuyedDevelopments.Contains(loadedBlue, ButtonSprites.DevelopHalberd)}; goods {loaded.StatisticData!.PlayerData[loadedBlue].Goods}");

loadedGate.Close();
// Fifteen updates of 20 ms, 300 ms in all, run the close on the loaded gate.
for (var t = 0; t < 300; t += 20)
    loadedGate.Update(20, 20);
Console.WriteLine($"The loaded gate is open: {loadedGate.IsOpen}, closed again: {loadedGate.IsClosed}");

var scores = new List<string>();
// The two Red entries differ in level, so all three entries are kept; the overall list then merges
// them per nickname.
HighscoreHelper.UpdateSingleplayer(HighscoreHelper.CreateEntry(GameMode.Battle, "Blue", 1, 42, 0, Constants.ClientVersion), scores);
HighscoreHelper.UpdateSingleplayer(HighscoreHelper.CreateEntry(GameMode.Battle, "Red", 1, 65, 0, Constants.ClientVersion), scores);
HighscoreHelper.UpdateSingleplayer(HighscoreHelper.CreateEntry(GameMode.Battle, "Red", 2, 30, 0, Constants.ClientVersion), scores);
Console.WriteLine("Overall ranking (100 less the scores, lowest first):");
// OrderBy on GetValue2 sorts in ascending order, so the lowest value prints first.
foreach (var entry in HighscoreHelper.CreateOverallHighscores(scores).OrderBy(HighscoreHelper.GetValue2))
    Console.WriteLine($"  {HighscoreHelper.GetNickname(entry),-5} {HighscoreHelper.GetValue2(entry)}");
