/*
 * Loads an object graph from XML written by the saving context by running each object's Serialize
 * method again, which now receives values instead of giving them. The shared Element cursor starts
 * on the root element, so names in top-level calls are looked up among its children; collection
 * and object readers move it into their node with using blocks and back out afterwards. Objects of
 * class or interface types are cached by their Ref id, so a later element carrying only that id
 * yields the same instance, and shared or cyclic references come back as one object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace EltaZo.Libraries.Common.Persistence
{
    /// <summary>
    /// Konvert-Klasse zum Einlesen von Dateien.
    /// </summary>
    public class DeserializingContext : ISerializingContext
    {
        /// <summary>
        /// One cursor shared by all calls; nested reads rely on each Set being disposed before the
        /// next sibling is read.
        /// </summary>
        private readonly Element _currentNode;

        /// <summary>
        /// Maps each Ref id already read to its instance.
        /// </summary>
        private readonly Dictionary<int, object> _objectMap = new Dictionary<int, object>();

        public DeserializingContext(Stream stream)
        {
            var rootElement = XDocument.Load(stream).Root;
            _currentNode = new Element(rootElement);
        }


        public bool IsSaving => false;


        public bool IsLoading => true;

        public void Serialize<T>(string name, ref T obj) where T : ISerializable
        {
            using (var node = _currentNode.Set(name))
            {
                // A missing element leaves obj as it was, unlike the collection readers, which
                // always hand back a new empty collection.
                if (!node.NodeExists) return;
                Deserialize(_currentNode, ref obj);
            }
        }

        public void Serialize<T>(string name, ref List<T> items) where T : ISerializable
        {
            // The list is replaced even when no element exists, so a missing or empty saved list
            // loads as an empty list, not null.
            items = new List<T>();
            Deserialize(name, items);
        }

        public void Serialize<T>(string name, ref HashSet<T> items) where T : ISerializable
        {
            items = new HashSet<T>();
            Deserialize(name, items);
        }

        public void Serialize(string name, ref List<int> items)
        {
            items = new List<int>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                // Child names are ignored; every child of the list node is parsed as an integer,
                // including zeros, which the list writer stores explicitly.
                foreach (var element in _currentNode.Elements)
                {
                    var value = Convert.ToInt32(element.Value);
                    items.Add(value);
                }
            }          
        }

        public void Serialize(string name, ref List<string> items)
        {
            items = new List<string>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                // Items are read by position; a null item was not written, so it does not appear
                // in the loaded list.
                for (int i = 0; i < _currentNode.Elements.Count(); i++)
                {
                    var value = "";
                    Serialize(i, ref value);
                    items.Add(value);
                }
            }
        }

        public void Serialize<T>(string name, ref Dictionary<int, List<T>> items) where T : ISerializable
        {
            items = new Dictionary<int, List<T>>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                // Each child is one entry holding Key and Value elements; Set(element) steps into
                // it so the key and value readers look only inside that entry.
                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        // A key missing from the entry is read as 0, matching the writer, which
                        // leaves out a zero key.
                        var key = 0;
                        Serialize(NodeNames.Key, ref key);

                        var value = new List<T>();
                        Serialize(NodeNames.Value, ref value);

                        items.Add(key, value);
                    }
            }
        }

        public void Serialize<T>(string name, ref Dictionary<int, T[]> items) where T : ISerializable
        {
            items = new Dictionary<int, T[]>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        var key = 0;
                        Serialize(NodeNames.Key, ref key);

                        var value = new List<T>();
                        Serialize(NodeNames.Value, ref value);

                        // The values are read as a list and turned into an array, mirroring the
                        // writer, which saves the arrays as lists.
                        items.Add(key, value.ToArray());
                    }
            }
        }

        public void Serialize(string name, ref Dictionary<string, List<int>> items)
        {
            items = new Dictionary<string, List<int>>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        var key = "";
                        Serialize(NodeNames.Key, ref key);

                        var value = new List<int>();
                        Serialize(NodeNames.Value, ref value);

                        items.Add(key, value);
                    }
            }
        }

        public void Serialize(string name, ref Dictionary<int, List<string>> items)
        {
            items = new Dictionary<int, List<string>>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        var key = 0;
                        Serialize(NodeNames.Key, ref key);

                        var value = new List<string>();
                        Serialize(NodeNames.Value, ref value);

                        items.Add(key, value);
                    }
            }
        }

        public void Serialize<T1, T2>(string name, ref Dictionary<T1, T2> items) where T1 : ISerializable where T2 : ISerializable
        {
            items = new Dictionary<T1, T2>();

            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;

                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        // Key and value come back through the object reader, so an entry whose key
                        // or value was not written keeps default(T1) or default(T2).
                        var key = default(T1);
                        Serialize(NodeNames.Key, ref key);

                        var value = default(T2);
                        Serialize(NodeNames.Value, ref value);

                        items.Add(key, value);
                    }
            }
        }

        public void Serialize(string name, ref bool value)
        {
            Serialize(name, ref value, false);
        }

        public void Serialize(string name, ref bool value, bool defaultValue)
        {
            // The first child with this name wins; without one the default is used, which pairs
            // with the writer skipping values equal to the same default.
            var node = _currentNode.Elements.FirstOrDefault(n => n.Name == name);
            if (node == null)
            {
                value = defaultValue;
                return;
            }
            value = Convert.ToBoolean(node.Value);
        }

        public void Serialize(string name, ref int value)
        {
            Serialize(name, ref value, 0);
        }

        public void Serialize(string name, ref int value, int defaultValue)
        {
            var node = _currentNode.Elements.FirstOrDefault(n => n.Name == name);
            if (node == null)
            {
                value = defaultValue;
                return;
            }
            value = Convert.ToInt32(node.Value);
        }

        public void Serialize(string name, ref float value)
        {
            Serialize(name, ref value, 0f);
        }

        public void Serialize(string name, ref float value, float defaultValue)
        {
            var node = _currentNode.Elements.FirstOrDefault(n => n.Name == name);
            if (node == null)
            {
                value = defaultValue;
                return;
            }
            // Parsed with the invariant culture so a decimal point reads the same under any
            // machine locale.
            value = float.Parse(node.Value, CultureInfo.InvariantCulture);
        }

        public void Serialize(string name, ref string value)
        {
            Serialize(name, ref value, null);
        }

        public void Serialize(int index, ref string value)
        {
            Serialize(index, ref value, null);
        }

        public void Serialize(string name, ref string value, string defaultValue)
        {
            var node = _currentNode.Elements.FirstOrDefault(n => n.Name == name);
            // A missing element yields the default, which is null for the short overload.
            value = node?.Value ?? defaultValue;
        }

        public void Serialize(int index, ref string value, string defaultValue)
        {
            var node = _currentNode.Elements.ElementAt(index);
            value = node?.Value ?? defaultValue;
        }

        private void Deserialize<T>(string name, ICollection<T> items) where T : ISerializable
        {
            using (var node = _currentNode.Set(name))
            {
                if (!node.NodeExists) return;
                foreach (var element in _currentNode.Elements)
                    using (_currentNode.Set(element))
                    {
                        // Each child becomes one item through the object reader, which either
                        // returns a cached instance or creates and fills a new one.
                        var item = default(T);
                        Deserialize(_currentNode, ref item);
                        items.Add(item);
                    }
            }
        }

        private void Deserialize<T>(Element element, ref T obj) where T : ISerializable
        {
            // Value types carry no Ref attribute and are never shared, so only class and interface
            // types take part in the id cache.
            var isReferenceType = !typeof(T).GetTypeInfo().IsValueType;

            if (isReferenceType)
            {
                // A known id means this element is a back-reference the writer emitted with no
                // content, so the cached instance is returned as it is.
                var refId = _currentNode.GetRefId();
                if (_objectMap.ContainsKey(refId))
                {
                    obj = (T) _objectMap[refId];
                    return;
                }
            }

            var type = element.ReadType<T>();
            // A parameterless constructor is required, since Activator.CreateInstance is called
            // without arguments.
            obj = (T) Activator.CreateInstance(type);

            if (isReferenceType)
            {
                var id = _currentNode.GetRefId();
                // The instance is registered before its own Serialize runs, so a child that refers
                // back to it, such as a parent link, resolves to this same object instead of
                // creating a new one.
                if (!_objectMap.ContainsKey(id)) _objectMap.Add(id, obj);
            }

            obj.Serialize(this);
        }
    }
}
