/*
 * Keeps the NGUI and tk2d cameras fitted to the current screen size through one static instance.
 * Init caches the roots and cameras it finds by tag or name, then registers a late-update callback
 * that runs ChangeScaleNgui every frame. ChangeScaleNgui acts only when the screen size has
 * changed or force is set. It then rescales both the main and shadow NGUI roots and, on the world
 * map without scaling, letterboxes the tk2d camera. The static IsScalling flag and sceneType
 * choose between these behaviours.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	public class ResolutionController
	{
		private static readonly ResolutionController _instance = new ResolutionController();
		
		private tk2dCamera _tk2dCamera;
		private tk2dCamera _tk2dGuiCamera;

		private Camera	   _discoBallCamera;

		private GameObject _nguiRootTwitch;
		private UISprite   _twitchVertical;

		private UIRoot     _nguiRoot;
		private Camera     _nguiCamera;

		private int        _width;
		private int        _height;

		/// <summary>
		/// When true, the roots keep a fixed width and are stretched vertically; when false, NGUI
		/// fits by aspect ratio and the black panel is shown.
		/// </summary>
		public static bool IsScalling = true;
		private GameObject _black;

		private SceneTypeE _sceneType;
		private bool       isInit;

	    public static ResolutionController Instance
		{
			get { return _instance; }
		}

		public static SceneTypeE sceneType
		{
			get { return _instance._sceneType; }
			set
			{
				_instance._sceneType = value;
			}
		}

		public enum SceneTypeE
		{
			WorldMap,
			Game,
			WinScreen,
			MainMenu
		}

		public static void Init()
		{
            var nguiRootGO = GameObject.FindGameObjectWithTag("NguiRoot");
		    _instance._nguiRoot = nguiRootGO.GetComponent<UIRoot>();
		    _instance._nguiCamera = nguiRootGO.GetComponentInChildren<Camera>();
			var tk2dCameraGO = GameObject.FindGameObjectWithTag("tk2dCamera");
			var discoBallCameraO = GameObject.FindGameObjectWithTag("DiscoBallCamera");
			if (discoBallCameraO != null)
			{
				_instance._discoBallCamera = discoBallCameraO.GetComponent<Camera>();
			}
			var blackPanel = GOManager.GetChildByName(nguiRootGO, "BlackPanel");
			_instance._black = GOManager.GetChildByName(blackPanel, "Black");
			if (tk2dCameraGO != null)
			{
                _instance._tk2dCamera = tk2dCameraGO.GetComponent<tk2dCamera>();
			}

			var tk2dGuiCameraGO = GameObject.Find("tk2dGuiCamera");
			if (tk2dGuiCameraGO != null)
			{
				_instance._tk2dGuiCamera = tk2dGuiCameraGO.GetComponent<tk2dCamera>();
			}
		    // The delegate is created only once, so calling Init again registers the same delegate
		    // rather than a new closure.
		    if (axi == null)
		    {
		        axi = delegate
		            {
		                ChangeScaleNgui();
		            };
		    }

		    FrameCreator.AddLateUpdate(axi, 0, false);
			_instance.isInit=true;
		}

	    private static Action axi;

	    private void ScaleRoot(bool value)
		{
			_instance.ScaleRoot(value, _instance._nguiRoot);
			_instance.ScaleRoot(value, ShadowNguiController.GetRoot());
		}

		/// <summary>
		/// With value true, NGUI's automatic scaling is taken out: the root is fitted to width once
		/// and then disabled so it no longer rescales itself. Its y scale is then multiplied by the
		/// screen's height/width ratio divided by 0.5625 (16:9). At 1920x1080 that factor is 1; at
		/// 1024x768 it is 0.75/0.5625 ≈ 1.33.
		/// </summary>
		private void ScaleRoot(bool value, UIRoot root)
		{
			if (_instance._black != null)
			{
				_instance._black.gameObject.SetActive(!value);
			}
			var m = 16f/9;
		    if (value)
		    {
		        root.fitWidth = true;
		        root.fitHeight = false;
				root.UpdateScale(true);
			    root.enabled = false;

			    const float mobileRelation = 0.5625f;
			    var targetRelation = _instance._height/(float)_instance._width;
			    var rel = targetRelation/mobileRelation;

			    var localScale = root.gameObject.transform.localScale;
			    localScale.y *= rel;
			    root.gameObject.transform.localScale = localScale;
		    }
		    else
		    {
			    root.enabled = true;
		        // Screens wider than 16:9 fit by height; narrower or exactly 16:9 screens fit by
		        // width.
		        if (((float) Screen.width/Screen.height) > m)
		        {
		            root.fitWidth = false;
		            root.fitHeight = true;
		        }
		        else
		        {
		            root.fitWidth = true;
		            root.fitHeight = false;
		        }
				
		        root.UpdateScale(true);
		    }
		}

		public static bool IsInit()
		{
			return _instance.isInit;
		}

		public static Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			if (_instance._nguiCamera != null)
			{
				return _instance._nguiCamera.ScreenToWorldPoint(screen);
			}
			// Falls back to finding the NGUI camera under the tagged root and caches it for later
			// calls.
			var nguiRootGO = GameObject.FindGameObjectWithTag("NguiRoot");
			_instance._nguiCamera = nguiRootGO.GetComponentInChildren<Camera>();

			return _instance._nguiCamera.ScreenToWorldPoint(screen);
		}

		public static void ChangeScaleNgui(bool force=false)
		{
			int currentWidth = Screen.width;
			int currentHeight = Screen.height;
			// The cached size keeps the per-frame call cheap; force rescales even when the size is
			// unchanged.
			if (currentWidth == _instance._width && currentHeight == _instance._height && !force)
			{
				return;
			}

            MapViewController.UpdateResolution();

			_instance._width = currentWidth;
			_instance._height = currentHeight;

			_instance.ScaleRoot(IsScalling);

			const float mobileRelation = 0.5625f;

			// The tk2d viewport height is the share of the screen that a full-width 16:9 area
			// would take. At 1920x1200: round(0.5625*1920) = 1080 and rel = 1080/1200 = 0.9, so
			// the rect starts at y 0.05 with height 0.9, centred vertically.
			var width = Mathf.RoundToInt(mobileRelation*_instance._width);
			var rel = width/(float)_instance._height;

			if (_instance._sceneType == SceneTypeE.WorldMap &&
			    !IsScalling)
			{
				_instance._tk2dCamera.CameraSettings.rect = new Rect(0, (1f - rel)*0.5f, 1, rel);
				_instance._tk2dCamera.GetComponent<Camera>().rect=new Rect(0, (1f - rel) * 0.5f, 1, rel);
			}
		}
	}
}
