/*
 * Lists two Twitch timing rows, vote duration and pause duration. Each row's value picker is a
 * submenu built on the same GameObject as the row's button. Clicking a row hands menu input to
 * that row's submenu and selects its buttons, and the submenu then changes and saves the value.
 * OnShow does not set the menu context itself; it builds the rows once and refreshes them on every
 * show.
 */
using System;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game;
using static App.View.Gui;

namespace Assets.Scripts.View.Menu
{
	public class TwitchEventDurationMenu : MenuContext
	{
		private SubmenuContext voteDuration;
		private SubmenuContext pauseDuration;


		public override void PreInit()
		{
			SetBundlPrefab("menu", "TwitchEventDurationMenu");
		}


		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();			
			}

			// Runs on every show, so on the first show it runs twice, because CreateButtons has
			// already called it.
			UpdateMenu();
		}


		protected override void CreateButtons()
		{
			// The submenu and the row button share _menuButtonsGO[0]. The button's own job is only
			// to move input to the submenu.
			voteDuration = new TwitchVoteDurationSubmenu(_menuButtonsGO[0]);
			_submenuList.Add(voteDuration);
			GestureButton gb0 = new GestureButton(_menuButtonsGO[0], null, () => OnClickTwitchVoteDuration());
			gb0.SetLabel(Lang.Transl("vote duration").ToUpper());
			gb0.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(gb0);

		
			// The second row follows the same pattern on _menuButtonsGO[1].
			pauseDuration = new TwitchPauseDurationSubmenu(_menuButtonsGO[1]);
			_submenuList.Add(pauseDuration);
			GestureButton gb1 = new GestureButton(_menuButtonsGO[1], null, () => OnClickTwitchPauseDuration());
			gb1.SetLabel(Lang.Transl("pause duration").ToUpper());
			gb1.SetLabelColors(GuiTextGreen, GuiTextBlue);
			_menuButtons.Add(gb1);

			buttonsCreated = true;
			UpdateMenu();
		}


		void DeselectButtons()
		{
			_submenuList.ForEach(e => e.DeselectButtons());
		}


		private void OnClickTwitchVoteDuration()
		{
			MenuInputManager.Instance.SetSubmenuContext(voteDuration);
			voteDuration.SelectButtons();
		}

		private void OnClickTwitchPauseDuration()
		{
			MenuInputManager.Instance.SetSubmenuContext(pauseDuration);
			pauseDuration.SelectButtons();
		}
	}
}
