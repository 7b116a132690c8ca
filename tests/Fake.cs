using System.Reflection;
using System.Text;
using EltaZo.Libraries.Common.Persistence;

namespace EltaZo.Tests;

/// <summary>
/// Records the calls made through an interface the game client hands in, and answers them with
/// the values set in Returns, a completed task or null; the methods named in Throws throw.
/// </summary>
public class Fake : DispatchProxy
{
    public List<(string Name, object?[] Args)> Calls { get; } = new();

    public Dictionary<string, object> Returns { get; } = new();

    public HashSet<string> Throws { get; } = new();

    public static (T Proxy, Fake Fake) Create<T>() where T : class
    {
        var proxy = DispatchProxy.Create<T, Fake>();
        return (proxy, (Fake)(object)proxy);
    }

    public IEnumerable<object?[]> CallsTo(string name) => Calls.Where(c => c.Name == name).Select(c => c.Args);

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        Calls.Add((method!.Name, args ?? []));
        if (Throws.Contains(method.Name))
            throw new InvalidOperationException(method.Name);
        if (Returns.TryGetValue(method.Name, out var value))
            return value;
        return method.ReturnType == typeof(Task) ? Task.CompletedTask : null;
    }
}

/// <summary>
/// Saves an object the way a save game is written and reads it back into a new instance.
/// </summary>
public static class Xml
{
    public static string Save<T>(T obj) where T : ISerializable
    {
        var writer = new SerializingContext();
        writer.Serialize("Root", ref obj);
        writer.Close();
        return writer.XmlData;
    }

    public static T Load<T>(string xml, T? into = default) where T : ISerializable, new()
    {
        var obj = into ?? new T();
        obj.Serialize(new DeserializingContext(new MemoryStream(Encoding.Unicode.GetBytes(xml))));
        return obj;
    }
}
