/*
 * Tracks the running game's mode, level, speed and its current and previous state, and raises
 * events for state changes, speed changes and text-box requests. Setting State records the old
 * value in LastState before firing both change events. SpeedFactor fires its event only when
 * Compare.IsEqual finds the new value different. Serialize stores the enums as ints and writes the
 * fields directly on load, so loading raises no events.
 */
namespace EltaZo.Libraries.Data;
using System.Runtime.Serialization;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

public class GameState : EltaZo.Libraries.Common.Persistence.ISerializable
{
  private GameStates _state;
  private GameStates _lastState;
  private float _speedFactor = 1.0f;
  private int _level;
  private int _gameSaveCount;
  private GameMode _gameMode;
  private int _unlockedLevels;

  public GameState()
  {
  }

  public GameStates State
  {
    get => _state;
    // An equal value returns early, so neither event fires and LastState keeps the state before
    // the last real change. Example: going from A to B sets LastState to A, and assigning B again
    // leaves it at A.
    set
    {
      if (_state == value)
      {
        return;
      }

      LastState = _state;
      _state = value;
      GameStateChanged1?.Invoke();
      GameStateChanged2?.Invoke();
    }
  }

  public GameStates LastState
  {
    get => _lastState;
    set => _lastState = value;
  }

  public int Level
  {
    get => _level;
    set => _level = value;
  }

  public int GameSaveCount
  {
    get => _gameSaveCount;
    set => _gameSaveCount = value;
  }

  public bool IsTrial { get; set; }

  public float SpeedFactor
  {
    get => _speedFactor;
    set
    {
      // Compare.IsEqual decides equality, so any value it treats as equal to the current one is
      // dropped without firing SpeedFactorChanged.
      if (Compare.IsEqual(_speedFactor, value))
      {
        return;
      }

      _speedFactor = value;
      SpeedFactorChanged?.Invoke(value);
    }
  }

  [IgnoreDataMember]
  public Exception? Exception { get; set; }

  public bool TextBoxActive { get; set; }

  public GameMode GameMode
  {
    get => _gameMode;
    set => _gameMode = value;
  }

  [IgnoreDataMember]
  public int UnlockedLevels
  {
    get => _unlockedLevels;
    set => _unlockedLevels = value;
  }


  public int Id { get; set; }

  public event Action? GameStateChanged1;
  public event Action? GameStateChanged2;
  public event Action<float>? SpeedFactorChanged;
  public event Action<string, Action<string>, Action>? OnShowTextBox;

  /// <summary>
  /// State and UnlockedLevels are not copied, so no GameStateChanged event fires here. SpeedFactor
  /// goes through its setter and can raise SpeedFactorChanged.
  /// </summary>
  public void ApplyData(GameState gameState)
  {
    LastState = gameState.LastState;
    Level = gameState.Level;
    IsTrial = gameState.IsTrial;
    SpeedFactor = gameState.SpeedFactor;
    GameSaveCount = gameState.GameSaveCount;
    GameMode = gameState.GameMode;
  }

  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    // The enums are copied into int locals because the context takes ref ints. On save the locals
    // carry the values out; on load they bring the values back, and they are cast below.
    var state = (int)_state;
    var lastState = (int)_lastState;
    var gameMode = (int)_gameMode;
    context.Serialize("State", ref state);
    // 1.0f matches the field's initial speed.
    context.Serialize("SpeedFactor", ref _speedFactor, 1.0f);
    context.Serialize("LastState", ref lastState);
    context.Serialize("Level", ref _level);
    context.Serialize("GameSaveCount", ref _gameSaveCount);
    context.Serialize("GameMode", ref gameMode);
    context.Serialize("UnlockedLevels", ref _unlockedLevels);

    // Assigning the fields instead of the properties keeps GameStateChanged from firing during a
    // load.
    if (context.IsLoading)
    {
      _state = (GameStates)state;
      _lastState = (GameStates)lastState;
      _gameMode = (GameMode)gameMode;
    }
  }

  #endregion

  /// <summary>
  /// Increments before returning, so with Id at 0 the first call returns 1. Id is not part of
  /// Serialize.
  /// </summary>
  public int NextId()
  {
    Id = Id + 1;
    return Id;
  }

  /// <summary>
  /// Nothing happens when no handler is attached to OnShowTextBox.
  /// </summary>
  public void ShowTextBox(string text, Action<string> onTextBoxOk, Action onTextBoxCancel)
  {
    OnShowTextBox?.Invoke(text, onTextBoxOk, onTextBoxCancel);
  }
}
