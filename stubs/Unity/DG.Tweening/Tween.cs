// Stand-in of DOTween (DG.Tweening), the tweening asset: tweens and sequences move their values over the
// engine loop's frame clock (after LateUpdate, linear: the ease is accepted and ignored) and run their
// delays, loops, joined tweens, callbacks and OnComplete in order. Start values are taken when a tween
// is first reached, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InSine, OutSine, InOutSine, InCubic, InExpo, OutExpo, InOutExpo, OutBack }
    /// <summary>
    /// Only Restart and Yoyo exist in this stub, while DOTween's LoopType also has Incremental.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only Fast exists in this stub, while DOTween's RotateMode also has FastBeyond360,
    /// WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }
    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        static DOTween()
        {
            EngineLoop.ResetHooks += () => { running.Clear(); hooked = false; };
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T tween) where T : Tween
        {
            if (!hooked) { EngineLoop.FrameEnded += Update; hooked = true; }
            running.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (var t in running.ToArray())
            {
                if (t.parent != null || t.TargetGone) { running.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                t.Goto(t.elapsed);
                if (t.complete) running.Remove(t);
            }
        }
    }

    public abstract class Tween
    {
        internal const float Epsilon = 0.0001f;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Sequence parent;
        internal bool complete;
        internal TweenCallback onComplete;
        int cycle;

        internal virtual bool TargetGone { get { return false; } }
        /// <summary>Time from its start (delay included) to its end; endless loops never end.</summary>
        internal float Span { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

        /// <summary>Sets the tween to the given time since its start (delay included).</summary>
        internal void Goto(float time)
        {
            if (time < delay) return;
            float t = time - delay;
            bool end = loops >= 0 && t >= duration * loops - Epsilon;
            int c = end ? Math.Max(loops - 1, 0) : duration > 0f ? (int)(t / duration) : 0;
            float local = end ? duration : t - c * duration;
            while (cycle < c)
            {
                Apply(cycle % 2 == 1 && loopType == LoopType.Yoyo ? 0f : duration);
                cycle++;
                if (loopType == LoopType.Restart) NewCycle();
            }
            Apply(c % 2 == 1 && loopType == LoopType.Yoyo ? duration - local : local);
            if (end && !complete)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }

        /// <summary>Sets the values for a time within one cycle.</summary>
        internal abstract void Apply(float local);
        internal virtual void NewCycle() { }

        /// <summary>
        /// PlayForward does nothing in this stub, while DOTween's PlayForward sets the tween
        /// playing forwards.
        /// </summary>
        public void PlayForward() { }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        readonly UnityEngine.Object target;
        Action<float> set;

        /// <param name="begin">Takes the start value when the tween is first reached and returns the setter of a 0..1 ratio.</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override bool TargetGone { get { return target == null; } }

        internal override void Apply(float local)
        {
            if (target == null) return;
            if (set == null) set = begin();
            set(duration > 0f ? local / duration : 1f);
        }
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float lastInsert, position = -1f;

        internal Sequence() { }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastInsert, t); }
        public Sequence AppendCallback(TweenCallback callback)
        {
            lastInsert = duration;
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        Sequence Insert(float at, Tween t)
        {
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            lastInsert = at;
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.Span);
            return this;
        }

        internal override void Apply(float local)
        {
            float from = position;
            position = local;
            if (local >= from)
            {
                foreach (var i in items.ToArray())
                {
                    if (i.callback != null) { if (from < i.at && i.at <= local + Epsilon) i.callback(); }
                    else if (i.at <= local + Epsilon && (from <= i.at + i.tween.Span || !i.tween.complete))
                        i.tween.Goto(Mathf.Clamp(local - i.at, 0f, i.tween.Span));
                }
            }
            else
            {
                for (int n = items.Count - 1; n >= 0; n--)
                {
                    var i = items[n];
                    if (i.tween != null && i.at <= from && local <= i.at + i.tween.Span)
                        i.tween.Goto(Mathf.Clamp(local - i.at, 0f, i.tween.Span));
                }
            }
        }

        internal override void NewCycle() { position = -1f; }
    }
}
