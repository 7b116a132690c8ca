/*
 * Writes an object graph as XML into an in-memory buffer by calling each object's Serialize method
 * with this context, so the same method that loads an object also saves it. Every reference-type
 * object or collection reached gets the next number from a shared counter on its first visit; a
 * later visit writes an empty element carrying only that number in Ref, so shared and cyclic
 * references are not written twice. Objects of class or interface types also record their
 * assembly-qualified runtime type so the loader can create the right subclass. Values equal to
 * their default and null or empty collections are not written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace EltaZo.Libraries.Common.Persistence
{
    public class SerializingContext : ISerializingContext
    {
        /// <summary>
        /// Next id to hand out; it only grows, and AlreadySerialized is the only place that
        /// advances it.
        /// </summary>
        private int _objectId;
        private readonly XmlWriter _xmlWriter;

        private readonly StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// Maps each object already written to its id; lists and dictionaries are tracked here as
        /// well as ISerializable objects.
        /// </summary>
        private readonly Dictionary<object, int> _objectMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

        public SerializingContext()
        {
            // The writer fills _stringBuilder, and the XML is complete only after Close or Dispose
            // flushes it, so read XmlData after one of them; the default settings allow one root
            // element, so the first top-level call must write the whole graph.
            _xmlWriter = XmlWriter.Create(_stringBuilder);
        }

        public string XmlData => _stringBuilder.ToString();


        public bool IsSaving => true;

        public bool IsLoading => false;

        public void Close()
        {
            _xmlWriter.Dispose();
        }


        public void Serialize<T>(string name, ref T obj) where T : ISerializable
        {
            // A null object writes nothing; the loader then leaves its variable unchanged.
            if (obj == null) return;

            // Taken before AlreadySerialized, which assigns this same value to obj and advances
            // the counter: with the counter at 4, obj becomes 4, the counter 5, and Ref="4" is
            // written.
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, obj)) return;
            _xmlWriter.WriteStartElement(name);

            // Class and interface types get Ref and Type; value types are recreated from the
            // declared type and never shared.
            if (!typeof(T).GetTypeInfo().IsValueType)
            {
                _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());
                _xmlWriter.WriteAttributeString(AttributeNames.Type, obj.GetType().AssemblyQualifiedName);
            }

            obj.Serialize(this);
            _xmlWriter.WriteEndElement();
        }   

        public void Serialize<T>(string name, ref List<T> items) where T : ISerializable
        {
            // Null and empty lists are both omitted, and the loader turns either back into an
            // empty list.
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);

            // The list's own id is written only when T is a class; for interface or struct element
            // types AlreadySerialized still uses up an id, but none appears on the element.
            if (typeof(T).GetTypeInfo().IsClass)
            {
                _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());
            }

            foreach (var item in items)
            {
                var value = item;
                // The child name is the item's runtime type name, so the elements are not all
                // named the same; a null item is skipped, so the loaded list is shorter by it.
                Serialize(XmlConvert.EncodeLocalName(item?.GetType().Name), ref value);
            }
            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref List<int> values)
        {
            if (values == null || values.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, values)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            // Zeros are written here too, since WriteValue is called directly instead of the int
            // overload that skips defaults; each child is named after the type, Int32.
            foreach (var item in values)
            {
                _xmlWriter.WriteStartElement(item.GetType().Name);
                _xmlWriter.WriteValue(item);
                _xmlWriter.WriteEndElement();
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref List<string> values)
        {
            if (values == null || values.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, values)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            foreach (var item in values)
            {
                var ele = item;
                // This goes through the string overload with a null default, so a null entry is
                // skipped; the others become elements named String.
                Serialize(item?.GetType().Name, ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T>(string name, ref HashSet<T> items) where T : ISerializable
        {
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            foreach (var item in items)
            {
                var ele = item;
                // Every set item is written as an element named item through the object writer.
                Serialize("item", ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T>(string name, ref Dictionary<int, List<T>> items) where T : ISerializable
        {
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            // Each entry goes to the KeyValuePair overload, which writes its key and value as Key
            // and Value children of an item element.
            foreach (var item in items)
            {
                var ele = item;
                Serialize("item", ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T>(string name, ref Dictionary<int, T[]> items) where T : ISerializable
        {
            // Arrays are copied into lists and written through the list-valued dictionary
            // overload; the copied dictionary is a new object on each call, so it always gets a
            // fresh id and is never written as a back-reference.
            var newItems = items?.ToDictionary(i => i.Key, i => i.Value.ToList());
            Serialize(name, ref newItems);
        }

        public void Serialize(string name, ref Dictionary<string, List<int>> items)
        {
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            foreach (var item in items)
            {
                var ele = item;
                Serialize("item", ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref Dictionary<int, List<string>> items)
        {
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            foreach (var item in items)
            {
                var ele = item;
                Serialize("item", ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T1, T2>(string name, ref Dictionary<T1, T2> items) where T1 : ISerializable where T2 : ISerializable
        {
            if (items == null || items.Count == 0) return;
            var currentObjectId = _objectId;

            if (AlreadySerialized(name, items)) return;
            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, currentObjectId.ToString());

            foreach (var item in items)
            {
                var ele = item;
                Serialize("item", ref ele);
            }

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref KeyValuePair<int, ISerializable> item)
        {
            // Entry elements get no Ref attribute, since a KeyValuePair is written directly and
            // never passes through AlreadySerialized.
            _xmlWriter.WriteStartElement(name);

            var key = item.Key;
            // A key of 0 is skipped by the int overload and read back as 0 by the loader.
            Serialize(NodeNames.Key, ref key);

            var value = item.Value;
            Serialize(NodeNames.Value, ref value);

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref KeyValuePair<string, List<int>> item)
        {
            _xmlWriter.WriteStartElement(name);

            var key = item.Key;
            Serialize(NodeNames.Key, ref key);

            var value = item.Value;
            Serialize(NodeNames.Value, ref value);

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref KeyValuePair<int, List<string>> item)
        {
            _xmlWriter.WriteStartElement(name);

            var key = item.Key;
            Serialize(NodeNames.Key, ref key);

            var value = item.Value;
            Serialize(NodeNames.Value, ref value);

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T>(string name, ref KeyValuePair<int, List<T>> item) where T : ISerializable
        {
            _xmlWriter.WriteStartElement(name);

            var key = item.Key;
            Serialize(NodeNames.Key, ref key);

            var value = item.Value;
            Serialize(NodeNames.Value, ref value);

            _xmlWriter.WriteEndElement();
        }

        public void Serialize<T1, T2>(string name, ref KeyValuePair<T1, T2> item) where T1 : ISerializable where T2 : ISerializable
        {
            _xmlWriter.WriteStartElement(name);

            var key = item.Key;
            Serialize(NodeNames.Key, ref key);

            var value = item.Value;
            Serialize(NodeNames.Value, ref value);

            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref bool value)
        {
            Serialize(name, ref value, false);
        }

        public void Serialize(string name, ref bool value, bool defaultValue)
        {
            // A value equal to the default is skipped; the loader must pass the same default to
            // restore it.
            if (value == defaultValue)
                return;

            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteValue(value);
            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref int value)
        {
            Serialize(name, ref value, 0);
        }

        public void Serialize(string name, ref int value, int defaultValue)
        {
            if (value == defaultValue)
                return;

            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteValue(value);
            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref float value)
        {
            Serialize(name, ref value, 0f);
        }

        public void Serialize(string name, ref float value, float defaultValue)
        {
            if (value == defaultValue)
                return;

            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteValue(value);
            _xmlWriter.WriteEndElement();
        }

        public void Serialize(string name, ref string value)
        {
            Serialize(name, ref value, null);
        }

        public void Serialize(string name, ref string value, string defaultValue)
        {
            // Null equals the short overload's default, so null strings are never written; an
            // empty string is written.
            if (value == defaultValue)
                return;

            _xmlWriter.WriteStartElement(name);
            _xmlWriter.WriteValue(value);
            _xmlWriter.WriteEndElement();
        }

        public void Dispose()
        {
            _xmlWriter.Dispose();
        }

        private bool AlreadySerialized<T>(string name, T obj)
        {
            // Value types are never shared, so they get no id and are always written in full.
            if (typeof(T).GetTypeInfo().IsValueType)
                return false;


            // The map compares references, so two distinct objects that count as equal keep
            // their own ids.
            if (_objectMap.ContainsKey(obj))
            {
                // The stub carries only Ref and no children, so the loader must already have met
                // the full element earlier in document order.
                _xmlWriter.WriteStartElement(name);
                _xmlWriter.WriteAttributeString(AttributeNames.ObjectReference, _objectMap[obj].ToString());
                _xmlWriter.WriteEndElement();
                return true;
            }

            // Registered before the object's content is written, so a cycle back to it produces a
            // stub instead of endless recursion.
            _objectMap.Add(obj, _objectId++);
            return false;
        }       
    }
}
