// Stand-in for Unity's player loop (Unity engine): the frame pump that the start and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

        // Raised once per frame after Update and the coroutines (tweens, Rx and other stand-ins hook it).
        public static event Action Frame;

        // Runs one frame: time, input edges, Start, FixedUpdate, Update, coroutines, Frame, LateUpdate,
        // end-of-frame coroutines, then the pending Destroys.
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            RunStarts();
            Send("FixedUpdate");
            Coroutine.RunPhase("fixed");
            RunStarts();
            Send("Update");
            Coroutine.RunPhase("update");
            Raise(Frame);
            Send("LateUpdate");
            Coroutine.RunPhase("end");
            RunDestroys();
        }

        // Steps until the frames are done or Application.Quit was called.
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !Application.IsQuitting; i++)
                Step();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            foreach (var p in pendingDestroys)
                if (ReferenceEquals(p.Key, obj) && p.Value <= Time.time + delay)
                    return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            var due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due)
                Object.DestroyNow(p.Key);
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                var batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (var b in batch)
                    if (b.live && !b.started && !b.destroyed)
                        b.RunStart();
            }
        }

        static void Send(string message)
        {
            foreach (var b in live.ToArray())
                if (b.live && b.started && !b.destroyed)
                    b.SendMessageInternal(message);
        }

        static void Raise(Action handlers)
        {
            if (handlers == null)
                return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try
                {
                    h();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
