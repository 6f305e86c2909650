/*
 * Single-button menu on the win screen that continues the game when pressed. On the first show it
 * sets buttonsCreated and builds the button. Every show then refreshes the menu, takes input and
 * selects the first active button. A press hides the menu, clears the input context, stops the win
 * screen and calls WinScrn.OnContinue if it is set.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class WinScreenMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "WinScreenMenu");
		}


		protected override void OnShow()
        {
            if (!buttonsCreated)
            {
                buttonsCreated = true;
                CreateButtons();
            }

            UpdateMenu();
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

		private void CreateButtons()
		{

			GestureButton gestureButton = new GestureButton(_menuButtonsGO[0], () => OnClickBack());
			gestureButton.SetLabel(Lang.Transl(string.Empty).ToUpper());
			gestureButton.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(gestureButton);

			// The one button is also stored as _forvardButton.
			_forvardButton = gestureButton;
		}


		private void OnClickBack()
		{
			Hide();
			UnityEngine.Debug.Log("on WinScreenMenu");
			// Clears the menu context before WinScrn.StopAll and the continue callback run.
			MenuInputManager.Instance.SetMenuContext(null);
			WinScrn.StopAll();
			if (WinScrn.OnContinue != null)
				WinScrn.OnContinue();
		}
	}
}
