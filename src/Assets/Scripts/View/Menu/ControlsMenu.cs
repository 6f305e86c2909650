using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Controls screen of the title options; its one button goes back to the options menu. The
	/// other pages of the options (credits, achievements, cutscenes, languages) show and go back
	/// the same way.
	/// </summary>
	public class ControlsMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "ControlsMenu");
		}

		protected override void CreateButtons()
		{
			AddBackButton(0);
			buttonsCreated = true;
		}

		/// <summary>
		/// The Back button of an options page, at that index of the page's buttons.
		/// </summary>
		protected void AddBackButton(int index)
		{
			_backButton = new GestureButton(_menuButtonsGO[index], OnClickBack);
			_backButton.SetLabel(Lang.Transl("Back").ToUpper());
			_backButton.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(_backButton);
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
