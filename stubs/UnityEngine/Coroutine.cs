// Stand-in for the Unity engine (UnityEngine.Coroutine and the yield instructions).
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

    /// <summary>A yield that keeps the coroutine waiting while keepWaiting is true (checked each frame).</summary>
    public abstract class CustomYieldInstruction
    {
        /// <summary>
        /// Unity's CustomYieldInstruction implements IEnumerator, and its MoveNext returns
        /// keepWaiting. This stub class has only keepWaiting, so it cannot be iterated;
        /// Coroutine.Ready reads keepWaiting directly instead.
        /// </summary>
        public abstract bool keepWaiting { get; }
    }

    internal enum LoopPhase { Fixed, Update, EndOfFrame }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float waitUntil;
        private int stepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Runs to the next yield; a yielded IEnumerator runs nested at once.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    PlayerLoop.Report(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = y;
                stepFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                    waitUntil = Time.time + w.seconds;
                return;
            }
        }

        internal bool Ready(LoopPhase phase)
        {
            if (done)
                return false;
            switch (waitFor)
            {
                case WaitForEndOfFrame _:
                    return phase == LoopPhase.EndOfFrame;
                case WaitForFixedUpdate _:
                    return phase == LoopPhase.Fixed;
            }
            if (phase != LoopPhase.Update || stepFrame >= Time.frameCount)
                return false;
            switch (waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= waitUntil;
                case CustomYieldInstruction c:
                    return !c.keepWaiting;
                case Coroutine c:
                    return c.done;
                default:
                    return true;
            }
        }
    }
}
