/*
 * Bundles everything that makes up one saved game: world, map, game state, player config, AI data,
 * controller, statistics and command data, plus a version string and a checksum. The four-argument
 * constructor takes the world, map, state and player objects and creates the other parts empty.
 * ApplyData then pushes a loaded GameData into those existing objects part by part. Serialize
 * writes or reads each part under its own key.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;

public class GameData : ISerializable
{
  private string? _version;
  private WorldData? _worldData;
  private GameState? _gameState;
  private List<AiData>? _aiData;
  private ControllerData? _controllerData;
  private GameStatistics? _statisticData;
  private CommandData? _commandData;
  private int _checksum;
  private PlayerConfig? _playerConfig;
  private MapData? _mapData;

  public GameData()
  {
  }

  /// <summary>
  /// After this constructor every part is non-null, which ApplyData relies on. The parameterless
  /// constructor leaves all parts null for Serialize to fill on load.
  /// </summary>
  public GameData(WorldData worldData, MapData mapData, GameState gameState, PlayerConfig playerConfig)
  {
    AiData = [];
    CommandData = new();
    StatisticData = new();
    ControllerData = new();

    WorldData = worldData;
    MapData = mapData;
    GameState = gameState;
    PlayerConfig = playerConfig;
    Version = "5.0.1";
  }

  public string? Version
  {
    get => _version;
    set => _version = value;
  }

  public WorldData? WorldData
  {
    get => _worldData;
    set => _worldData = value;
  }

  public MapData? MapData
  {
    get => _mapData;
    set => _mapData = value;
  }

  public GameState? GameState
  {
    get => _gameState;
    set => _gameState = value;
  }

  public List<AiData>? AiData
  {
    get => _aiData;
    set => _aiData = value;
  }

  public ControllerData? ControllerData
  {
    get => _controllerData;
    set => _controllerData = value;
  }

  public GameStatistics? StatisticData
  {
    get => _statisticData;
    set => _statisticData = value;
  }

  public CommandData? CommandData
  {
    get => _commandData;
    set => _commandData = value;
  }

  public int Checksum
  {
    get => _checksum;
    set => _checksum = value;
  }

  public PlayerConfig? PlayerConfig
  {
    get => _playerConfig;
    set => _playerConfig = value;
  }

  /// <summary>
  /// Each part merges the loaded part through its own ApplyData, so the objects held here keep
  /// their identity while taking on the loaded content. This instance and loadGame must both have
  /// every part set, or a NullReferenceException follows. The AI list is refilled with the loaded
  /// AiData objects themselves, not with copies.
  /// </summary>
  public void ApplyData(GameData? loadGame)
  {
    MapData!.ApplyData(loadGame!.MapData!);
    WorldData!.ApplyData(loadGame.WorldData!);
    GameState!.ApplyData(loadGame.GameState!);
    StatisticData!.ApplyData(loadGame.StatisticData!);
    CommandData!.ApplyData(loadGame.CommandData!);
    PlayerConfig!.ApplyData(loadGame.PlayerConfig!);
    ControllerData!.ApplyData(loadGame.ControllerData!);

    AiData!.Clear();
    AiData!.AddRange(loadGame.AiData!);
  }

  /// <summary>
  /// The key strings tie the saved data to these fields. Checksum is only stored and read here,
  /// never computed.
  /// </summary>
  public void Serialize(ISerializingContext context)
  {
    context.Serialize("Version", ref _version);
    context.Serialize("Checksum", ref _checksum);
    context.Serialize("WorldData", ref _worldData);
    context.Serialize("GameState", ref _gameState);
    context.Serialize("AiData", ref _aiData);
    context.Serialize("ControllerData", ref _controllerData);
    context.Serialize("StatisticData", ref _statisticData);
    context.Serialize("CommandData", ref _commandData);
    context.Serialize("PlayerConfig", ref _playerConfig);
    context.Serialize("MapData", ref _mapData);
  }
}
