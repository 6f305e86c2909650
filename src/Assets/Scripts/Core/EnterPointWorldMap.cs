/*
 * Prepares the world map scene when its entry object wakes. It resets the time scale, initializes
 * the object manager and the frame scheduler, then asks PartyData to load. Only inside the load
 * callback does it start the map, path, zone, icon, view, transport, crowd and inflector
 * controllers, the windows and HUD, resolution scaling, tips, music and day events. It ends by
 * fading out the screen shadow. OnDestroy kills all HOTween tweens and calls Destruct on the
 * controllers that expose it.
 */
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.WorldMap;
using Holoville.HOTween;
using UnityEngine;
using Levels = Assets.Scripts.Controllers.Game.LevelManager.Levels;

namespace Assets.Scripts.Core
{
    public class EnterPointWorldMap : MonoBehaviour {
        public Levels Level;
        public bool TouchControll;
        public bool Vibration;

        /// <summary>
        /// Static and shared across scenes; Awake forces it to false outside the editor, so it can
        /// only stay true in editor play mode.
        /// </summary>
        public static bool LogNpc;
        public static bool appIsInit;
        public Vector2 ScreenOverride = new Vector2(1280, 720);
        public bool Override = true;
        private bool _needRescan = true;

        public string GetLocalisationString() {
            return string.Empty;
        }

        void Awake()
        {
            // Restores normal speed in case an earlier scene changed it, since deltaTime-based
            // scheduling and tweens scale with it.
            Time.timeScale = 1f;
            if (!Application.isEditor)
                LogNpc = false;

            // Runs before FrameCreator.Init, which uses GOManager.SetParent to attach its driver
            // object.
            GameObjectManager.GOManager.Init();
            FrameCreator.Init();

            GameController.Instance.IsWorkshopPlayMode = false;

            // Everything in this delegate waits for party data to load, so no map controller is
            // set up until the callback runs.
            PartyData.Load(
                delegate
                {
                    Controllers.AnalyticsController.AnalyticsController.AddCategoryEvent("Tutorial", "LoadScene", "WorldMap");
                    DataBaseSyncController.InitDataBasePath();
                    BrisaZoMap.Init();
                    PathMapController.Instance.Init();
                    MapZoneController.Init();
                    WorldIconController.Instance.Init();
                    MapViewController.Instance.Init();

                    TransportController.Instance.Init();
                    WindowsController.InitWorldMap();
                    MapCrowdController.Init();
                    WindowsController.Instance.GameHUDWindow.SwitcherMailLikes(true);
                    WindowsController.Instance.GameHUDWindow.SwitcherInfoEarth(true);
                    MapInflectorController.Init();
                    // The scene type is assigned before ResolutionController.Init and the NGUI
                    // rescale that follow it.
                    ResolutionController.sceneType = ResolutionController.SceneTypeE.WorldMap;
                    ResolutionController.Init();
                    ResolutionController.ChangeScaleNgui(true);
                    TipController.Init();

                    // Clears whatever music channel is still playing from the previous scene so
                    // the map track does not overlap it.
                    AudioController.Instance.StopAllAudio(AudioController.ChannelTypeE.Music);
                    AudioController.Instance.PlayAudio("TycoonMap1", true, false, true, true);
                    DayEventsController.Instance.Init();
                    DayEventsController.RefreshDayEvents(false);
                    // Passes WindowsController.CheckTutorialPlay as the fade's callback.
                    ShadowNguiController.FadeOut(ShadowNguiController.FADE_OUT_SPEED, WindowsController.CheckTutorialPlay);
                }, true);
        }

        private void OnDestroy()
        {
            // Stops every active HOTween tween, so no tween keeps acting on objects being torn
            // down with this scene.
            HOTween.Kill();

            PathMapController.Instance.Destruct();
            WorldIconController.Instance.Destruct();
            MapInflectorController.Destruct();
            MapCrowdController.Destruct();
            MapViewController.Instance.Destruct();
            TransportController.Instance.Destruct();
        }
    }
}
