// Stand-in for DOTween (DG.Tweening), a tweening add-on: scale and anchored-position tweens run by the engine's frame step. Not the add-on's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only these three eases; DOTween has many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal Component target;
        internal Vector3 startValue;
        internal Vector3 endValue;
        internal Action<Vector3> setter;
        internal float duration;
        internal float elapsed;
        internal bool independentUpdate;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal int completedLoops;
        internal bool reversed;
        internal bool killed;
        internal TweenCallback onComplete;

        internal Vector3 From => reversed ? endValue : startValue;
        internal Vector3 To => reversed ? startValue : endValue;
    }

    public class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, target.anchoredPosition, endValue, duration, v =>
            {
                Vector2 p = v;
                if (snapping)
                {
                    p = new Vector2((float)Math.Round(p.x), (float)Math.Round(p.y));
                }
                target.anchoredPosition = p;
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal static Tweener Add(Component target, Vector3 start, Vector3 end, float duration, Action<Vector3> setter)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.startValue = start;
            t.endValue = end;
            t.duration = duration;
            t.setter = setter;
            running.Add(t);
            return t;
        }

        internal static int Kill(Component target, bool complete)
        {
            int count = 0;
            foreach (Tween t in running.ToArray())
            {
                if (!ReferenceEquals(t.target, target) || t.killed)
                {
                    continue;
                }
                t.killed = true;
                running.Remove(t);
                count++;
                if (complete)
                {
                    t.setter(t.To);
                    t.onComplete?.Invoke();
                }
            }
            return count;
        }

        /// <summary>
        /// In this stub KillAll returns nothing and cannot complete tweens. DOTween's KillAll takes
        /// a complete flag and returns how many tweens it killed.
        /// </summary>
        public static void KillAll()
        {
            foreach (Tween t in running)
            {
                t.killed = true;
            }
            running.Clear();
        }

        internal static void Update(float scaledDelta, float unscaledDelta)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (!t.target)
                {
                    t.killed = true;
                    running.Remove(t);
                    continue;
                }
                t.elapsed += t.independentUpdate ? unscaledDelta : scaledDelta;
                if (t.elapsed < t.duration)
                {
                    t.setter(Vector3.LerpUnclamped(t.From, t.To, Evaluate(t.ease, t.elapsed / t.duration)));
                    continue;
                }

                // A loop has ended.
                t.completedLoops++;
                if (t.loops >= 0 && t.completedLoops >= t.loops)
                {
                    t.setter(t.To);
                    t.killed = true;
                    running.Remove(t);
                    t.onComplete?.Invoke();
                    continue;
                }
                if (t.loopType == LoopType.Yoyo)
                {
                    t.reversed = !t.reversed;
                }
                t.elapsed = t.duration > 0 ? Math.Min(t.elapsed - t.duration, t.duration) : 0;
                t.setter(Vector3.LerpUnclamped(t.From, t.To, Evaluate(t.ease, t.duration > 0 ? t.elapsed / t.duration : 0)));
            }
        }

        static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return x;
                case Ease.InOutBack:
                    // Pulls back a little, then overshoots a little, on both halves.
                    const float s = 1.70158f * 1.525f;
                    if (x < 0.5f)
                    {
                        float a = 2 * x;
                        return a * a * ((s + 1) * a - s) / 2;
                    }
                    float b = 2 * x - 2;
                    return (b * b * ((s + 1) * b + s) + 2) / 2;
                default:
                    return x * (2 - x);
            }
        }
    }
}
