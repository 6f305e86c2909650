using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Cutscenes of the title options: Play runs the cutscene scene (which comes back to this menu),
	/// Back returns to the options menu.
	/// </summary>
	public class CutscenesMenu : ControlsMenu
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "CutscenesMenu");
		}

		protected override void CreateButtons()
		{
			GestureButton button = new GestureButton(_menuButtonsGO[0], () => GameController.Instance.CutsceneFromMenu());
			button.SetLabel(Lang.Transl("Play").ToUpper());
			button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
			_menuButtons.Add(button);

			AddBackButton(1);

			buttonsCreated = true;
		}
	}
}
