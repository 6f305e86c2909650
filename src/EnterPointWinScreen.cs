/*
 * Sets up the win screen scene on Awake. It resets time scale, shows a GameShadow, creates the win
 * window and hides every other window, switches the music to the win track and fades out the
 * screen shadow. It then starts the window's delayed playback with an empty callback and
 * configures resolution scaling for the win screen scene type. On destroy it kills all HOTween
 * tweens.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Workshop;
using Holoville.HOTween;
using UnityEngine;
using Levels = Assets.Scripts.Controllers.Game.LevelManager.Levels;

public class EnterPointWinScreen : MonoBehaviour {
	public Levels Level;
	public bool TouchControll;
	public bool Vibration;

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
		Time.timeScale = 1;
		if (!Application.isEditor)
			LogNpc = false;

		var gameShadow = new App.View.Interface.GameShadow();
		gameShadow.Init(0);
		// Shows the shadow before any window is created; the fade-out below then runs with no
		// completion callback.
		gameShadow.ShowIn();

        WindowsController.InitWinWindow();
		WindowsController.HideAllExceptWindow(WindowsController.WindowTidE.WinScreenWindow);
		AudioController.Instance.StopAllAudio(AudioController.ChannelTypeE.Music);
        AudioController.Instance.PlayAudio("TycoonMap2", true, false, true, true);
        ShadowNguiController.FadeOut(ShadowNguiController.FADE_OUT_SPEED, null);
        WindowsController.Instance.WinScreenWindow.PlayDelay(32, delegate { });

		// Resolution setup runs after the window exists and is hidden-filtered, so the NGUI
		// rescale covers it.
		ResolutionController.sceneType = ResolutionController.SceneTypeE.WinScreen;
		ResolutionController.Init();
		ResolutionController.ChangeScaleNgui(true);
	}
	
	private void OnDestroy () {
		HOTween.Kill();
	}
}
