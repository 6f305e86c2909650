/*
 * Builds and runs the video and audio options page. It has five rows (resolution, fullscreen,
 * music, sound and voiceover), each backed by a submenu on the same GameObject, plus a Back
 * button. Clicking a row moves menu input to that row's submenu and selects its buttons. Back
 * hides this page and shows the options menu again. CreateButtons runs once, guarded by
 * buttonsCreated, and also starts the pick-object sign animation on two info signs. Each show
 * takes menu input, refreshes the rows and selects the first active one.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Game;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class VideoAndAudioMenu : MenuContext
	{
		/// <summary>
		/// The submenus are kept in fields so the row click handlers can hand input to them by
		/// name. Each one is also added to _submenuList.
		/// </summary>
		private SubmenuContext video;
		private SubmenuContext videoFullscreen;
		private SubmenuContext music;
		private SubmenuContext sound;
		private SubmenuContext voiceover;


		public override void PreInit()
		{
			SetBundlPrefab("menu", "VideoAudioOptions");
		}


		protected override void OnShow()
		{
			UnityEngine.Debug.Log("VideoAndAudioMenu::OnShow");
			if (!buttonsCreated)
			{
				CreateButtons();
			}

			// On each show, input moves to this page first, then the rows refresh, then the first
			// active row is selected.
			MenuInputManager.Instance.SetMenuContext(this);
			UpdateMenu();
			SelectFirstActive();
		}


		protected override void CreateButtons()
		{
			// Rows follow _menuButtonsGO indices 0 to 4. Each row's click handler is passed as the
			// third constructor argument, after a null. The Back button at index 5 takes its
			// handler as the second argument instead.
			video = new VideoResolutionSubmenu(_menuButtonsGO[0]);
			_submenuList.Add(video);
			GestureButton gb0 = new GestureButton(_menuButtonsGO[0], null, () => OnClickResolution());
			gb0.SetLabel(Lang.Transl("RESOLUTION").ToUpper());
			gb0.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(gb0);

			videoFullscreen = new VideoFullscreenSubmenu(_menuButtonsGO[1]);
			_submenuList.Add(videoFullscreen);
			GestureButton gb1 = new GestureButton(_menuButtonsGO[1], null, () => OnClickFullscreen());
			gb1.SetLabel(Lang.Transl("FULLSCREEN").ToUpper());
			gb1.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(gb1);

			music = new MusicSubmenu(_menuButtonsGO[2]);
			_submenuList.Add(music);
			GestureButton gb2 = new GestureButton(_menuButtonsGO[2], null, () => OnClickMusicOption());
			gb2.SetLabel(Lang.Transl("Music").ToUpper());
			gb2.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(gb2);

			sound = new SoundSubmenu(_menuButtonsGO[3]);
			_submenuList.Add(sound);
			GestureButton gb3 = new GestureButton(_menuButtonsGO[3], null, () => OnClickSoundOption());
			gb3.SetLabel(Lang.Transl("Audio Options").ToUpper());
			gb3.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(gb3);

			voiceover = new VoiceoverSubmenu(_menuButtonsGO[4]);
			_submenuList.Add(voiceover);
			GestureButton gb4 = new GestureButton(_menuButtonsGO[4], null, () => OnClickVoiceover());
			gb4.SetLabel(Lang.Transl("Voiceover").ToUpper());
			gb4.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(gb4);

			GestureButton backButton = new GestureButton(_menuButtonsGO[5], () => OnClickBack());
			backButton.SetLabel(Lang.Transl("Back").ToUpper());
			backButton.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(backButton);
			// Back is kept in _backButton as well as in _menuButtons.
			_backButton = backButton;


			// Walks the child path Menu, InfoSigns, InfoSignSelect, UObjSign under _clip to reach
			// the sign's tk2d sprite animator. It then plays the clip named by the current
			// pick-object button sign.
			UnityEngine.GameObject go = GOManager.GetChildByName(_clip, "Menu");
			UnityEngine.GameObject go1 = GOManager.GetChildByName(go, "InfoSigns");
			UnityEngine.GameObject go2 = GOManager.GetChildByName(go1, "InfoSignSelect");
			tk2dSpriteAnimator animator = GOManager.GetChildByName(go2, "UObjSign").GetComponent<tk2dSpriteAnimator>();
			animator.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

			{
				// The back sign sits next to the select sign under InfoSigns and plays the same
				// pick-object sign clip.
				UnityEngine.GameObject go3 = GOManager.GetChildByName(go1, "InfoSignBack");
				{
					tk2dSpriteAnimator animator2 = GOManager.GetChildByName(go3, "UObjSign").GetComponent<tk2dSpriteAnimator>();
					animator2.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

					buttonsCreated = true;

					// Once the page is built, every submenu has its buttons selected. The row
					// click handlers select them again when input moves to one submenu.
					_submenuList.ForEach(e => e.SelectButtons());
				}
			}
		}


		private void OnClickControls()
		{
			TitleScrn.controlsMenu.Show();
			TitleScrn.optionsMenu.Hide();
		}


		private void OnClickGameOptions()
		{
			
		}


		private void OnClickVideoOptions()
		{
			
		}


		private void OnClickAudioOptions()
		{
			
		}


		private void OnClickTwitchConfig()
		{
			TitleScrn.twitchConfigPopup.Show();
		}


		private void OnClickCredits()
		{
			TitleScrn.creditsMenu.Show();
			TitleScrn.optionsMenu.Hide();
		}


		/// <summary>
		/// Leaves this page for the title screen's options menu.
		/// </summary>
		private void OnClickBack()
		{
			TitleScrn.videoAudioOptionsMenu.Hide();
			TitleScrn.optionsMenu.Show();
		}


		void DeselectButtons()
		{
			_submenuList.ForEach(e => e.DeselectButtons());
		}


		/// <summary>
		/// Each row handler sets the submenu as the input context first and then selects its
		/// buttons. The other four handlers below follow the same order.
		/// </summary>
		private void OnClickResolution()
		{
			MenuInputManager.Instance.SetSubmenuContext(video);
			video.SelectButtons();
		}

		private void OnClickFullscreen()
		{
			MenuInputManager.Instance.SetSubmenuContext(videoFullscreen);
			videoFullscreen.SelectButtons();
		}

		private void OnClickMusicOption()
		{
			MenuInputManager.Instance.SetSubmenuContext(music);
			music.SelectButtons();
		}

		private void OnClickSoundOption()
		{
			MenuInputManager.Instance.SetSubmenuContext(sound);
			sound.SelectButtons();
		}

		private void OnClickVoiceover()
		{
			MenuInputManager.Instance.SetSubmenuContext(voiceover);
			voiceover.SelectButtons();
		}
	}
}
