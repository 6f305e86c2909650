// Stand-in for the Unity engine (UnityEngine): Input, holding what the host or a test sets; the per-frame
// "down"/"up" flags last for the frame that follows the change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<int> mHeld = new HashSet<int>(), mDown = new HashSet<int>(), mUp = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) { if (held.Add(key)) down.Add(key); }
            else if (held.Remove(key)) up.Add(key);
        }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) { if (mHeld.Add(button)) mDown.Add(button); }
            else if (mHeld.Remove(button)) mUp.Add(button);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// An unknown key name maps to KeyCode.None here and reads as not pressed, while Unity
        /// throws an ArgumentException.
        /// </summary>
        static KeyCode Code(string name) { KeyCode k; return Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None; }
        public static bool GetKey(string name) { return GetKey(Code(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Code(name)); }

        public static bool GetMouseButton(int button) { return mHeld.Contains(button) || mDown.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return mUp.Contains(button); }

        /// <summary>
        /// No member here adds to axes, so every axis reads 0, where Unity throws for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static bool anyKey { get { return held.Count + down.Count + mHeld.Count + mDown.Count > 0; } }

        internal static void EndFrame() { down.Clear(); up.Clear(); mDown.Clear(); mUp.Clear(); }
        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            mHeld.Clear();
            axes.Clear();
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
