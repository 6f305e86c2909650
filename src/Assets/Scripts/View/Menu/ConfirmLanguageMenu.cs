/*
 * Builds the two buttons of the language confirmation popup and takes menu input each time it
 * shows. Each button only forwards to the title screen's language popup, which decides what Cancel
 * and Save do.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Buttons of the language confirmation popup: Cancel goes back to the languages menu, Save
	/// applies the chosen language.
	/// </summary>
	public class ConfirmLanguageMenu : MenuContext
	{
		public override void PreInit()
		{
			// Its layout comes from the TitleScreenQuitMenu prefab, so that prefab must hold at
			// least two button objects for indices 0 and 1.
			SetBundlPrefab("menu", "TitleScreenQuitMenu");
		}

		protected override void CreateButtons()
		{
			// Cancel fills the back slot and Save fills the forward slot, so the back and forward
			// inputs act on them as a click would.
			_backButton = new GestureButton(_menuButtonsGO[0], () => TitleScrn.changeLanguagePopUp.OnClickCancel());
			_backButton.SetLabel(Lang.Transl("Cancel").ToUpper());
			_backButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_backButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_backButton);

			_forvardButton = new GestureButton(_menuButtonsGO[1], () => TitleScrn.changeLanguagePopUp.Save());
			_forvardButton.SetLabel(Lang.Transl("Save").ToUpper());
			_forvardButton.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			_forvardButton.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(_forvardButton);

			buttonsCreated = true;
			UpdateMenu();
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}

			// Input is taken again on every show, even when the buttons already exist.
			MenuInputManager.Instance.SetMenuContext(this);
		}
	}
}
