// Stand-in for UniRx (Unity asset, Reactive Extensions for Unity): Unit, the Observable factories and operators src calls,
// Subscribe/AddTo and the uGUI helpers, over the BCL's System.IObservable<T>; time and frames come from UnityEngine.EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();

        public bool Equals(Unit other) { return true; }
        public override bool Equals(object obj) { return obj is Unit; }
        public override int GetHashCode() { return 0; }
        public override string ToString() { return "()"; }
    }

    public static class ObservableWWW
    {
        // No download cache here: the bundle is fetched (or read, for file://) each time; version is not used.
        public static IObservable<AssetBundle> LoadFromCacheOrDownload(string url, int version)
        {
            return Observable.Create<AssetBundle>(o =>
            {
                var www = new WWW(url);
                return Observable.Frames.Add(() =>
                {
                    if (!www.isDone)
                        return true;
                    if (!string.IsNullOrEmpty(www.error))
                        o.OnError(new Exception(www.error));
                    else if (www.assetBundle == null)
                        o.OnError(new Exception("No AssetBundle at " + url));
                    else
                    {
                        o.OnNext(www.assetBundle);
                        o.OnCompleted();
                    }
                    return false;
                });
            });
        }
    }

    public static class Observable
    {
        // ---- plumbing ----
        sealed class AnonymousObservable<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;
            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
            public IDisposable Subscribe(IObserver<T> observer) { return subscribe(observer); }
        }

        internal abstract class Stoppable
        {
            internal bool stopped;
        }

        // Forwards notifications until OnError/OnCompleted or Dispose; stopping disposes its upstream subscription.
        internal sealed class Sink<T> : Stoppable, IObserver<T>, IDisposable
        {
            readonly Action<T> onNext;
            readonly Action<Exception> onError;
            readonly Action onCompleted;
            IDisposable upstream;

            public Sink(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                this.onNext = onNext;
                this.onError = onError;
                this.onCompleted = onCompleted;
            }

            public IDisposable Upstream
            {
                set
                {
                    if (!stopped)
                        upstream = value;
                    else if (value != null)
                        value.Dispose();
                }
            }

            public void OnNext(T value) { if (!stopped) onNext(value); }
            public void OnError(Exception error) { if (!stopped) { Dispose(); onError(error); } }
            public void OnCompleted() { if (!stopped) { Dispose(); onCompleted(); } }

            public void Dispose()
            {
                stopped = true;
                var u = upstream;
                upstream = null;
                if (u != null)
                    u.Dispose();
            }
        }

        // A disposable that runs its action once.
        internal sealed class Handle : IDisposable
        {
            Action action;
            public bool IsDisposed { get; private set; }
            public Handle(Action action) { this.action = action; }

            public void Dispose()
            {
                if (IsDisposed)
                    return;
                IsDisposed = true;
                if (action != null)
                    action();
                action = null;
            }
        }

        // Steps run once per engine frame; a step that returns false, is disposed, or throws (logged, as an
        // exception ends a UniRx stream) is dropped. Lifetime watchers (first = true) run before the streams.
        internal static class Frames
        {
            static readonly List<KeyValuePair<Handle, Func<bool>>> steps = new List<KeyValuePair<Handle, Func<bool>>>();

            static Frames()
            {
                EngineLoop.Frame += Tick;
            }

            public static IDisposable Add(Func<bool> step, bool first = false)
            {
                var entry = new KeyValuePair<Handle, Func<bool>>(new Handle(null), step);
                steps.Insert(first ? 0 : steps.Count, entry);
                return entry.Key;
            }

            static void Tick()
            {
                foreach (var s in steps.ToArray())
                {
                    if (s.Key.IsDisposed)
                        continue;
                    bool keep;
                    try
                    {
                        keep = s.Value();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        keep = false;
                    }
                    if (!keep)
                        s.Key.Dispose();
                }
                steps.RemoveAll(s => s.Key.IsDisposed);
            }
        }

        // The hidden object whose coroutines FromCoroutine runs (UniRx's MainThreadDispatcher does this).
        sealed class CoroutineHost : MonoBehaviour
        {
            static CoroutineHost instance;

            public static CoroutineHost Get()
            {
                if (instance == null)
                {
                    var go = new GameObject("UniRx.CoroutineHost");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    instance = go.AddComponent<CoroutineHost>();
                }
                return instance;
            }
        }

        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(observer =>
            {
                var sink = new Sink<T>(observer.OnNext, observer.OnError, observer.OnCompleted);
                sink.Upstream = subscribe(sink);
                return sink;
            });
        }

        static void LogError(Exception e) { Debug.LogException(e); }

        // ---- factories ----
        // One value per frame (the frame count), from the frame after the subscription.
        public static IObservable<long> EveryUpdate()
        {
            return Create<long>(o =>
            {
                int first = Time.frameCount;
                return Frames.Add(() =>
                {
                    // Each value here is Time.frameCount. UniRx's EveryUpdate instead sends a
                    // count that starts at 0 and goes up by one each frame.
                    if (Time.frameCount != first)
                        o.OnNext(Time.frameCount);
                    return true;
                });
            });
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(o =>
            {
                float due = Time.time + (float)dueTime.TotalSeconds;
                return Frames.Add(() =>
                {
                    if (Time.time < due)
                        return true;
                    o.OnNext(0L);
                    o.OnCompleted();
                    return false;
                });
            });
        }

        public static IObservable<long> Interval(TimeSpan period)
        {
            return Create<long>(o =>
            {
                float step = (float)period.TotalSeconds, next = Time.time + step;
                long count = 0;
                return Frames.Add(() =>
                {
                    if (Time.time >= next)
                    {
                        next += step;
                        o.OnNext(count++);
                    }
                    return true;
                });
            });
        }

        public static IObservable<Unit> FromCoroutine(Func<CancellationToken, IEnumerator> coroutine)
        {
            return Create<Unit>(o =>
            {
                var cancel = new CancellationTokenSource();
                var host = CoroutineHost.Get();
                var running = host.StartCoroutine(RunCoroutine(coroutine(cancel.Token), o));
                return new Handle(() =>
                {
                    cancel.Cancel();
                    if (host != null)
                        host.StopCoroutine(running);
                });
            });
        }

        static IEnumerator RunCoroutine(IEnumerator body, IObserver<Unit> o)
        {
            yield return body;
            o.OnNext(Unit.Default);
            o.OnCompleted();
        }

        // Runs the action at once on a worker thread; each subscriber gets Unit and completion (or the error)
        // when it has finished, on that thread, or at subscription if it already has.
        public static IObservable<Unit> Start(Action action)
        {
            var gate = new object();
            var waiting = new List<IObserver<Unit>>();
            bool done = false;
            Exception error = null;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                IObserver<Unit>[] list;
                lock (gate)
                {
                    done = true;
                    list = waiting.ToArray();
                    waiting.Clear();
                }
                foreach (var o in list)
                    Finish(o, error);
            });
            return Create<Unit>(o =>
            {
                lock (gate)
                {
                    if (!done)
                    {
                        waiting.Add(o);
                        return new Handle(() => { lock (gate) waiting.Remove(o); });
                    }
                }
                Finish(o, error);
                return null;
            });
        }

        static void Finish(IObserver<Unit> o, Exception error)
        {
            if (error != null)
                o.OnError(error);
            else
            {
                o.OnNext(Unit.Default);
                o.OnCompleted();
            }
        }

        public static IObservable<T> Merge<T>(params IObservable<T>[] sources)
        {
            return Create<T>(o =>
            {
                int left = sources.Length;
                var subs = sources.Select(s => s.Subscribe(new Sink<T>(o.OnNext, o.OnError, () => { if (--left == 0) o.OnCompleted(); }))).ToList();
                return new Handle(() => subs.ForEach(d => d.Dispose()));
            });
        }

        // Pairs the n-th values of every source; ends when a finished source has no value left to pair.
        public static IObservable<IList<T>> Zip<T>(params IObservable<T>[] sources)
        {
            return Create<IList<T>>(o =>
            {
                var queues = sources.Select(_ => new Queue<T>()).ToArray();
                var ended = new bool[sources.Length];
                Action check = () =>
                {
                    if (queues.All(q => q.Count > 0))
                        o.OnNext(queues.Select(q => q.Dequeue()).ToList());
                    for (int i = 0; i < queues.Length; i++)
                        if (ended[i] && queues[i].Count == 0)
                            o.OnCompleted();
                };
                var subs = sources.Select((s, i) => s.Subscribe(new Sink<T>(x => { queues[i].Enqueue(x); check(); }, o.OnError, () => { ended[i] = true; check(); }))).ToList();
                return new Handle(() => subs.ForEach(d => d.Dispose()));
            });
        }

        // ---- operators ----
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(o => source.Subscribe(new Sink<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted)));
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
        {
            return Create<TR>(o => source.Subscribe(new Sink<T>(x => o.OnNext(selector(x)), o.OnError, o.OnCompleted)));
        }

        // Non-blocking: passes on the first value, then completes and drops the source.
        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return Create<T>(o => source.Subscribe(new Sink<T>(x => { o.OnNext(x); o.OnCompleted(); }, o.OnError,
                () => o.OnError(new InvalidOperationException("sequence is empty")))));
        }

        // Each value (and the completion) is passed on once dueTime of Time.time has gone by.
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(o =>
            {
                float delay = (float)dueTime.TotalSeconds;
                var queue = new Queue<KeyValuePair<float, Action>>();
                var pump = Frames.Add(() =>
                {
                    while (queue.Count > 0 && queue.Peek().Key <= Time.time)
                        queue.Dequeue().Value();
                    return true;
                });
                var sub = source.Subscribe(new Sink<T>(x => queue.Enqueue(new KeyValuePair<float, Action>(Time.time + delay, () => o.OnNext(x))),
                    o.OnError, () => queue.Enqueue(new KeyValuePair<float, Action>(Time.time + delay, o.OnCompleted))));
                return new Handle(() => { sub.Dispose(); pump.Dispose(); });
            });
        }

        // Subscription already happens on the main thread here.
        public static IObservable<T> SubscribeOnMainThread<T>(this IObservable<T> source) { return source; }

        // ---- subscribing (an unhandled error is logged) ----
        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            // With no onError handler, an error goes to Debug.LogException here. UniRx's Subscribe
            // overloads without onError rethrow the error instead.
            return source.Subscribe(new Sink<T>(_ => { }, LogError, () => { }));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new Sink<T>(onNext, LogError, () => { }));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return source.Subscribe(new Sink<T>(onNext, onError, () => { }));
        }

        // Disposes the subscription once the component is destroyed (seen on the next frame).
        public static T AddTo<T>(this T disposable, Component gameComponent) where T : IDisposable
        {
            if (gameComponent == null)
            {
                disposable.Dispose();
                return disposable;
            }
            var sink = disposable as Stoppable;
            Frames.Add(() =>
            {
                if (sink != null && sink.stopped)
                    return false;
                if (gameComponent != null)
                    return true;
                disposable.Dispose();
                return false;
            }, true);
            return disposable;
        }

        // ---- uGUI ----
        public static IDisposable SubscribeToText<T>(this IObservable<T> source, Text text, Func<T, string> selector)
        {
            return source.Subscribe(x => text.text = selector(x));
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return Create<Unit>(o =>
            {
                UnityAction call = () => o.OnNext(Unit.Default);
                button.onClick.AddListener(call);
                return new Handle(() => button.onClick.RemoveListener(call));
            });
        }
    }
}
