// Part of the engine stand-in: finds and calls a MonoBehaviour's messages (Awake, Update, OnMouseDown, ...) by name, whatever their access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) { found = m; break; }
            cache[(type, name)] = found;
            return found;
        }

        // Calls the message; returns whether the object has it. A coroutine message is started as one.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            var result = Call(mb, m, arg);
            // Any message that returns IEnumerator is started as a coroutine here, Awake and
            // Update included, while Unity allows this only for some messages such as Start.
            if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }

        internal static object Invoke(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name);
            if (m == null)
            {
                Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{name} couldn't be called.");
                return null;
            }
            return Call(mb, m, arg);
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Host.Report(e.InnerException);
                return null;
            }
        }
    }
}
