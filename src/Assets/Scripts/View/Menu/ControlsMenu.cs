using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Controls screen of the title options; its one button goes back to the options menu.
	/// </summary>
	public class ControlsMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "ControlsMenu");
		}

		protected override void CreateButtons()
		{
			_backButton = new GestureButton(_menuButtonsGO[0], OnClickBack);
			_backButton.SetLabel(Lang.Transl("Back").ToUpper());
			_backButton.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(_backButton);

			buttonsCreated = true;
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}

			MenuInputManager.Instance.SetMenuContext(this);
			UpdateMenu();
			SelectFirstActive();
		}

		private void OnClickBack()
		{
			Hide();
			TitleScrn.optionsMenu.Show();
			TitleScrn.optionsMenu.SelectFirstActive();
		}
	}
}
