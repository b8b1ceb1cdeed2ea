// Stand-in for UnityEngine.MonoBehaviour and its coroutines and yield instructions: Invoke by name,
// StartCoroutine/StopCoroutine, WaitForSeconds, WaitForSecondsRealtime, WaitUntil, WaitWhile and the rest, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopAllCoroutines() => coroutines.RemoveAll(c => c.Stop(true));
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        /// <summary>
        /// The end time is fixed here when the instruction is built; Unity's WaitForSecondsRealtime
        /// sets it on the first check of keepWaiting and resets it once the wait ends, so one
        /// instance can be yielded again.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, Fixed, EndOfFrame }
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Phase phase;
        int resumeFrame;
        float resumeTime;
        object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Stop(bool match) { if (match) done = true; return match; }

        internal bool Ready(Phase now)
        {
            if (done || now != phase || Time.frameCount < resumeFrame) return false;
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time >= resumeTime;
                case Coroutine other: return other.done;
                case IEnumerator custom: return !custom.MoveNext();
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                object current = top.Current;
                phase = Phase.Update;
                resumeFrame = Time.frameCount + 1;
                waitingOn = current;
                switch (current)
                {
                    case CustomYieldInstruction _: break;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: resumeTime = Time.time + w.seconds; break;
                    case WaitForEndOfFrame _: phase = Phase.EndOfFrame; resumeFrame = Time.frameCount; break;
                    case WaitForFixedUpdate _: phase = Phase.Fixed; resumeFrame = Time.frameCount; break;
                    case Coroutine _: resumeFrame = Time.frameCount; break;
                }
                return;
            }
        }

        void Finish() { done = true; owner.coroutines.Remove(this); }
    }
}
