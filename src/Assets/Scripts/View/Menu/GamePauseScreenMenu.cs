/*
 * Builds the pause screen's three buttons once, on the first show, and runs one of three actions:
 * Continue resumes through the static call on the pause screen, while Options and Quit go through
 * the screen given to SetParentScreen. That screen must therefore be set before either of those
 * two is clicked.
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
	/// Pause menu: Continue, Options and Quit. It has no back button, so the back input resumes
	/// the game through OnClickContinue.
	/// </summary>
	public class GamePauseScreenMenu : MenuContext
	{
		/// <summary>
		/// Options and Quit dereference this, so SetParentScreen has to run before they can be
		/// used.
		/// </summary>
		private GamePauseScreen _parentScreen;

		public override void PreInit()
		{
			SetBundlPrefab("menu", "GamePauseScreenMenu");
		}

		public void SetParentScreen(GamePauseScreen screen)
		{
			_parentScreen = screen;
		}

		/// <summary>
		/// Resumes the game by closing the pause screen.
		/// </summary>
		public static void OnClickContinue()
		{
			GamePauseScrn.Continue();
		}

		protected override void CreateButtons()
		{
			// The buttons take prefab slots 0, 1 and 2 in that order, so the prefab needs at least
			// three.
			GestureButton button = new GestureButton(_menuButtonsGO[0], OnClickContinue);
			button.SetLabel(Lang.Transl("Continue").ToUpper());
			button.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(button);

			button = new GestureButton(_menuButtonsGO[1], OnClickOptions);
			button.SetLabel(Lang.Transl("Options").ToUpper());
			button.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(button);

			button = new GestureButton(_menuButtonsGO[2], OnClickQuit);
			button.SetLabel(Lang.Transl("Quit").ToUpper());
			button.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(button);

			buttonsCreated = true;
			UpdateMenu();
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}
			// This runs on every show, so reopening the pause puts the highlight back on the first
			// enabled button.
			SelectFirstActive();
		}

		private void OnClickOptions()
		{
			_parentScreen.ShowOptions();
		}

		private void OnClickQuit()
		{
			_parentScreen.quitPopUp.Show();
		}
	}
}
