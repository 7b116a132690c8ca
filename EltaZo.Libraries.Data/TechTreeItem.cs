/*
 * Builds a tree of tech entries, each with a name, a command name and a sprite. AddItem creates a
 * child linked to its parent, Level counts ancestors, and IsLeaf tells whether an entry has no
 * children.
 */
namespace EltaZo.Libraries.Data;

public class TechTreeItem
{
  public TechTreeItem(string name, string commandName, string sprite, TechTreeItem? parent)
  {
    CommandName = commandName;
    Sprite = sprite;
    Name = name;
    Parent = parent;
  }

  public string Name { get; }

  public List<TechTreeItem> Children { get; } = [];

  public TechTreeItem? Parent { get; }

  public string CommandName { get; }
  public string Sprite { get; }

  /// <summary>
  /// Walks the Parent links up to the root, so a root is level 0, its child 1 and a grandchild 2.
  /// </summary>
  public int Level
  {
    get
    {
      var level = 0;
      var item = Parent;
      while (item != null)
      {
        item = item.Parent;
        level++;
      }

      return level;
    }
  }

  public bool IsLeaf => Children.Count == 0;

  /// <summary>
  /// Returns the new child so further entries can be added beneath it.
  /// </summary>
  public TechTreeItem AddItem(string name, string commandName, string sprite)
  {
    var item = new TechTreeItem(name, commandName, sprite, this);
    Children.Add(item);

    return item;
  }
}
