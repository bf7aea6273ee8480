// Stand-in for Unity's object cloning behind Object.Instantiate (Unity engine): copies a GameObject hierarchy,
// its components and their fields, pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null)
            {
                // An object outside a GameObject hierarchy gets a shallow MemberwiseClone here, so
                // its reference fields share the original's objects. Unity serializes and
                // deserializes such an object, which gives serializable nested classes and lists
                // their own copies.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.NewInstanceId();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(RefComparer.Instance);
            var clone = CloneTree(go, null, map);
            clone.name = go.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyComponent((Component)pair.Key, (Component)pair.Value, map);

            var t = clone.transform;
            if (parent != null)
                t.SetParentRaw(parent, worldPositionStays);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            clone.RefreshTree();
            return original is GameObject ? clone : map[original];
        }

        // Builds the copy of one object and its children without running any lifecycle.
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.SetActiveRaw(src.activeSelf);
            dst.hideFlags = src.hideFlags;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.SetParentRaw(parent, false);
            dst.transform.CopyFrom(src.transform);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children.ToArray())
                CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            var receiver = src as ISerializationCallbackReceiver;
            if (receiver != null)
                receiver.OnBeforeSerialize();
            var b = src as Behaviour;
            if (b != null)
                ((Behaviour)dst).SetEnabledRaw(b.enabled);
            dst.hideFlags = src.hideFlags;
            CopyFields(src, dst, src.GetType(), map, 0);
            receiver = dst as ISerializationCallbackReceiver;
            if (receiver != null)
                receiver.OnAfterDeserialize();
        }

        // Copies the fields declared below the engine's base classes. Fields of the engine stand-ins are all
        // copied (Unity keeps their native state); the project's fields follow Unity's serialization rule.
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool all = t.Assembly == engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                        continue;
                    if (!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    object value;
                    if (TryCopy(f.GetValue(src), f.FieldType, all, map, depth, out value))
                        f.SetValue(dst, value);
                }
            }
        }

        static bool TryCopy(object value, Type type, bool all, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // Delegates are never copied, and nesting deeper than 7 gives up, so the copy keeps
            // its own field value. Unity's serializer also skips delegates, but it allows nesting
            // down to depth 10.
            if (typeof(Delegate).IsAssignableFrom(type) || value is Delegate || depth > 7)
                return false;
            // A null field stays null in the copy. Unity's serializer gives a null field of a
            // serializable class a new instance instead.
            if (value == null)
                return true;
            var obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped))
                    result = mapped;
                return true;
            }
            var vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || vt == typeof(string) || vt == typeof(decimal))
                return true;
            if (vt.IsArray && vt.GetElementType().IsPrimitive)
            {
                result = ((Array)value).Clone();
                return true;
            }
            if (vt.IsArray)
            {
                var src = (Array)value;
                var et = vt.GetElementType();
                var arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e;
                    if (!TryCopy(src.GetValue(i), et, all, map, depth + 1, out e))
                        return false;
                    arr.SetValue(e, i);
                }
                result = arr;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value)
                {
                    object e;
                    if (!TryCopy(item, et, all, map, depth + 1, out e))
                        return false;
                    list.Add(e);
                }
                result = list;
                return true;
            }
            if (value is IEnumerable)
                return false;
            // Not something Unity serializes: an engine field keeps the reference, a script field is skipped.
            if (vt.Namespace != null && vt.Namespace.StartsWith("System") || !vt.IsSerializable && vt.Assembly != engine)
                return all;
            if (vt.IsValueType && vt.Assembly == engine)
                return true;
            // The copy is built from the value's runtime type. Unity's serializer, without
            // SerializeReference, rebuilds the field's declared type, so a derived instance loses
            // its extra fields there.
            var copy = vt.IsValueType ? Activator.CreateInstance(vt) : Create(vt);
            CopyFields(value, copy, vt, map, depth + 1);
            result = copy;
            return true;
        }

        static object Create(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : FormatterServices.GetUninitializedObject(t);
        }
    }
}
