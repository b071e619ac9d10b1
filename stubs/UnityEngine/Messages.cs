// Part of the engine stand-in: finds and calls script methods by name (public or private, 0 or 1 argument), as Unity's messages do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            lock (s_cache)
            {
                if (s_cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
                            && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                found = list.ToArray();
                s_cache[(type, name)] = found;
                return found;
            }
        }

        // The most derived method of that name that takes no argument or one the value fits.
        public static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0) { if (none == null) none = m; }
                else if (one == null && (value == null || p[0].ParameterType.IsInstanceOfType(value) || (value is IConvertible && p[0].ParameterType.IsPrimitive))) one = m;
            }
            return value != null ? (one ?? none) : (none ?? one);
        }

        public static object Arg(MethodInfo m, object value)
        {
            Type t = m.GetParameters()[0].ParameterType;
            if (value == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (!t.IsInstanceOfType(value)) return Convert.ChangeType(value, t);
            return value;
        }

        public static object Call(object target, MethodInfo m, object value)
        {
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { Arg(m, value) });
                if (r is System.Collections.IEnumerator e && target is MonoBehaviour b) Engine.StartCoroutine(b, e, m.Name);
                return r;
            }
            catch (Exception e) { Engine.ReportException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); return null; }
        }

        // Calls the method on every script of the object; true when one had it.
        public static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour) || c._destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, value);
                if (m == null) continue;
                received = true;
                Call(c, m, value);
            }
            return received;
        }

        // A lifecycle message (Awake, Start, Update...): no argument.
        public static void Lifecycle(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name, null);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }
    }
}
