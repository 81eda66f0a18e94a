// Stand-in for the DOTween plug-in: tweens interpolate over the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases exist here. DOTween's Ease has many more, and it includes these four under
    /// the same names.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad, OutBack }

    /// <summary>
    /// DOTween's LoopType also has Incremental, which is missing here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// DOTween also has UpdateType.Late, which is missing here. Nothing in this stub reads
    /// UpdateType at all.
    /// </summary>
    public enum UpdateType { Normal, Fixed }

    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360 and WorldAxisAdd, which are missing here.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }

    /// <summary>
    /// A timed animation: waits its delay, then plays its duration once per loop (Yoyo plays the
    /// odd loops backwards), then calls OnComplete. Loops -1 plays forever.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.Linear;
        internal bool independentUpdate;
        internal bool nested;
        internal bool active = true;
        internal float elapsed;
        internal TweenCallback onComplete;

        // Time the tween takes, its delay included; infinite when it loops forever.
        internal float Span
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        // Puts the animated value where it is at time t since the tween began (delay included).
        internal void Seek(float t)
        {
            t -= delay;
            if (t < 0)
            {
                return;
            }
            int loop;
            float p;
            if (loops >= 0 && t >= duration * loops)
            {
                loop = loops - 1;
                p = 1;
            }
            else
            {
                loop = duration > 0 ? (int)(t / duration) : 0;
                p = duration > 0 ? t / duration - loop : 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1 - p;
            }
            Apply(Evaluate(ease, p));
        }

        // Moves the tween on by dt; true once it has played to its end.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            Seek(elapsed);
            return elapsed >= Span;
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                return target is UnityEngine.Object && o == null;
            }
        }

        internal abstract void Apply(float easedPosition);

        internal void Finish()
        {
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete && loops >= 0)
            {
                Seek(Span);
                Finish();
            }
            active = false;
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InOutSine:
                    return -(Mathf.Cos(Mathf.PI * p) - 1) / 2;
                case Ease.OutQuad:
                    return -p * (p - 2);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    p -= 1;
                    return p * p * ((s + 1) * p + s) + 1;
                default:
                    return p;
            }
        }
    }

    /// <summary>A tween of one value from where it is when it starts to an end value.</summary>
    public class Tweener : Tween
    {
        // Reads the start value when the tween first plays and returns what sets the value at a position.
        Func<Action<float>> setup;
        Action<float> setAt;

        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            ease = Ease.OutQuad;
        }

        internal override void Apply(float easedPosition)
        {
            if (TargetDestroyed)
            {
                return;
            }
            if (setAt == null)
            {
                setAt = setup();
            }
            setAt(easedPosition);
        }
    }

    /// <summary>Tweens played one after another as one timeline; its ease applies to the whole timeline.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();
        readonly List<float> starts = new List<float>();

        public Sequence Append(Tween t)
        {
            t.nested = true;
            steps.Add(t);
            starts.Add(duration);
            duration += t.loops < 0 ? t.delay + t.duration : t.Span;
            return this;
        }

        internal override void Apply(float easedPosition)
        {
            float time = easedPosition * duration;
            for (int i = 0; i < steps.Count; i++)
            {
                if (time >= starts[i])
                {
                    steps[i].Seek(time - starts[i]);
                }
            }
        }
    }

    public static class DOTween
    {
        // The live tweens belong to the runner, so they end with it (a fresh runner starts empty).
        static TweenRunner runner;

        internal static T Play<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new Tweener(null, duration, () =>
            {
                float from = getter();
                return p => setter(from + (endValue - from) * p);
            }));
        }

        /// <summary>Kills the tweens whose id or target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (runner == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Tween t in runner.tweens.ToArray())
            {
                if (t.active && !t.nested && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>The hidden per-frame driver of all tweens.</summary>
    class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Every tween advances here in Update. DOTween also runs tweens in LateUpdate or
        /// FixedUpdate when their update type asks for it.
        /// </summary>
        void Update()
        {
            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.nested)
                {
                    continue;
                }
                if (t.TargetDestroyed)
                {
                    t.active = false;
                }
                else if (t.Advance(t.independentUpdate ? unscaled : scaled))
                {
                    t.Finish();
                }
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = DOTween.Play(new Tweener(null, delay, () => p => { }));
            t.onComplete = callback;
            t.independentUpdate = ignoreTimeScale;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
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
    }
}
