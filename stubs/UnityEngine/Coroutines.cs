// Stand-in for the Unity engine's coroutine scheduler and yield instructions (null, WaitForSeconds,
// WaitForEndOfFrame, nested IEnumerator, Coroutine, WWW), written for this project so the game runs
// headless. It is not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A running coroutine; yield it to wait until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_method;
        internal bool m_done;
        internal int m_wait;              // Coroutines.Next/Time/EndOfFrame/Other
        internal float m_until;
        internal int m_lastFrame = -1;
        internal List<Coroutine> m_waiters;
        internal Coroutine() { }
    }

    static class Coroutines
    {
        const int Next = 0, Timed = 1, EndOfFrame = 2, Other = 3;
        static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if ((object)mb == null || mb.m_destroyed || routine == null) return null;
            if ((object)mb.m_go == null || mb.m_go.m_asset || !mb.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = mb; co.m_routine = routine; co.m_method = method;
            s_running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (co.m_done) return;
            MonoBehaviour mb = co.m_owner;
            if (mb.m_destroyed || mb.m_go.m_destroyed || !mb.m_go.activeInHierarchy) { Kill(co); return; }
            co.m_lastFrame = Engine.s_frame;
            co.m_wait = Next;
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch (Exception e) { Engine.LogException(e, mb, "coroutine " + (co.m_method ?? co.m_routine.GetType().Name)); more = false; }
            if (!more) { Finish(co); return; }
            object y = co.m_routine.Current;
            // Any yield other than null, WaitForSeconds, WaitForEndOfFrame, a Coroutine or an
            // IEnumerator falls to the last branch and resumes at the next frame's RunFrame, as
            // null does. That includes WaitForFixedUpdate, which Unity instead resumes right after
            // the next FixedUpdate.
            if (y == null) co.m_wait = Next;
            else if (y is WaitForSeconds) { co.m_wait = Timed; co.m_until = Time.time + ((WaitForSeconds)y).m_seconds; }
            else if (y is WaitForEndOfFrame) co.m_wait = EndOfFrame;
            else if (y is Coroutine) WaitOn(co, (Coroutine)y);
            else if (y is IEnumerator) WaitOn(co, Start(mb, (IEnumerator)y, null));
            else co.m_wait = Next;      // WWW (finished at once), WaitForFixedUpdate, numbers...
        }

        static void WaitOn(Coroutine co, Coroutine target)
        {
            if (target == null || target.m_done) { co.m_wait = Next; return; }
            co.m_wait = Other;
            if (target.m_waiters == null) target.m_waiters = new List<Coroutine>();
            target.m_waiters.Add(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_running.Remove(co);
            if (co.m_waiters == null) return;
            foreach (Coroutine w in co.m_waiters)
                if (!w.m_done && w.m_wait == Other) Advance(w);
        }

        static void Kill(Coroutine co)
        {
            co.m_done = true;
            s_running.Remove(co);
        }

        internal static void RunFrame()
        {
            float now = Time.time;
            foreach (Coroutine co in s_running.ToArray())
            {
                if (co.m_done || co.m_lastFrame == Engine.s_frame) continue;
                if (co.m_wait == Next || (co.m_wait == Timed && now >= co.m_until)) Advance(co);
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine co in s_running.ToArray())
                if (!co.m_done && co.m_wait == EndOfFrame) Advance(co);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_running.ToArray()) if (ReferenceEquals(co.m_owner, mb)) Kill(co);
        }
        internal static void Stop(MonoBehaviour mb, string method)
        {
            foreach (Coroutine co in s_running.ToArray()) if (ReferenceEquals(co.m_owner, mb) && co.m_method == method) Kill(co);
        }
        internal static void Stop(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (Coroutine co in s_running.ToArray()) if (ReferenceEquals(co.m_owner, mb) && ReferenceEquals(co.m_routine, routine)) Kill(co);
        }
        internal static void Stop(MonoBehaviour mb, Coroutine c)
        {
            if (c != null && ReferenceEquals(c.m_owner, mb)) Kill(c);
        }
        internal static void StopInvokes(MonoBehaviour mb, string method)
        {
            foreach (Coroutine co in s_running.ToArray())
                if (ReferenceEquals(co.m_owner, mb) && co.m_method != null && co.m_method.StartsWith("\u0001Invoke:")
                    && (method == null || co.m_method == "\u0001Invoke:" + method)) Kill(co);
        }
        internal static bool IsRunning(MonoBehaviour mb, string method)
        {
            foreach (Coroutine co in s_running) if (ReferenceEquals(co.m_owner, mb) && co.m_method == method) return true;
            return false;
        }
        internal static int Count { get { return s_running.Count; } }
        internal static void Clear() { foreach (Coroutine co in s_running) co.m_done = true; s_running.Clear(); }
    }
}
