// Stand-in for the Unity engine (UnityEngine): Debug, the log; it goes to Debug.Sink and to the log callbacks.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        // Where the log lines go (the console unless a host or a test points it elsewhere).
        public static Action<string> Sink = Console.WriteLine;
        [ThreadStatic] static bool inCallback;

        static string Str(object m) { return m == null ? "Null" : m.ToString(); }

        static void Emit(string message, string stackTrace, LogType type)
        {
            Action<string> sink = Sink;
            if (sink != null) sink(type == LogType.Log ? message : type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
            if (inCallback) return;
            inCallback = true;
            try { Application.Dispatch(message, stackTrace, type); }
            finally { inCallback = false; }
        }

        public static void Log(object message) { Emit(Str(message), "", LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Emit(Str(message), "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Emit(Str(message), "", LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { LogException(exception, exception.StackTrace ?? ""); }
        // With the stack to hand on (the frame loop hands on the script's own frames).
        internal static void LogException(Exception exception, string stackTrace)
        {
            Emit(exception.GetType().Name + ": " + exception.Message, stackTrace, LogType.Exception);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}
