// Part of the engine stand-in: Instantiate's copy of a GameObject hierarchy with its components' field values (references inside the copy point to the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Build(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localScale = source.transform.localScale;
            root.transform.localEulerAngles = source.transform.eulerAngles;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            foreach (Object o in map.Values)
                if (o is Component c) Engine.ComponentAdded(c, false);
            if (root.activeInHierarchy && !root._isAsset) Engine.Activate(root);
            return map[original];
        }

        static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go._activeSelf = source._activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform, st = source.transform;
            if (parent != null) t.Attach(parent);
            t.localPosition = st.localPosition;
            t.localScale = st.localScale;
            t.localEulerAngles = st.localEulerAngles;
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st._children) Build(child.gameObject, t, map);
            return go;
        }

        // Stand-in types (this assembly and the plug-ins) keep all their fields; the game's types keep what Unity serializes.
        static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins"; }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target)._enabled = b._enabled;
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                CopyDeclared(t, source, target, map, 0);
        }

        static void CopyDeclared(Type t, object source, object target, Dictionary<Object, Object> map, int depth)
        {
            bool stub = IsStub(t);
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!stub && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                f.SetValue(target, CloneValue(f.GetValue(source), map, depth, stub));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            // Any non-generic struct counts as serializable here and is copied whole, with all its
            // fields; Unity serializes only its own structs and those marked [Serializable].
            if (t.IsValueType) return true;
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth, bool stub)
        {
            // A null field stays null in the copy; Unity's serializer keeps no null for a
            // [Serializable] class, array or List field and gives the copy a new or empty one
            // instead.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (value is Array a)
            {
                Array result = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) result.SetValue(CloneValue(a.GetValue(i), map, depth, stub), i);
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) result.Add(CloneValue(item, map, depth, stub));
                return result;
            }
            if (depth < 7 && t.IsDefined(typeof(SerializableAttribute), false) && !(value is IDictionary) && !(value is Delegate))
            {
                object result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) CopyDeclared(bt, value, result, map, depth + 1);
                return result;
            }
            return stub ? value : null;
        }
    }
}
