/*
 * Routes errors to caller-supplied handlers and forwards Unity log messages to an error server.
 * Init stores the warning and fatal callbacks and hooks HandleLog into Unity's log callback.
 * Warning and Fatal invoke those callbacks, and Fatal also sets a flag that IsFatal reports from
 * then on. Each log message is prefixed with device data and sent at most once per distinct text,
 * and only while the config flag allows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Errors
{
    public static class Error
    {
        private static bool _isFatal = false;
        private static Action<string> _onWarning = null;
        private static Action<string> _onFatal = null;
        /// <summary>
        /// Cached so that repeated Init calls register the same delegate instance instead of a new
        /// one each time.
        /// </summary>
        private static Application.LogCallback _logCallback;

        /// <summary>
        /// Full messages already sent, checked to skip duplicates. Nothing in this class clears it.
        /// </summary>
        private static List<string> _sendErrors = new List<string>();

        public static void Init(Action<string> onWarning, Action<string> onFatal)
        {
            _onWarning = onWarning;
            _onFatal = onFatal;

            if (_logCallback == null)
                _logCallback = HandleLog;
            Application.RegisterLogCallback(_logCallback);
        }

        private static void HandleLog(string condition, string stacktrace, LogType type)
        {
            // The key includes the stack trace and log type, so the same text logged from
            // different call sites counts as distinct and is sent again.
            string fullMessage = GetSystemInfo() + " " + condition + " " + stacktrace + " " + type;
            if (Assets.Scripts.Config.Config.IsLogError && !_sendErrors.Contains(fullMessage))
            {
                _sendErrors.Add(fullMessage);
                App.Server.ErrorServerRequest.Log(fullMessage);
            }
        }

        private static string GetSystemInfo()
        {
            return
                "Device id: "
                + SystemInfo.deviceUniqueIdentifier
                + "Platform: "
                + Application.platform
                + "OS: "
                + SystemInfo.operatingSystem
                + "Memory size: "
                + SystemInfo.systemMemorySize
                + "";
        }

        public static void Info(string message)
        {
        }

        public static void Warning(string message)
        {
            if (_onWarning != null)
                _onWarning(message);
        }

        public static void Fatal(string message)
        {
            UnityEngine.Debug.Log("Fatal error: " + message);
            // Sticky: nothing in this class resets it.
            _isFatal = true;

            if (_onFatal != null)
                _onFatal(message);
        }

        public static void Assert(bool condition, string message)
        {
            if (condition)
                return;

            Fatal(message);
        }

        public static bool IsFatal()
        {
            return _isFatal;
        }
    }
}
