// Stand-in for DOTween (DG.Tweening, Unity asset): the Transform tweens src starts. Each tween reads its start value on
// its first frame, eases (OutQuad, DOTween's default) towards the end value by Time.deltaTime on UnityEngine.EngineLoop.Frame,
// and ends exactly on the end value; a tween whose target is destroyed is dropped, and EngineLoop.Reset drops all.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal bool autoKill = true;
    }

    public sealed class Tweener : Tween
    {
        static readonly List<Tweener> running = new List<Tweener>();

        readonly Transform target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;

        static Tweener()
        {
            EngineLoop.Frame += StepAll;
        }

        internal Tweener(Transform target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            if (duration <= 0f)
                startup()(1f);
            else
                running.Add(this);
        }

        // Takes the tween one frame on; false once it has ended.
        bool Step()
        {
            if (target == null)
                return false;
            if (apply == null)
                apply = startup();
            elapsed += Time.deltaTime;
            float t = Mathf.Min(elapsed / duration, 1f);
            apply(t >= 1f ? 1f : t * (2f - t));
            return t < 1f;
        }

        static void StepAll()
        {
            foreach (var tween in running.ToArray())
                if (!tween.Step())
                    running.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return p >= 1f ? b : a + (b - a) * p; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.position;
                return p => target.position = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localPosition;
                return p => target.localPosition = Lerp(from, endValue, p);
            });
        }

        // The shortest way round to the end rotation.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.rotation;
                var to = Quaternion.Euler(endValue);
                return p => target.rotation = p >= 1f ? to : Quaternion.Slerp(from, to, p);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p);
            });
        }

        // Random offsets up to strength on each axis that fade out, back to the start position at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.position;
                Func<float> shake = () => UnityEngine.Random.Range(-strength, strength);
                return p => target.position = p >= 1f ? from : from + new Vector3(shake(), shake(), shake()) * (1f - p);
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        // Kept as set; a finished tween is not replayed here either way.
        public static T SetAutoKill<T>(this T t) where T : Tween { return SetAutoKill(t, true); }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }
    }
}

// Imported by src files without use (SaveManager, ExportCommon, eleRotate); declared so those usings resolve.
namespace DG.Tweening.Core.Easing
{
    internal static class NamespaceAnchor { }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceAnchor { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class NamespaceAnchor { }
}
