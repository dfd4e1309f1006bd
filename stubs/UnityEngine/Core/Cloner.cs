// Part of the engine stand-in: Instantiate. It clones a GameObject with its children and components, copies
// the serialized fields and points references into the original at the clone's parts, then wakes the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<Type> bookkeeping = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(sourceRoot.transform, map);
            clone.name = sourceRoot.name + "(Clone)";
            var t = clone.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
                if (position == null && worldPositionStays)
                {
                    t.position = sourceRoot.transform.position;
                    t.rotation = sourceRoot.transform.rotation;
                }
            }
            if (position != null) t.position = position.Value;
            if (rotation != null) t.rotation = rotation.Value;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            // A component switched off in the original stays off, as the engine keeps its enabled flag.
            foreach (var pair in map.ToList())
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            Host.Wake(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(Transform source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source is RectTransform);
            var src = source.gameObject;
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActive(src.activeSelf);
            CopyFields(source, go.transform, map, typeof(Transform));
            map[src] = go;
            map[source] = go.transform;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.Attach(c.GetType());
            foreach (Transform child in source)
                CloneTree(child, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Engine parts copy their whole state; the game's classes copy what the engine serializes.
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stopAt = null)
        {
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (bookkeeping.Contains(type) && type != stopAt) continue;
                foreach (var f in type.GetFields(Flags))
                {
                    if (f.IsLiteral || f.IsInitOnly && type.Assembly != engine) continue;
                    if (type == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children")) continue;
                    bool engineField = type.Assembly == engine;
                    if (!engineField && !IsSerialized(f)) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map, engineField, 0));
                }
                if (type == stopAt) break;
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
            return Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            // A decimal counts as serialized here, though Unity's serializer leaves decimal fields
            // out.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && t.Assembly != engine) return false;
            return t.Assembly == engine || t.IsSerializable && !t.IsGenericType || t.IsGenericType && t.Assembly != typeof(object).Assembly && t.IsSerializable;
        }

        static object Copy(object value, Dictionary<object, object> map, bool engineField, int depth)
        {
            if (value == null || value is string || depth > 12) return value;
            var t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is decimal) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Delegate d)
            {
                if (d.GetInvocationList().Length != 1 || d.Target == null) return d;
                if (map.TryGetValue(d.Target, out var target)) return Delegate.CreateDelegate(t, target, d.Method);
                if (!d.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) return d;
                // A call with an argument (a lambda over the original's parts) calls the clone's parts, as the engine's stored call does.
                var call = RuntimeHelpers.GetUninitializedObject(d.Target.GetType());
                foreach (var f in call.GetType().GetFields(Flags))
                    f.SetValue(call, f.GetValue(d.Target) is Object part && map.TryGetValue(part, out var mapped) ? mapped : f.GetValue(d.Target));
                return Delegate.CreateDelegate(t, call, d.Method);
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, engineField, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(Copy(item, map, engineField, depth + 1));
                return copy;
            }
            bool deep = t.Assembly == engine || t.IsSerializable && t.Assembly != typeof(object).Assembly;
            if (!deep) return value;
            // A game's serializable class is made through its constructor, so its unserialized fields keep their initial values.
            var clone = t.Assembly != engine && !t.IsValueType && t.GetConstructor(Flags, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // Every field of a struct is copied here, whereas Unity copies only a struct's
            // serialized fields and leaves the others at their defaults.
            for (var type = t; type != null && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
                foreach (var f in type.GetFields(Flags))
                    if (!f.IsLiteral && (type.Assembly == engine || IsSerialized(f) || t.IsValueType))
                        f.SetValue(clone, Copy(f.GetValue(value), map, engineField, depth + 1));
            return clone;
        }
    }
}
