/*
 * Runs the Cancel/Save popup for the Twitch settings on the title screen. OnShow builds the two
 * buttons once and then takes menu input. OnHide gives input back to the title screen's options
 * menu. Cancel hides both this menu and the Twitch config popup. Save stores the input field
 * contents through TwitchConfigInputField.Save and then hides the popup.
 */
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.View.Windows;
using Assets.Scripts.Core.Localization;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class TwitchConfigMenu : MenuContext
	{

		public override void PreInit()
		{
			// Uses the TitleScreenQuitMenu prefab from the menu bundle rather than a prefab named
			// after this menu.
			SetBundlPrefab("menu", "TitleScreenQuitMenu");
		}


		protected override void CreateButtons()
		{

			_backButton = new GestureButton(_menuButtonsGO[0], () => OnClickButton0());
			_backButton.SetLabel(Lang.Transl("Cancel").ToUpper());
			_backButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_backButton);

			_forvardButton = new GestureButton(_menuButtonsGO[1], () => OnClickButton1());
			_forvardButton.SetLabel(Lang.Transl("Save").ToUpper());
			_forvardButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_forvardButton);

			// This flag lets OnShow skip CreateButtons on later shows, so a second set of buttons
			// is never added to _menuButtons.
			buttonsCreated = true;
			UpdateMenu();
		}


		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();			
			}

			MenuInputManager.Instance.SetMenuContext(this);
		}


		protected override void OnHide()
		{
			MenuInputManager.Instance.SetMenuContext(TitleScrn.optionsMenu);
		}


		private void OnClickButton0()
		{
			Hide();
			TitleScrn.twitchConfigPopup.Hide();
		}


		private void OnClickButton1()
		{
			// Save runs before the popup hides. Unlike Cancel, this handler does not call this
			// menu's own Hide.
			TwitchConfigInputField.Save();
			TitleScrn.twitchConfigPopup.Hide();
		}
	}
}
