using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Language choice of the title options. A chosen language waits for the confirmation popup:
	/// SaveAction applies it, ResetSaveAction drops it.
	/// </summary>
	public class LanguagesMenu : ControlsMenu
	{
		/// <summary>
		/// The codes the enter point knows, with the names shown on the buttons.
		/// </summary>
		private static readonly string[] Codes = { "en", "ru", "de", "ro" };
		private static readonly string[] Names = { "English", "Русский", "Deutsch", "Română" };

		private string _chosenLanguage;

		public override void PreInit()
		{
			SetBundlPrefab("menu", "LanguagesMenu");
		}

		protected override void CreateButtons()
		{
			for (int i = 0; i < Codes.Length; i++)
			{
				string code = Codes[i];
				GestureButton button = new GestureButton(_menuButtonsGO[i], () => OnClickLanguage(code));
				button.SetLabel(Names[i].ToUpper());
				button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
				_menuButtons.Add(button);
			}

			AddBackButton(Codes.Length);

			buttonsCreated = true;
		}

		public void SaveAction()
		{
			if (_chosenLanguage == null)
				return;
			GameOptionsController.Instance.Language = _chosenLanguage;
			GameOptionsController.Instance.SaveGameOptions();
			_chosenLanguage = null;
		}

		public void ResetSaveAction()
		{
			_chosenLanguage = null;
		}

		private void OnClickLanguage(string code)
		{
			_chosenLanguage = code;
			Hide();
			TitleScrn.changeLanguagePopUp.Show();
		}
	}
}
