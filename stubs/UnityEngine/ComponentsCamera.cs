// Stand-in for the Unity engine (UnityEngine): Camera with real screen/world conversions, Screen, Cursor, QualitySettings, SystemInfo, Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        const float near = 0.3f;

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public Camera() { all.Add(this); }

        // The first enabled camera (of an active object) tagged MainCamera, else the first enabled one.
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                Camera first = null;
                foreach (var c in all)
                {
                    if (!c.enabled || c.gameObject == null || c.gameObject.asset || !c.gameObject.activeInHierarchy) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

        // Half extents of the view at a given distance along the view direction.
        void HalfView(float dist, out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : dist * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            hw = hh * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hw, hh;
            HalfView(l.z, out hw, out hh);
            if (hw == 0 || hh == 0) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3((l.x / hw + 1f) / 2f, (l.y / hh + 1f) / 2f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hw, hh;
            HalfView(position.z, out hw, out hh);
            var l = new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return ViewportToWorldPoint(new Vector3(p.width > 0 ? (position.x - p.x) / p.width : 0.5f, p.height > 0 ? (position.y - p.y) / p.height : 0.5f, position.z));
        }

        // From the near plane through the screen point, along the view direction (orthographic) or away from the eye (perspective).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(position.x, position.y, near));
            Vector3 dir = orthographic ? transform.rotation * new Vector3(0f, 0f, 1f) : a - transform.position;
            return new Ray(a, dir);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

        public static Resolution[] resolutions
        {
            get
            {
                return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width > 0) Screen.width = width;
            if (height > 0) Screen.height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        // No pointer is drawn here.
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class SystemInfo
    {
        // Stable for this machine: a SHA-1 of its name, written as 40 hex digits like Unity's.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    byte[] h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static string deviceModel { get { return System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString(); } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "Unknown"; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
