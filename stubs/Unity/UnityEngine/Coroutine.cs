// Stand-in of the Unity engine's coroutines and yield instructions, run on the engine loop's frame clock.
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
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;
        /// <summary>
        /// The wait is timed from construction on EngineLoop's game clock, so it behaves like
        /// WaitForSeconds rather than counting real time as in Unity.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = EngineLoop.Now + time; }
        public override bool keepWaiting { get { return EngineLoop.Now < until - 1e-6; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// This resumes like yield return null, after Update in the next frame, not after the physics
    /// step as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        public virtual float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public int priority;
        /// <summary>
        /// A handler added after Complete is never called here, whereas Unity calls a handler
        /// registered after completion straight away.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        double resumeAt;
        internal MonoBehaviour Owner { get; }
        internal IEnumerator Root { get; }
        internal string MethodName { get; }
        internal bool Done { get; set; }
        internal long StartedFrame { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner; Root = routine; MethodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && EngineLoop.Now >= resumeAt - 1e-6;
                case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
                case Coroutine c: return !endOfFrame && c.Done;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                default: return !endOfFrame;
            }
        }

        internal void Resume()
        {
            StartedFrame = EngineLoop.FrameCount;
            waitingOn = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingOn = y;
                if (y is WaitForSeconds w) resumeAt = EngineLoop.Now + w.seconds;
                return;
            }
            Done = true;
        }
    }
}
