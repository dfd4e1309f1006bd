// Stand-in for the engine's coroutines and yield instructions; the frame loop in Host resumes them.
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

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// Only 0 or 1 here, whereas Unity reports the progress in between and holds at 0.9 while
        /// allowSceneActivation is false.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        internal void SetDone() => isDone = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float waitUntil;
        int lastFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) => stack.Contains(routine);

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Whether the thing it waits on lets it go on in this phase of the frame.
        internal bool Ready(bool endOfFrame, bool fixedStep)
        {
            if (!endOfFrame && !fixedStep && Time.frameCount <= lastFrame) return false;
            switch (waiting)
            {
                case null: return !endOfFrame && !fixedStep;
                case WaitForSeconds _: return !endOfFrame && !fixedStep && Time.time >= waitUntil;
                case WaitForEndOfFrame _: return endOfFrame;
                case Coroutine c: return c.done && !endOfFrame && !fixedStep;
                case AsyncOperation op: return op.isDone && !endOfFrame && !fixedStep;
                default: return !endOfFrame && !fixedStep;
            }
        }

        internal void Advance()
        {
            lastFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waiting = current;
                if (current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                return;
            }
        }
    }
}
