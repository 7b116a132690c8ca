/*
 * Describes a unit an AI still has to produce: its type, a Free flag and an AiAction. The type is
 * stored only as its full name string so it can be persisted, and UnitType converts between that
 * name and a Type. Serialize stores the action as an int.
 */
namespace EltaZo.Libraries.Data;
using System.Reflection;
using System.Runtime.Serialization;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

public class PendingAiUnitData : EltaZo.Libraries.Common.Persistence.ISerializable
{
  private string? _typeFullName;
  private bool _free;
  private AiAction _action;

  [IgnoreDataMember]
  public Type UnitType
  {
    // Loads the WorldModel assembly on every read and looks the name up there, so the type must
    // live in that assembly. A name that is not found yields null despite the null-forgiving
    // operator.
    get => Assembly.Load(new AssemblyName("EltaZo.Libraries.WorldModel")).GetType(TypeFullName!)!;

    // Stores FullName, which includes the namespace, so the getter can find the type again.
    set => TypeFullName = value.FullName;
  }

  public string? TypeFullName
  {
    get => _typeFullName;
    set => _typeFullName = value;
  }

  public bool Free
  {
    get => _free;
    set => _free = value;
  }

  public AiAction Action
  {
    get => _action;
    set => _action = value;
  }

  #region ISerializable

  /// <summary>
  ///   Read/Write dieser Instanz in das/aus dem angegebenen Kontext.
  /// </summary>
  /// <param name="context"> Der Context. </param>
  public void Serialize(ISerializingContext context)
  {
    var action = (int)_action;
    context.Serialize("TypeFullName", ref _typeFullName);
    context.Serialize("Free", ref _free);
    context.Serialize("Action", ref action);

    // Assigned only on load; on save the local just carried the value out.
    if (context.IsLoading)
      _action = (AiAction)action;
  }

  #endregion
}
