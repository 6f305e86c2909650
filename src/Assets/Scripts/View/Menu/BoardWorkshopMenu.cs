using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using static App.View.Gui;
using ButtonItem = App.View.Interface.WorkshopMainScreen.ButtonItem;

namespace Assets.Scripts.View.Menu
{
	/// <summary>
	/// Workshop corner of the board: the Play button (shown once a skin is being chosen) and the
	/// workshop level picked on the board, if any, which Play then starts instead of the level.
	/// </summary>
	public class BoardWorkshopMenu : MenuContext
	{
		public enum LevelsListType
		{
			TopLevels,
			SubscribedLevels,
			SuggestedLevels
		}

		private GestureButton _playButton;
		private ButtonItem _currentItem;

		public override void PreInit()
		{
			SetBundlPrefab("menu", "BoardWorkshopMenu");
		}

		protected override void CreateButtons()
		{
			_playButton = new GestureButton(_menuButtonsGO[0], OnClickPlay);
			_playButton.SetLabel(Lang.Transl("Play").ToUpper());
			_playButton.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(_playButton);
			_playButton.SetVisible(false);

			buttonsCreated = true;
			UpdateMenu();
		}

		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}
		}

		/// <summary>
		/// Play becomes the forward input of whatever menu is active.
		/// </summary>
		public void ShowPlayBtn()
		{
			_playButton.SetVisible(true);
			_forvardButton = _playButton;
		}

		public void HidePlayBtn()
		{
			_playButton.SetVisible(false);
			_forvardButton = null;
		}

		public void SetCurrentItem(ButtonItem item)
		{
			_currentItem = item;
		}

		public void CleanBoardWorkshopMenu()
		{
			_currentItem = null;
			HidePlayBtn();
		}

		/// <summary>
		/// Takes the new state of the item if it is the one picked here.
		/// </summary>
		public void RefreshBoardWorkshop(ButtonItem item)
		{
			if (_currentItem != null && _currentItem.publishedFileId == item.publishedFileId)
				_currentItem = item;
		}

		public void RefreshVoteState(ButtonItem item)
		{
			if (_currentItem == null || _currentItem == item || _currentItem.publishedFileId != item.publishedFileId)
				return;
			_currentItem.likeToggle.value = item.likeToggle.value;
			_currentItem.dislikeToggle.value = item.dislikeToggle.value;
		}

		/// <summary>
		/// Polled while a subscription runs: true once the item can be played.
		/// </summary>
		public bool RefreshItemsState(ButtonItem item)
		{
			return item.workshopItem.IsReadyToUse();
		}

		/// <summary>
		/// Blocks or frees the buttons while a workshop request runs.
		/// </summary>
		public void ChangeHeaderCollidersState(bool state)
		{
			_menuButtons.ForEach(b => b.CanBeActive = state);
		}

		private void OnClickPlay()
		{
			MenuInputManager.Instance.SetMenuContext(null);
			if (_currentItem != null)
				WorkshopMainScrn.StartWorkshopLevel(_currentItem.workshopItem);
			else
				ShowScreen(ScreenType.GameScreen, null);
		}
	}
}
