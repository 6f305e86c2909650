using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Skin choice of the board: one button per character, enabled when the save has it open.
	/// Highlighting one makes it the player type; choosing it starts the game. Back returns to the
	/// level list.
	/// </summary>
	public class BoardItemsMenu : MenuContext
	{
		public override void PreInit()
		{
			SetBundlPrefab("menu", "BoardItemsMenu");
		}

		/// <summary>
		/// The translated name of the chosen player type.
		/// </summary>
		public string GetDescritionFromPlayerType()
		{
			return Lang.Transl(GameController.CurrentPlayerType.ToString()).ToUpper();
		}

		protected override void CreateButtons()
		{
			SaveGameData save = SaveGameController.Instance.GetSaveGameData();
			var types = (NpcStatusData.PlayerTypeE[])System.Enum.GetValues(typeof(NpcStatusData.PlayerTypeE));
			for (int i = 0; i < types.Length && i < _menuButtonsGO.Count - 1; i++)
			{
				NpcStatusData.PlayerTypeE type = types[i];
				GestureButton button = new GestureButton(_menuButtonsGO[i], OnClickPlay, () => GameController.CurrentPlayerType = type);
				button.SetLabel(Lang.Transl(type.ToString()).ToUpper());
				button.SetActivate(save.IsOpenCharacter(type));
				if (button.Active)
					button.SetLabelColors(GuiTextGreen, GuiTextBlue);
				else
					button.SetLabelColors(GuiTextNA, GuiTextNABG);
				_menuButtons.Add(button);
			}

			_backButton = new GestureButton(_menuButtonsGO[_menuButtons.Count], OnClickBack);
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

			UpdateMenu();
		}

		private void OnClickPlay()
		{
			MenuInputManager.Instance.SetMenuContext(null);
			ShowScreen(ScreenType.GameScreen, null);
		}

		private void OnClickBack()
		{
			BoardScrn.DisableItemsContainer();
			MenuInputManager.Instance.SetMenuContext(BoardScrn.boardLevelsMenu);
			BoardScrn.boardLevelsMenu.SelectFirstActive();
		}
	}
}
