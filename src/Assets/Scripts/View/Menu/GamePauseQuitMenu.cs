/*
 * Builds the three buttons of the pause screen's quit popup, each forwarding to the popup. It
 * takes menu input each time it shows.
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
	/// Buttons of the pause screen's quit popup: Cancel, Main menu and Desktop.
	/// </summary>
	public class GamePauseQuitMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "GamePauseQuitMenu");
		}

		protected override void CreateButtons()
		{
			// Cancel fills the back slot and Desktop the forward slot. Main menu can only be
			// reached by selecting it.
			_backButton = AddButton(0, "Cancel", () => GamePauseScrn.quitPopUp.Cancel());
			AddButton(1, "Main menu", () => GamePauseScrn.quitPopUp.QuitMainMenu());
			_forvardButton = AddButton(2, "Desktop", () => GamePauseScrn.quitPopUp.QuitDesktop());

			buttonsCreated = true;
			UpdateMenu();
		}

		/// <summary>
		/// Shared setup for all three buttons: a translated upper-case label, white text on the
		/// popup shadow color in both states, and the animation named after the input controller's
		/// pick-object sign.
		/// </summary>
		private GestureButton AddButton(int index, string label, System.Action onClick)
		{
			GestureButton button = new GestureButton(_menuButtonsGO[index], onClick);
			button.SetLabel(Lang.Transl(label).ToUpper());
			button.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			button.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
			button.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
			_menuButtons.Add(button);
			return button;
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}

			MenuInputManager.Instance.SetMenuContext(this);
		}
	}
}
