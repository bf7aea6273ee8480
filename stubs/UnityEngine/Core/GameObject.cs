// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, tags/layers, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool m_ActiveSelf = true;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// Any int is stored as the layer here, whereas Unity logs an error and keeps the old layer
        /// when the value is outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Attach(rect ? new RectTransform() : new Transform());
            Transform.Roots.Add(transform);
            if (components != null)
                foreach (var t in components)
                    AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        // ---- activation ----
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                var p = transform.parent;
                return m_ActiveSelf && ((object)p == null || p.gameObject.activeInHierarchy);
            }
        }

        [Obsolete("use activeSelf / SetActive")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            RefreshTree();
        }

        internal void SetActiveRaw(bool value) { m_ActiveSelf = value; }

        // Brings every component of this hierarchy in line with its active state (Awake/OnEnable/OnDisable).
        internal void RefreshTree()
        {
            if (destroyed)
                return;
            foreach (var c in components.ToArray())
                c.RefreshState();
            var t = transform;
            for (int i = 0; i < t.childCount; i++)
                t.GetChild(i).gameObject.RefreshTree();
        }

        // ---- components ----
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                    transform.ReplaceWith(new RectTransform());
                return transform;
            }
            // Only the first type named by each RequireComponent attribute is added here; Unity
            // also adds the second and third types the attribute can name.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && !rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null)
                    AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            // Unity's serializer gives a new script's serialized lists an empty list, never null.
            if (c is MonoBehaviour)
                foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !f.IsNotSerialized && f.GetValue(c) == null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
            Attach(c);
            c.RefreshState();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            c.Teardown();
            components.RemoveRef(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (var c in components)
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            if (children)
                foreach (Transform child in transform)
                    child.gameObject.Collect(list, true, includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            var own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform)
            {
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; (object)t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components)
                        if (c is T && !c.destroyed)
                            list.Add((T)(object)c);
            return list.ToArray();
        }

        // ---- destruction ----
        internal void DestroyHierarchy()
        {
            if (destroyed)
                return;
            var t = transform;
            t.DetachFromParent();
            Teardown();
        }

        void Teardown()
        {
            foreach (var c in components.ToArray())
                c.Teardown();
            var t = transform;
            while (t.childCount > 0)
            {
                var child = t.GetChild(t.childCount - 1);
                child.DetachFromParent();
                child.gameObject.Teardown();
            }
            destroyed = true;
        }

        // ---- lookup over the live objects ----
        internal static IEnumerable<GameObject> All(bool includeInactive)
        {
            foreach (var root in Transform.Roots.ToArray())
                foreach (var go in Walk(root, includeInactive))
                    yield return go;
        }

        static IEnumerable<GameObject> Walk(Transform t, bool includeInactive)
        {
            if (t.destroyed || !includeInactive && !t.gameObject.activeSelf)
                yield break;
            yield return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
                foreach (var go in Walk(t.GetChild(i), includeInactive))
                    yield return go;
        }

        internal static IEnumerable<Component> AllComponents(bool includeInactive)
        {
            foreach (var go in All(includeInactive))
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed)
                        yield return c;
        }

        // Finds an active object by name, or by a path "a/b/c" matched against the end of its
        // hierarchy path ("/a/b" anchors the path at a root).
        public static GameObject Find(string name)
        {
            bool anchored = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in All(false))
            {
                var t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!anchored || t == null))
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in All(false))
                if (go.tag == tag)
                    return go;
            return null;
        }
    }
}
