/*
 * Carries command-related values: a shortcut button and two death-match counters, the second and
 * the stage. ApplyData copies them from another instance, and Serialize persists the same three
 * fields by key.
 */
namespace EltaZo.Libraries.Data;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.WorldModel;

public class CommandData : ISerializable
{
  private GameButton2D? _shortCutButton;
  private int _deathMatchSecond;
  private int _deathMatchStage;

  #region Methods

  /// <summary>
  /// A null source leaves every value unchanged. The button is copied by reference, so afterwards
  /// both instances point at the same GameButton2D.
  /// </summary>
  public void ApplyData(CommandData? commandData)
  {
    if (commandData == null)
      return;

    ShortCutButton = commandData.ShortCutButton;
    DeathMatchSecond = commandData.DeathMatchSecond;
    DeathMatchStage = commandData.DeathMatchStage;
  }

  #endregion

  #region Properties

  public GameButton2D? ShortCutButton
  {
    get => _shortCutButton;
    set => _shortCutButton = value;
  }

  public int DeathMatchSecond
  {
    get => _deathMatchSecond;
    set => _deathMatchSecond = value;
  }

  public int DeathMatchStage
  {
    get => _deathMatchStage;
    set => _deathMatchStage = value;
  }

  #endregion

  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    context.Serialize("ShortCutButton", ref _shortCutButton);
    context.Serialize("DeathMatchSecond", ref _deathMatchSecond);
    context.Serialize("DeathMatchStage", ref _deathMatchStage);
  }

  #endregion
}
