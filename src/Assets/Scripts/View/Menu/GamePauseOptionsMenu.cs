/*
 * Builds the pause screen's options list: three rows, each handing submenu input to its own
 * submenu when highlighted, followed by Back. Back drops the submenu context and closes the
 * options. This menu sets only the submenu context, never the menu context.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Options of the pause screen: music, sound and voiceover rows (each row owns a submenu on the
	/// same object, selected when the row is highlighted) and Back.
	/// </summary>
	public class GamePauseOptionsMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "GamePauseOptionsMenu");
		}

		protected override void CreateButtons()
		{
			// Each submenu is built on the same button object as its row, at indices 0 to 2.
			AddRow(new MusicSubmenu(_menuButtonsGO[0]), 0, "Music");
			AddRow(new SoundSubmenu(_menuButtonsGO[1]), 1, "Audio Options");
			AddRow(new VoiceoverSubmenu(_menuButtonsGO[2]), 2, "Voiceover");

			_backButton = new GestureButton(_menuButtonsGO[3], OnClickBack);
			_backButton.SetLabel(Lang.Transl("Back").ToUpper());
			_backButton.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(_backButton);

			buttonsCreated = true;
			// Every submenu runs SelectButtons once at creation, not only when its row is
			// highlighted.
			_submenuList.ForEach(e => e.SelectButtons());
		}

		private void AddRow(SubmenuContext submenu, int index, string label)
		{
			_submenuList.Add(submenu);
			// A row has no click action; it works only through its highlight callback.
			GestureButton button = new GestureButton(_menuButtonsGO[index], null, () =>
			{
				MenuInputManager.Instance.SetSubmenuContext(submenu);
				submenu.SelectButtons();
			});
			button.SetLabel(Lang.Transl(label).ToUpper());
			button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(button);
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}

			UpdateMenu();
		}

		private void OnClickBack()
		{
			// The submenu context is cleared first, so no submenu keeps input after the options
			// close.
			MenuInputManager.Instance.SetSubmenuContext(null);
			GamePauseScrn.HideOptions();
		}
	}
}
