// Stand-in for UnityEngine.Coroutine, the yield instructions and AsyncOperation (Unity engine): coroutines stepped by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A yield instruction written as an IEnumerator: the coroutine waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        internal bool sceneLoad;

        public AsyncOperation() { }
        internal AsyncOperation(bool done) { m_Done = done; }

        /// <summary>
        /// A scene load reports done as soon as allowSceneActivation is true, in the same frame it
        /// was requested, and no scene is ever loaded; Unity's scene load only completes over later
        /// frames.
        /// </summary>
        public virtual bool isDone { get { return m_Done || sceneLoad && allowSceneActivation; } }
        public virtual float progress { get { return isDone ? 1f : sceneLoad ? 0.9f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        /// <summary>
        /// The request is done from the moment it is made, with asset already set; Unity's
        /// ResourceRequest loads over later frames and is not done at once.
        /// </summary>
        internal ResourceRequest(Object asset) : base(true) { this.asset = asset; }
        public Object asset { get; private set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        int yieldFrame;
        float resumeTime;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            running.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            done = true;
            running.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.ToArray())
                if (c.owner == owner)
                    c.Stop();
        }

        // Runs the routine until it yields something to wait for, or ends.
        void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0)
                        continue;
                    Stop();
                    foreach (var waiter in running.ToArray())
                        if (waiter.waitFor == this && !waiter.done)
                            waiter.Advance();
                    return;
                }
                var current = top.Current;
                if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                waitFor = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                    resumeTime = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
        }

        bool ReadyAfterUpdate()
        {
            if (waitFor is WaitForEndOfFrame || waitFor is WaitForFixedUpdate || Time.frameCount <= yieldFrame)
                return false;
            if (waitFor is WaitForSeconds)
                return Time.time >= resumeTime;
            if (waitFor is Coroutine)
                return ((Coroutine)waitFor).done;
            if (waitFor is AsyncOperation)
                return ((AsyncOperation)waitFor).isDone;
            return true;
        }

        // The pump's phases: "update" (after Update), "fixed" (after FixedUpdate), "end" (end of frame).
        internal static void RunPhase(string phase)
        {
            foreach (var c in running.ToArray())
            {
                if (c.done)
                    continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.Stop();
                    continue;
                }
                // The "fixed" phase runs once per EngineLoop.Step, so a WaitForFixedUpdate resumes
                // exactly once per frame; in Unity, FixedUpdate runs zero or more times a frame
                // depending on the fixed timestep.
                bool ready = phase == "update" ? c.ReadyAfterUpdate()
                    : phase == "fixed" ? c.waitFor is WaitForFixedUpdate
                    : c.waitFor is WaitForEndOfFrame;
                if (ready)
                    c.Advance();
            }
        }
    }
}
