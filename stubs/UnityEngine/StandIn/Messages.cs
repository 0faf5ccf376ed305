// The stand-in's message sender: finds a script's method by name (public or not, in its base classes too),
// as Unity does for Awake, Update, SendMessage and the rest.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            return cache.GetOrAdd((type, name), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == key.Item2 && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) return m;
                return null;
            });
        }

        /// <summary>Calls a message with no argument; answers what it returns (Start may return a coroutine).</summary>
        internal static object Call(MonoBehaviour target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(target, m, null);
        }

        /// <summary>SendMessage: calls the method with the value when it takes one; true when the script has it.</summary>
        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return false;
            var result = Invoke(target, m, m.GetParameters().Length == 0 ? null : new[] { value });
            if (result is System.Collections.IEnumerator && target.gameObject.activeInHierarchy)
                target.StartCoroutine((System.Collections.IEnumerator)result);
            return true;
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (ArgumentException) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": the value does not fit its parameter"); return null; }
        }
    }
}
