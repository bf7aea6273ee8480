// Stand-in for UnityEngine.Component / Behaviour / MonoBehaviour (Unity engine): the GetComponent family, enabled, script lifecycle, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override string GetName() { return (object)go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if ((object)go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

        // Called when the owner's active state or this component's enabled state may have changed.
        internal virtual void RefreshState() { }

        // Called once when the component goes away (with its object or alone).
        internal virtual void Teardown() { destroyed = true; }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                RefreshState();
            }
        }

        internal void SetEnabledRaw(bool value) { m_Enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        // ---- lifecycle ----
        internal override void RefreshState()
        {
            if (destroyed || (object)go == null)
                return;
            bool activeH = go.activeInHierarchy;
            if (activeH && !awoken)
            {
                awoken = true;
                SendMessageInternal("Awake");
                if (destroyed)
                    return;
                activeH = go.activeInHierarchy;
            }
            bool should = activeH && enabled;
            if (should && !live)
            {
                live = true;
                EngineLoop.live.Add(this);
                SendMessageInternal("OnEnable");
                if (!started)
                    EngineLoop.pendingStarts.Add(this);
            }
            else if (!should && live)
            {
                live = false;
                EngineLoop.live.RemoveRef(this);
                SendMessageInternal("OnDisable");
            }
            if (!activeH)
                StopAllCoroutines();
        }

        internal override void Teardown()
        {
            if (destroyed)
                return;
            if (live)
            {
                live = false;
                EngineLoop.live.RemoveRef(this);
                SendMessageInternal("OnDisable");
            }
            StopAllCoroutines();
            if (awoken)
                SendMessageInternal("OnDestroy");
            destroyed = true;
        }

        internal void RunStart()
        {
            started = true;
            var routine = SendMessageInternal("Start") as IEnumerator;
            if (routine != null)
                StartCoroutine(routine);
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messageCache.TryGetValue(type, out byName))
                messageCache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                byName[name] = m;
            }
            return m;
        }

        // Calls a message method if the script has one; an exception is logged, as Unity does.
        internal object SendMessageInternal(string name)
        {
            var m = FindMessage(GetType(), name);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine returns null here and nothing runs, whereas Unity's StartCoroutine
            // throws a NullReferenceException ("routine is null").
            if (routine == null)
                return null;
            if ((object)go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            // A null routine is silently ignored here, whereas Unity's StopCoroutine(Coroutine)
            // throws a NullReferenceException.
            if (routine != null && routine.owner == this)
                routine.Stop();
        }

        public void StopAllCoroutines() { Coroutine.StopAll(this); }
    }
}
