/*
 * Static screen metrics that Init fills in, from either the given size or the current screen,
 * using the tk2d camera's position and pixels per meter to find the visible bounds. The current
 * width picks a display type. Mult, FloatMult, GetMaxWidth and GetMaxHeight map that type to the
 * scale factors 1, 1.5 and 2 and to reference sizes. SetOverride can force the type, and by
 * default the override is on with FullHd. The bounds stay at their last computed values until Init
 * is called again.
 */
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Core.DisplayManager
{
    public static class DisplayController
    {
        static tk2dCamera camera;

        public enum DisplayType { Normal, FullHd, Retina };

        public static DisplayType CurrentDisplayType = DisplayType.Normal;

        /// <summary>
        /// With these defaults, every Init ends with CurrentDisplayType set to FullHd, whatever the
        /// width, until SetOverride turns the override off.
        /// </summary>
        static bool _overrideDisplay = true;
        static DisplayType _overrideDisplayType = DisplayType.FullHd;

        public static void SetOverride(bool overrideDisplay, DisplayType currentDisplayType)
        {
            _overrideDisplay = overrideDisplay;
            _overrideDisplayType = currentDisplayType;
        }

        static int _maxNativeWidth = 1280;
        static int _maxNativeHeight = 800;

        static int _currentWidth = 0, _currentHeight = 0;

        static int _minX = 0, _minY = 0;
        static int _maxX = 0, _maxY = 0;

        static int _centerX = 0, _centerY = 0;

        /// <summary>
        /// Until Init runs, Width and Height return the screen size read when the class was first
        /// used.
        /// </summary>
        static int _width = Screen.width, _height = Screen.height;

        static bool _isOverride = false;
        static bool _isRetina = false;

        /// <summary>
        /// Without overrideDisplay, the camera from an earlier call is reused, or looked up when none
        /// is set yet.
        /// </summary>
        public static void Init(bool overrideDisplay = false, int width = 2048, int height = 1536, float zoom = 1)
        {
            // The given size is used, and the camera is looked up afresh: first the main camera's
            // tk2dCamera, then the object tagged tk2dCamera. The zoom factor is applied only in
            // this branch.
            if (overrideDisplay)
            {
                _currentWidth = width;
                _currentHeight = height;

                camera = null;
                if (UnityEngine.Camera.main != null)
                {
                    camera = UnityEngine.Camera.main.GetComponent<tk2dCamera>();
                }

                if (camera == null)
                {
                    camera = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>();
                }

                camera.ZoomFactor = zoom;
            }
            else
            {
                _currentHeight = Screen.height;
                _currentWidth = Screen.width;

                if (camera == null && UnityEngine.Camera.main != null)
                {
                    camera = UnityEngine.Camera.main.GetComponent<tk2dCamera>();
                }

                if (camera == null)
                {
                    camera = GameObject.FindGameObjectWithTag("tk2dCamera").GetComponent<tk2dCamera>();
                }
            }

            // Uses its own 1600 cutoff, apart from the display type thresholds below.
            _isRetina = _currentWidth > 1600;

            CurrentDisplayType = DisplayType.Normal;
            // For example, 1920 gives FullHd, 2048 gives Retina, and exactly 2000 falls through to
            // Normal.
            if (_currentWidth > 1500 && _currentWidth < 2000)
            {
                CurrentDisplayType = DisplayType.FullHd;
            }
            else if (_currentWidth > 2000)
            {
                CurrentDisplayType = DisplayType.Retina;
            }

            if (_overrideDisplay)
            {
                CurrentDisplayType = _overrideDisplayType;
            }

            int xOffset = 0;
            int yOffset = 0;

            // Only Normal displays wider than 1280 get a side offset; on a 1440-wide screen
            // xOffset is ceil(160 / 2) = 80.
            if (NeedVerticalLines())
            {
                xOffset = Mathf.CeilToInt((Screen.width - 1280) / 2f);
            }

            _centerX = _currentWidth / 2;
            _centerY = _currentHeight / 2;

            // The left edge is the camera x minus half the screen in world units. With the camera
            // at x 640, a 1280 screen and 2 pixels per meter, minX is ceil(640 - 320) = 320, plus
            // xOffset.
            _minX = xOffset + Mathf.CeilToInt(camera.transform.position.x - (Screen.width / (2 * camera.CameraSettings.orthographicPixelsPerMeter)));
            _minY = Mathf.CeilToInt(camera.transform.position.y - (Screen.height / (2 * camera.CameraSettings.orthographicPixelsPerMeter)));

            // These read _minX and _minY as recalculated above.
            _maxX = _currentWidth - _minX;
            // Mirrors the edges about the middle of the current size. Continuing the example, maxX
            // is 1280 - 320 = 960 and Width is 640.
            _maxY = _currentHeight - _minY;

            _isOverride = _minX != 0 || _minY != 0;

            _width = _maxX - _minX;
            _height = _maxY - _minY;

            _isOverride = false;
        }

        /// <summary>
        /// Scales value by origScreen / currScreen, and returns 0 when currScreen is 0; 100 with
        /// 1280 and 640 gives 200.
        /// </summary>
        public static float ValueToScreen(float value, int origScreen, int currScreen)
        {
            float result = 0;
            if (currScreen == 0) return result;

            result = value * ((float) origScreen/ (float)currScreen);

            return result;
        }

        public static int MinX
        {
            get { return _minX; }
        }

        public static int MinY
        {
            get { return _minY; }
        }

        public static int MaxX
        {
            get { return _maxX; }
        }

        public static int MaxY
        {
            get { return _maxY; }
        }

        public static int CenterX
        {
            get { return _centerX; }
        }

        public static int CenterY
        {
            get { return _centerY; }
        }

        public static bool IsOverride
        {
            get { return _isOverride; }
        }

        public static int Width
        {
            get { return _width; }
        }

        public static int Height
        {
            get { return _height; }
        }

        /// <summary>
        /// Rounds up after scaling: 10.2 on FullHd becomes ceil(15.3) = 16, and fractions round up
        /// on Normal too.
        /// </summary>
        public static int Mult(float value)
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return Mathf.CeilToInt(value * 1.5f);
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return Mathf.CeilToInt(value * 2f);
            }
            else
            {
                return Mathf.CeilToInt(value);
            }
        }

        public static float FloatMult(float value)
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return value * 1.5f;
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return value * 2f;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// The reference size is 1280 by 800 multiplied by the same factor Mult uses, which gives
        /// 1920 by 1200 for FullHd and 2560 by 1600 for Retina.
        /// </summary>
        public static int GetMaxWidth()
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return 1920;
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return 2560;
            }
            else
            {
                return 1280;
            }
        }

        public static int GetMaxHeight()
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return 1200;
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return 1600;
            }
            else
            {
                return 800;
            }
        }

        /// <summary>
        /// Reads the live screen width, so after a resize it can disagree with the values Init
        /// computed.
        /// </summary>
        public static bool NeedVerticalLines()
        {
            return CurrentDisplayType == DisplayType.Normal && Screen.width > 1280;
        }
    }
}
