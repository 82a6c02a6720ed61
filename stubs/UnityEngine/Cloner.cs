// Stand-in for Unity's engine (UnityEngine): the copying behind Object.Instantiate. Like Unity's
// serializer it copies each component's fields except [NonSerialized] ones: values, strings,
// lists and arrays (as new ones), [Serializable] classes (deep), and references to objects;
// a reference into the copied hierarchy points at the copy. Other fields keep the value the
// new component's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly object skip = new object();

        internal static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = Shell(original, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, true);
            clone.RefreshTree();
            return clone;
        }

        static GameObject Shell(GameObject original, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name);
            go.SetActiveSilently(original.activeSelf);
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                var t = Shell(child.gameObject, map).transform;
                t._parent = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        internal static object Copy(object original)
        {
            var copy = memberwiseClone.Invoke(original, null);
            if (copy is Object o) o.destroyed = false;
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool component)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // All private fields are copied, with or without [SerializeField], though
                    // Unity's serializer leaves out those without it. Delegate fields are skipped
                    // only on components, so inside a [Serializable] object the copy shares the
                    // original's delegate, which Unity does not serialize.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (component && typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
                    var value = CloneValue(f.GetValue(from), map);
                    if (value != skip) f.SetValue(to, value);
                }
        }

        static object Element(object item, Dictionary<object, object> map)
        {
            var value = CloneValue(item, map);
            return value == skip ? item : value;
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var type = value.GetType();
            if (value is Object || value is string || value is Delegate || type.IsValueType) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(Element(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var item in (IList)value) copy.Add(Element(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                var copy = memberwiseClone.Invoke(value, null);
                // A [Serializable] object reached twice becomes one shared copy here, because the
                // map records it. Unity's serializer, without SerializeReference, gives each field
                // its own copy.
                map[value] = copy;
                CopyFields(value, copy, map, false);
                return copy;
            }
            return skip;
        }
    }
}
