// Stand-in for the Unity engine: Instantiate's deep copy (serialised fields, references retargeted into the copy), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, typeof(Component), map, 0);
            copy.name = source.name + "(Clone)";

            Transform t = copy.transform;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            else Engine.AddRoot(copy);
            if (parent == null || worldPositionStays) { t.position = source.transform.position; t.eulerAngles = source.transform.eulerAngles; }
            // Inside Engine.Building, the copy's Awake and OnEnable wait until the outermost build
            // returns, whereas Unity calls them on an active copy before Instantiate returns.
            if (copy.IsLive) Engine.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed).ToArray())
                map[c] = go.AddComponentQuiet(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                Transform ct = CopyTree(child.gameObject, map).transform;
                ct.parentT = go.transform;
                go.transform.children.Add(ct);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, typeof(ScriptableObject), new Dictionary<Object, Object>(), 0);
            }
            else
            {
                copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.NewIdentity();
            }
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject) { Engine.Send(copy, "Awake"); Engine.Send(copy, "OnEnable"); }
            return copy;
        }

        // Copies the fields Unity serialises (public or [SerializeField], of a serialisable type) declared below 'stop'.
        static void CopyFields(object source, object target, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialisable(f.FieldType)) continue;
                    object v = CopyValue(f.GetValue(source), f.FieldType, map, depth);
                    if (v != Skip) f.SetValue(target, v);
                }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
            if (v is UnityEventBase ev) return ev.CloneFor(x => !ReferenceEquals(x, null) && map.TryGetValue(x, out Object r2) ? r2 : x);
            if (type.IsValueType || v is string) return v;
            if (type.IsArray)
            {
                var src = (Array)v;
                Array arr = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map, depth), i);
                return arr;
            }
            if (IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(CopyValue(item, type.GetGenericArguments()[0], map, depth));
                return list;
            }
            if (depth >= 10) return Skip;
            Type actual = v.GetType();
            object copy = actual.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(actual, true) : RuntimeHelpers.GetUninitializedObject(actual);
            CopyFields(v, copy, typeof(object), map, depth + 1);
            return copy;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Roughly Unity's serialiser: engine objects, primitives, enums, strings, Unity structs, [Serializable] user types,
        // one-level arrays and List<T> of those. Other fields (Dictionary, delegates, interfaces...) keep the copy's initial value.
        static bool Serialisable(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && Serialisable(t.GetElementType());
            if (IsList(t)) { Type e = t.GetGenericArguments()[0]; return !e.IsArray && !IsList(e) && Serialisable(e); }
            if (t.IsInterface || t.IsAbstract || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }
    }
}
