using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Menu input of the workshop screen, whose lists are NGUI buttons: its Back button (the back
	/// input) returns to the title screen.
	/// </summary>
	public class WorkshopScreenMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "WorkshopScreenMenu");
		}

		protected override void CreateButtons()
		{
			_backButton = new GestureButton(_menuButtonsGO[0], OnClickBack);
			_backButton.SetLabel(Lang.Transl("Back").ToUpper());
			_backButton.SetLabelColors(GuiTextGreen, GuiTextBlue);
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
		}

		protected override void OnHide()
		{
			MenuInputManager.Instance.SetMenuContext(null);
		}

		private void OnClickBack()
		{
			Hide();
			ShowScreen(ScreenType.TitleScreen, null);
		}
	}
}
