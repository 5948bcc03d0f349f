// Stand-in for the Unity engine: coroutines and what they wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Coroutines.Wait has no case for this type, so a coroutine yielding it resumes after the next
    /// frame's Update, unlike Unity, which resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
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
        readonly Func<bool> done;
        public AsyncOperation() : this(() => true) { }
        internal AsyncOperation(Func<bool> done) { this.done = done; }
        public bool isDone { get { return done(); } }
        /// <summary>
        /// Progress here jumps from 0 straight to 1 together with isDone, while Unity reports
        /// fractional progress during a load.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        /// <summary>
        /// Nothing here reads this flag, so isDone and progress ignore it; in Unity, setting it
        /// false holds a scene load short of done.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready;
        internal bool endOfFrame;
        internal Coroutine waitingOn;
        internal bool done;
        internal string methodName;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, bool finished = false) { this.owner = owner; stack.Push(routine); done = finished; }
        internal bool Holds(IEnumerator e) { return stack.Contains(e); }
    }
}

namespace UnityEngine.StandIn
{
    static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static void Clear() { running.Clear(); }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            running.Add(c);
            Step(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; running.Remove(c); }
        }

        /// <summary>Resumes each coroutine whose wait is over: after Update, or at the end of the frame.</summary>
        public static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; running.Remove(c); continue; }
                if (c.endOfFrame != endOfFrame) continue;
                if (c.ready == null || c.ready()) Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                Wait(c, y);
                return;
            }
        }

        // A coroutine waiting on this one goes on at once, in the same frame.
        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (Coroutine waiting in running.Where(w => w.waitingOn == c).ToList()) { waiting.waitingOn = null; Step(waiting); }
        }

        static void Wait(Coroutine c, object y)
        {
            int frame = Time.frameCount;
            c.endOfFrame = false;
            c.waitingOn = null;
            switch (y)
            {
                case WaitForSeconds w:
                    double until = Time.gameTime + w.seconds - 1e-6;
                    c.ready = () => Time.gameTime >= until;
                    break;
                case WaitForEndOfFrame _:
                    c.endOfFrame = true;
                    c.ready = null;
                    break;
                case Coroutine other:
                    c.waitingOn = other;
                    c.ready = () => other.done;
                    break;
                case AsyncOperation op:
                    c.ready = () => op.isDone;
                    break;
                case WWW www:
                    c.ready = () => www.isDone;
                    break;
                default:
                    c.ready = () => Time.frameCount > frame;
                    break;
            }
        }
    }
}
