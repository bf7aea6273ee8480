// Stand-in for UnityEngine.Object (Unity engine): identity, names, destroyed-equals-null, Instantiate (deep copy), Destroy, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    // Engine bookkeeping compares objects by reference: Object.Equals treats destroyed objects as null, as Unity's does.
    internal static class RefList
    {
        internal static int IndexOfRef<T>(this List<T> list, T item) where T : class { return list.FindIndex(x => ReferenceEquals(x, item)); }

        internal static void RemoveRef<T>(this List<T> list, T item) where T : class
        {
            int i = list.IndexOfRef(item);
            if (i >= 0)
                list.RemoveAt(i);
        }
    }

    internal sealed class RefComparer : IEqualityComparer<Object>
    {
        internal static readonly RefComparer Instance = new RefComparer();
        public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(Object o) { return o.GetInstanceID(); }
    }

    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        string m_Name = "";
        internal bool destroyed;

        public HideFlags hideFlags { get; set; }

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public int GetInstanceID() { return instanceId; }
        internal void NewInstanceId() { instanceId = ++nextId; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- Instantiate: a deep copy of a GameObject hierarchy (see Cloner) ----
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, false, position, rotation); }

        // ---- Destroy: takes effect at the end of the frame; DestroyImmediate at once ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj))
                return;
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
                go.DestroyHierarchy();
            else if (c is Transform)
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
            else if (c != null)
                c.gameObject.RemoveComponent(c);
            else
                obj.destroyed = true;
        }

        // No scenes are loaded or unloaded here, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Only components are searched here, so asking for GameObject finds nothing, unlike Unity,
        /// where FindObjectOfType and FindObjectsOfType also return active GameObjects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in GameObject.AllComponents(false))
                if (c is T)
                    return (T)(Object)c;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var c in GameObject.AllComponents(false))
                if (c is T)
                    list.Add((T)(Object)c);
            return list.ToArray();
        }
    }
}
