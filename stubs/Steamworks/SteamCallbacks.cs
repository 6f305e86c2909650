// Stand-in for the Steam client (Steamworks): Callback<T> / CallResult<T>, delivered on SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>Queue of results posted by the stand-in's calls; SteamAPI.RunCallbacks delivers them in order.</summary>
    internal static class CallbackQueue
    {
        private static readonly List<Action> s_pending = new List<Action>();
        private static ulong s_nextCall = 1;

        /// <summary>Queues the result of an asynchronous call and returns the call's handle.</summary>
        internal static SteamAPICall_t PostResult<T>(T result)
        {
            var call = new SteamAPICall_t(s_nextCall++);
            lock (s_pending) s_pending.Add(() => CallResult<T>.Deliver(call, result));
            return call;
        }

        /// <summary>Queues a broadcast for every registered Callback&lt;T&gt;.</summary>
        internal static void Post<T>(T value)
        {
            lock (s_pending) s_pending.Add(() => Callback<T>.Deliver(value));
        }

        internal static void Run()
        {
            Action[] now;
            lock (s_pending) { now = s_pending.ToArray(); s_pending.Clear(); }
            foreach (Action deliver in now) deliver();
        }

        internal static void Clear()
        {
            lock (s_pending) s_pending.Clear();
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private static readonly List<Callback<T>> s_registered = new List<Callback<T>>();
        private readonly DispatchDelegate m_Func;

        private Callback(DispatchDelegate func) { m_Func = func; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            // A Callback stays registered for as long as the program runs; in Steamworks.NET a
            // callback can be unregistered or disposed to stop it.
            lock (s_registered) s_registered.Add(callback);
            return callback;
        }

        internal static void Deliver(T value)
        {
            Callback<T>[] now;
            lock (s_registered) now = s_registered.ToArray();
            foreach (Callback<T> callback in now)
                if (callback.m_Func != null) callback.m_Func(value);
        }
    }

    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private static readonly Dictionary<ulong, CallResult<T>> s_waiting = new Dictionary<ulong, CallResult<T>>();
        private APIDispatchDelegate m_Func;
        private SteamAPICall_t m_hAPICall = SteamAPICall_t.Invalid;

        private CallResult(APIDispatchDelegate func) { m_Func = func; }

        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T>(func);
        }

        /// <summary>Waits for the given call; a newer Set replaces the call waited for.</summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) m_Func = func;
            m_hAPICall = hAPICall;
            if (hAPICall == SteamAPICall_t.Invalid) return;
            lock (s_waiting) s_waiting[hAPICall.m_SteamAPICall] = this;
        }

        internal static void Deliver(SteamAPICall_t call, T result)
        {
            CallResult<T> waiting;
            lock (s_waiting)
            {
                if (!s_waiting.TryGetValue(call.m_SteamAPICall, out waiting)) return;
                s_waiting.Remove(call.m_SteamAPICall);
            }
            if (waiting.m_hAPICall != call) return;
            waiting.m_hAPICall = SteamAPICall_t.Invalid;
            // bIOFailure is always false here; in Steamworks.NET it is true when the call could
            // not complete.
            if (waiting.m_Func != null) waiting.m_Func(result, false);
        }
    }
}
