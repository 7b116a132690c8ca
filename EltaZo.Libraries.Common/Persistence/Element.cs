/*
 * Holds a movable cursor over an XML tree for the loader: Set moves it to a child and the returned
 * context moves it back to the parent on Dispose, so nested using blocks walk down and up in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using static System.Convert;

namespace EltaZo.Libraries.Common.Persistence
{
    public class Element
    {
        private XElement _element;

        public Element(XElement other)
        {
            _element = other;
        }

        public IEnumerable<XElement> Elements => _element.Elements();

        public ElementContext Set(string name)
        {
            // Only the first child with that name is taken; if none exists the cursor stays where
            // it is.
            var element = _element.Elements().FirstOrDefault(e => e.Name == name);
            if (element != null)
                _element = element;

            return new ElementContext(element != null, OnDispose);
        }

        public ElementContext Set(XElement element)
        {
            // Only a direct child is accepted, so the parent step on Dispose returns to the same
            // node.
            if (!_element.Elements().Contains(element))
                throw new Exception("Element ist kein Unterknoten.");

            _element = element;
            return new ElementContext(true, OnDispose);
        }

        private void OnDispose()
        {
            _element = _element.Parent;
        }

        public int GetRefId()
        {
            var idAttribute = _element.Attribute(AttributeNames.ObjectReference);
            return ToInt32(idAttribute.Value);
        }

        public Type ReadType<T>() where T : ISerializable
        {
            var defType = typeof(T);
            if (defType.GetTypeInfo().IsValueType)
                return defType;

            var typeAttribute = _element.Attribute(AttributeNames.Type);
            var type = Type.GetType(typeAttribute.Value);
            // A resolved type has to be T or assignable to it, so the later cast to T holds.
            if (type != null && !defType.IsAssignableFrom(type))
                throw new Exception("Typ ist nicht zulässig.");

            return type;
        }
    }
}
