// Stand-in for Unity's coroutine scheduler and yield instructions (UnityEngine): Coroutine, WaitForSeconds, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until - 1e-5f; } }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int readyFrame;
        internal float until = float.MinValue;
        internal Coroutine waitCo;
        internal AsyncOperation waitOp;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();
        class Call { public MonoBehaviour owner; public string method; public float at; public int frame; }
        static readonly List<Call> invokes = new List<Call>();

        internal static void Reset() { all.Clear(); invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (mb.go == null || !mb.go.activeInHierarchy)
            {
                Engine.Tell("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine, method = method };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }
        internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in all.ToArray()) if (c.owner == (object)mb && which(c)) Finish(c);
        }
        internal static void StopAll(MonoBehaviour mb) { Stop(mb, c => true); }
        static void Finish(Coroutine c) { c.done = true; all.Remove(c); }

        static void Advance(Coroutine co)
        {
            co.endOfFrame = false; co.waitCo = null; co.waitOp = null; co.until = float.MinValue;
            co.readyFrame = Engine.FrameCount + 1;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Fail(e); Finish(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); if (nested is CustomYieldInstruction) return; continue; }
                if (y is Coroutine c) { if (!c.done) co.waitCo = c; else co.readyFrame = Engine.FrameCount; }
                else if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.readyFrame = Engine.FrameCount; }
                else if (y is AsyncOperation op) co.waitOp = op;
                return;
            }
        }

        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done) continue;
                // Only a missing or destroyed owner ends a coroutine here; in Unity, deactivating
                // the owner's GameObject also stops its coroutines.
                if (co.owner == null || co.owner.destroyed) { Finish(co); continue; }
                if (co.endOfFrame != endOfFrame || Engine.FrameCount < co.readyFrame) continue;
                if (co.waitCo != null && !co.waitCo.done) continue;
                if (co.waitOp != null && !co.waitOp.isDone) continue;
                if (Time.time < co.until - 1e-5f) continue;
                if (co.stack.Peek() is CustomYieldInstruction ci)
                {
                    bool wait;
                    try { wait = ci.keepWaiting; } catch (Exception e) { Engine.Fail(e); Finish(co); continue; }
                    if (wait) continue;
                    co.stack.Pop();
                }
                Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new Call { owner = mb, method = method, at = Time.time + time, frame = Engine.FrameCount });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(c => c.owner == mb && c.method == method);
        }
        internal static void RunInvokes()
        {
            foreach (Call c in invokes.ToArray())
            {
                if (c.owner == null || c.owner.destroyed) { invokes.Remove(c); continue; }
                if (c.frame >= Engine.FrameCount || Time.time < c.at - 1e-5f) continue;
                invokes.Remove(c);
                Engine.Call0(c.owner, c.method);
            }
        }
    }
}
