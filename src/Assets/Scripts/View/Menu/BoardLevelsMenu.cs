using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Level list of the board: one button per level of the save, enabled when the level is open.
	/// Highlighting a level shows its score and time; choosing it makes it the current level and
	/// moves on to the skin choice. Back returns to the title screen.
	/// </summary>
	public class BoardLevelsMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "BoardLevelsMenu");
		}

		protected override void CreateButtons()
		{
			SaveGameData save = SaveGameController.Instance.GetSaveGameData();
			int index = 0;
			foreach (SaveGameLevelData level in save.GetLevelPool())
			{
				if (index >= _menuButtonsGO.Count - 1)
					break;
				SaveGameLevelData data = level;
				GestureButton button = new GestureButton(_menuButtonsGO[index], () => OnClickLevel(data), () => Gui.BoardScrn.UpdateScoreAndTime(data.Score, data.Time));
				button.SetLabel((Lang.Transl("Level") + " " + data.LevelNumber).ToUpper());
				button.SetActivate(save.IsLevelOpen(data.LevelNumber));
				if (button.Active)
					button.SetLabelColors(GuiTextGreen, GuiTextBlue);
				else
					button.SetLabelColors(GuiTextNA, GuiTextNABG);
				_menuButtons.Add(button);
				index++;
			}

			_backButton = new GestureButton(_menuButtonsGO[index], OnClickBack);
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
			SelectFirstActive();
		}

		private void OnClickLevel(SaveGameLevelData level)
		{
			SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = level.LevelNumber;
			BoardScrn.SelectItemsMenu();
		}

		private void OnClickBack()
		{
			ShowScreen(ScreenType.TitleScreen, null);
		}
	}
}
