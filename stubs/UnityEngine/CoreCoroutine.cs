// Stand-in for the Unity engine (UnityEngine): coroutines and what they yield, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Something a coroutine can yield to wait on (the WWW implements it or exposes `bool isDone`).
    internal interface IYieldWait { bool KeepWaiting { get; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal bool done, endOfFrame;
        int frame;
        float until;
        object wait;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in all.ToArray())
                if (c.owner == (object)owner && which(c)) c.done = true;
        }

        // Runs the routine to its next yield and notes what it waits for.
        void Step()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Debug.LogException(e); return; }
            object y = routine.Current;
            frame = Time.frameCount;
            until = -1f;
            endOfFrame = y is WaitForEndOfFrame;
            wait = null;
            if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is IEnumerator) wait = Start(owner, (IEnumerator)y, null);
            else if (y is Coroutine || y is IYieldWait || (y != null && IsDoneProp(y.GetType()) != null)) wait = y;
        }

        static PropertyInfo IsDoneProp(Type t)
        {
            PropertyInfo p = t.GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
            return p != null && p.PropertyType == typeof(bool) ? p : null;
        }

        bool Ready(bool eofPass)
        {
            if (endOfFrame) return eofPass;
            if (eofPass || Time.frameCount <= frame || (until >= 0f && Time.time < until)) return false;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            if (wait is IYieldWait) return !((IYieldWait)wait).KeepWaiting;
            if (wait != null) return (bool)IsDoneProp(wait.GetType()).GetValue(wait);
            return true;
        }

        // One pass of the frame loop: after Update (eofPass false) or at the end of the frame.
        internal static void Pass(bool eofPass)
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null || c.owner.go == null || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready(eofPass)) c.Step();
            }
            all.RemoveAll(c => c.done);
        }
    }
}
