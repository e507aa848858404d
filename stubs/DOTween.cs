// Replacement for DOTween (DG.Tweening, core and UI module): tweens run by the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub, where DOTween's Ease has many more, and Evaluate treats
    /// any value other than Linear or OutBack as OutQuad.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBack }

    /// <summary>
    /// This stub has no Incremental loop type, which DOTween's LoopType also offers.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float delay;
        public Ease ease = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool isUnscaled;
        public TweenCallback onComplete;
        internal float duration;
        internal bool inSequence;
        float elapsed;
        bool active = true;

        public bool IsActive()
        {
            return active;
        }

        /// <summary>
        /// Takes no complete argument, unlike DOTween's Tween.Kill, so killing a tween here never
        /// moves it to its end or runs onComplete.
        /// </summary>
        public void Kill()
        {
            active = false;
        }

        internal float Span
        {
            get { return delay + duration * Math.Max(loops, 1); }
        }

        internal bool TargetDestroyed
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal void Update()
        {
            if (TargetDestroyed)
            {
                active = false;
                return;
            }
            elapsed += isUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (loops >= 0 && elapsed >= Span)
                Finish();
            else if (elapsed >= delay)
                GotoElapsed(elapsed - delay);
        }

        // t: time since the delay ended, over all loops.
        internal void GotoElapsed(float t)
        {
            if (duration <= 0)
            {
                Goto(duration);
                return;
            }
            int loop = (int)(t / duration);
            if (loops >= 0 && loop >= loops)
            {
                Goto(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : duration);
                return;
            }
            float pos = t - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - pos : pos);
        }

        void Finish()
        {
            GotoElapsed(Span - delay);
            active = false;
            if (onComplete != null)
                onComplete();
        }

        internal abstract void Goto(float position);
    }

    public class Tweener : Tween
    {
        internal Action<float> apply;

        internal override void Goto(float position)
        {
            float t = duration <= 0 ? 1 : position / duration;
            apply(DOTween.Evaluate(ease, t));
        }

        internal static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            bool started = false;
            T start = default(T);
            Tweener tween = new Tweener { target = target, duration = duration };
            tween.apply = t =>
            {
                if (!started)
                {
                    start = getter();
                    started = true;
                }
                setter(lerp(start, endValue, t));
            };
            DOTween.Add(tween);
            return tween;
        }

        internal static Tweener Shake(object target, Func<Vector3> getter, Action<Vector3> setter, float duration, float strength, int vibrato, float randomness)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            Vector3[] offsets = new Vector3[n + 1];
            Vector3 dir = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
            for (int i = 1; i < n; i++)
            {
                float spread = randomness / 180f;
                dir = (-dir + new Vector3(UnityEngine.Random.Range(-spread, spread), UnityEngine.Random.Range(-spread, spread), UnityEngine.Random.Range(-spread, spread))).normalized;
                offsets[i] = dir * strength * (1 - (float)i / n);
            }
            bool started = false;
            Vector3 start = Vector3.zero;
            Tweener tween = new Tweener { target = target, duration = duration, ease = Ease.Linear };
            tween.apply = t =>
            {
                if (!started)
                {
                    start = getter();
                    started = true;
                }
                float f = Mathf.Clamp01(t) * n;
                int i = Math.Min((int)f, n - 1);
                setter(start + DOTween.Lerp(offsets[i], offsets[i + 1], f - i));
            };
            DOTween.Add(tween);
            return tween;
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal readonly List<float> starts = new List<float>();
        float last;

        /// <summary>
        /// The sequence's own ease is never read here, so SetEase on a Sequence has no effect in
        /// this stub, whereas DOTween eases a whole sequence as one timeline.
        /// </summary>
        internal override void Goto(float position)
        {
            bool forward = position >= last;
            float from = last;
            last = position;
            for (int k = 0; k < children.Count; k++)
            {
                int i = forward ? k : children.Count - 1 - k;
                float start = starts[i], end = start + children[i].Span;
                if (forward ? (end >= from && start <= position) : (start <= from && end >= position))
                {
                    if (children[i].TargetDestroyed)
                        continue;
                    float local = Mathf.Clamp(position - start, 0, children[i].Span) - children[i].delay;
                    children[i].GotoElapsed(Math.Max(local, 0));
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();

        internal static void Add(Tween tween)
        {
            EngineHost.TweenUpdate -= Update;
            EngineHost.TweenUpdate += Update;
            live.Add(tween);
        }

        static void Update()
        {
            foreach (Tween tween in live.ToArray())
            {
                if (tween.IsActive() && !tween.inSequence)
                    tween.Update();
            }
            live.RemoveAll(t => !t.IsActive() || t.inSequence);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        /// <summary>
        /// Returns nothing and has no complete flag, unlike DOTween's Kill, which can complete the
        /// tweens first and returns how many it killed.
        /// </summary>
        public static void Kill(object targetOrId)
        {
            KillWhere(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
        }

        internal static void KillWhere(Predicate<Tween> match)
        {
            foreach (Tween tween in live)
            {
                if (!tween.inSequence && match(tween))
                    tween.Kill();
            }
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            Sequence s = DOTween.Sequence();
            s.duration = delay;
            s.isUnscaled = true;
            s.onComplete = callback;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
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

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isUnscaled = isIndependentUpdate;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            t.inSequence = true;
            s.starts.Add(s.duration);
            s.children.Add(t);
            s.duration += t.Span;
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, t) => DOTween.Lerp(a, a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)), t));
        }

        static float Shortest(float delta)
        {
            delta %= 360;
            return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            return Tweener.Shake(target, () => target.localPosition,
                v => target.localPosition = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v,
                duration, strength, vibrato, randomness);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength)
        {
            return Tweener.Shake(target, () => target.localScale, v => target.localScale = v,
                duration, strength, 10, 90);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return Tweener.To(target, () => target.color, c => target.color = c, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static void DOKill(this Component target)
        {
            // A tween dies here if its target is the component, its transform or its game object,
            // and ids are not checked; DOTween's DOKill matches tweens whose target or id is the
            // component itself.
            DOTween.KillWhere(t => t.target == (object)target || t.target == (object)target.transform || t.target == (object)target.gameObject);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Tweener.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v,
                endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; },
                endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}
