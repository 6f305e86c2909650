/*
 * Shows up to twenty save-slot buttons in one menu. In load mode a button loads an existing save;
 * in create mode it starts a new game in a slot, with a fading confirmation panel before an
 * existing slot is overwritten. Init builds the window and collects the slot buttons once.
 * SetupButtonsForLoad or SetupButtonsForCreate then rebuilds _listButtons for the chosen mode, and
 * UpdateVisual stacks the active entries. While the window is shown, InputUpdate runs every frame
 * to move a highlight index over _listButtons and to click the highlighted entry. Loading and new
 * games both fade the screen, destroy all windows and load the world map scene.
 */
namespace Assets.Scripts.Windows.MainMenu
{
	using Assets.Scripts.Controllers.AnalyticsController;
	using Assets.Scripts.Controllers.Engine;
	using Assets.Scripts.Controllers.Game;
	using Assets.Scripts.Core;
	using Assets.Scripts.Core.FrameManager;
	using Assets.Scripts.Core.GameObjectManager;
	using Assets.Scripts.Core.Localization;
	using Assets.Scripts.View.Interface.ShadowNgui;
	using Assets.Scripts.WorldMap;
	using Assets.Scripts.Workshop;
	using Assets.Scripts.Workshop.Windows;
	using Holoville.HOTween;
	using InControl;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class SavegameSlotsMenu : WindowBase
	{
		/// <summary>
		/// Index into _listButtons after it is sorted by Priority. UpdateVisual resets it to 0, and
		/// ChangeCurrentButton clamps it to the list bounds.
		/// </summary>
		private int _currentButtonIndex;
		/// <summary>
		/// Vertical step between stacked buttons: the i-th active entry sits at y = i * -90, so the
		/// third one is at -180.
		/// </summary>
		private const int OFFSET_Y = -90;

		private bool buttonSetup;

		private UISprite _rewriteSprite;
		private UILabel _rewriteLabel;
		private UIButton _rewriteYes;
		private UIButton _rewriteNo;
		/// <summary>
		/// Slot id chosen in create mode. It is kept until RewriteSaveSlot runs, either from the
		/// Yes button or directly for a slot that is not in use.
		/// </summary>
		private int _rewriteId;
		/// <summary>
		/// True when the chosen slot already holds a save, which RewriteSaveSlot must remove before
		/// reusing the id.
		/// </summary>
		private bool _rewriteExist;
		/// <summary>
		/// True while the confirmation panel is faded in; Escape then closes the panel instead of
		/// leaving the menu.
		/// </summary>
		private bool _isShowRewriteMess;

		private List<ButtonRandText> _listButtons = new List<ButtonRandText>();
		private List<GameObject> _goButtonList = new List<GameObject>();

		public SavegameSlotsMenu()
		{
		}

		public WindowBase Init(WindowsController.WindowTidE windowtid)
		{
			GameObject go = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/MainMenu/SaveGameSlots"));
			UIPanel panel = go.GetComponent<UIPanel>();

			base.Init(panel, windowtid);

			// Children named Button0 to Button19 are collected in name order and missing names are
			// skipped. The list may therefore hold fewer than twenty, and its order decides which
			// save file each button gets.
			for (int i = 0; i < 20; i++)
			{
				var button = GOManager.GetChildByName(DragContent.gameObject, "Button" + i);
				if (button == null) continue;
				_goButtonList.Add(button);
			}

			this.SetPosition(new Vector2(600, 410));

			var rewriteSpriteTr = GOManager.GetChildByName(DragContent.gameObject, "RewriteMessage");
			_rewriteSprite = rewriteSpriteTr.GetComponent<UISprite>();
			_rewriteLabel = GOManager.GetChildByName(rewriteSpriteTr, "RewriteLabel").GetComponent<UILabel>();
			_rewriteLabel.text = Lang.Transl("OverwriteSlot");

			_rewriteYes = GOManager.GetChildByName(rewriteSpriteTr, "YesButton").GetComponent<UIButton>();
			var rewriteYesLabel = GOManager.GetChildByName(_rewriteYes.gameObject, "Label")
				.GetComponent<UILabel>();
			rewriteYesLabel.text = Lang.Transl("yes").ToUpper();
			this.AddButton(_rewriteYes, this.RewriteSaveSlot);

			_rewriteNo = GOManager.GetChildByName(rewriteSpriteTr, "NoButton").GetComponent<UIButton>();
			var rewriteNoLabel = GOManager.GetChildByName(_rewriteNo.gameObject, "Label")
				.GetComponent<UILabel>();
			rewriteNoLabel.text = Lang.Transl("no").ToUpper();
			this.AddButton(_rewriteNo, this.NotRewriteSaveSlot);

			// The confirmation panel starts invisible; ShowRewriteMess fades it in.
			_rewriteSprite.alpha = 0f;

			return this;
		}

		/// <summary>
		/// Maps the n-th save file to the n-th collected button and slot id n + 1, so the first
		/// file shows the label of slot 1. Buttons past the number of files are deactivated. The
		/// back button gets the final index as its Priority, so sorting puts it after every slot.
		/// </summary>
		public void SetupButtonsForLoad()
		{
			List<string> saveFiles = PlayerDataController.Instance.GetAvailableSaveFiles();

			_listButtons.Clear();
			// index counts save files, not buttons; a slot with an empty label hides its button
			// and moves on to the next file.
			int index = 0; // not all buttons may be used
			foreach (var buttonTr in _goButtonList)
			{
				if (index >= saveFiles.Count)
				{
					buttonTr.SetActive(false);
					continue;
				}

				// saveName is a new local on each pass, so each click closure captures its own
				// file name.
				string saveName = saveFiles[index];

				ButtonRandText clip = new ButtonRandText(buttonTr, () => this.AnyButtonClick(saveName), this);
				int slotKey = index + 1;
				string label = GameOptionsController.Instance.GetSaveSlotLabelById(slotKey);
				if (label == string.Empty)
				{
					buttonTr.SetActive(false);
					++index;
					continue;
				}

				clip.SetText(label);
				clip.Priority = index;
				_listButtons.Add(clip);

				++index;
			}

			var buttonBackTr = GOManager.GetChildByName(DragContent.gameObject, "ButtonBack");
			ButtonRandText backClip = new ButtonRandText(buttonBackTr, this.BackButtonClick, this);
			backClip.SetText(Lang.Transl("Back").ToUpper());
			backClip.Priority = index;
			_listButtons.Add(backClip);

			UpdateVisual();
		}

		/// <summary>
		/// Shows every collected button. A button within the save-file count uses slot id index + 1
		/// and counts as existing only when that slot's label is non-empty. A button past the count
		/// gets slot id 0 and is never existing. For example, with two save files Button2 gets
		/// slotId 0, and its click creates a new slot through RewriteSaveSlot.
		/// </summary>
		public void SetupButtonsForCreate()
		{
			List<string> saveFiles = PlayerDataController.Instance.GetAvailableSaveFiles();

			_listButtons.Clear();
			int index = 0;

			foreach (var buttonTr in _goButtonList)
			{
				// Declared inside the loop so each click lambda captures the slot id and existence
				// flag of its own button.
				int slotId = 1;
				bool slot_exists = false;
				buttonTr.SetActive(true);
				string label = Lang.Transl("New slot").ToUpper();
				if (index < saveFiles.Count)
				{
					slotId = index + 1;
					label = GameOptionsController.Instance.GetSaveSlotLabelById(slotId);
					if (label == string.Empty)
					{
						label = Lang.Transl("New slot").ToUpper();
					}
					else
					{
						slot_exists = true;
					}
				}
				else
				{
					slotId = 0;
				}

				ButtonRandText clip = new ButtonRandText(buttonTr, () => this.ShowRewriteMess(slotId, slot_exists), this);
				clip.SetText(label);
				clip.Priority = index;
				_listButtons.Add(clip);

				++index;
			}

			var buttonBackTr = GOManager.GetChildByName(DragContent.gameObject, "ButtonBack");
			ButtonRandText backClip = new ButtonRandText(buttonBackTr, this.BackButtonClick, this);
			backClip.SetText(Lang.Transl("Back").ToUpper());
			backClip.Priority = index;
			_listButtons.Add(backClip);

			UpdateVisual();
		}

		public override void ShowInWindow(Action onShow = null)
		{
			base.ShowInWindow(onShow);
			// Input is polled only while the window is shown; HideOutWindow and Destruct
			// unregister it.
			FrameCreator.AddNormal(this.InputUpdate);
		}

		public override void HideOutWindow(Action onHide = null)
		{
			base.HideOutWindow(onHide);
			FrameCreator.RemoveNormal(this.InputUpdate);
		}

		/// <summary>
		/// Fades to a loader image, then loads the save, kills all tweens and destroys all windows.
		/// It sets the world map to load-only preload mode before the scene loads.
		/// </summary>
		private void AnyButtonClick(string filename)
		{
			ShadowNguiController.FadeIn(.5f, delegate
			{
				PlayerDataController.LoadPlayerData(filename);
				HOTween.Kill();
				WindowsController.DestroyAllWindows();
				MapInflectorController.Instance.PreloadMode = MapInflectorController.PreloadModeE.OnlyLoad;
				SceneManager.LoadScene("WorldMapRes");
			}, ShadowNguiController.LoaderImageE.Random);
		}

		/// <summary>
		/// For an existing slot this only stores the choice and fades in the panel, which then
		/// waits for Yes, No or Escape. Any other slot goes straight on to creation.
		/// </summary>
		private void ShowRewriteMess(int id, bool slot_exists)
		{
			_rewriteId = id;
			_rewriteExist = slot_exists;

			if (slot_exists)
			{
				_isShowRewriteMess = true;
				HOTween.To(_rewriteSprite, .25f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseInCubic));
			}
			else
			{
				this.RewriteSaveSlot();
			}
		}

		/// <summary>
		/// Hides the panel if it is showing. For an existing slot it removes the old save and
		/// starts the new game under the same id. Otherwise it takes the next id from
		/// RetrieveAndIncrementSaveSlotId.
		/// </summary>
		private void RewriteSaveSlot()
		{
			if (_isShowRewriteMess)
			{
				_isShowRewriteMess = false;
				HOTween.To(_rewriteSprite, .25f,
					new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutCubic));
			}

			if (_rewriteExist)
			{
				AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Outcome, "CreateSlot");
				PlayerDataController.Instance.RemoveSaveGameBySlotId(_rewriteId);
				NewGameAction(_rewriteId);
			}
			else
			{
				AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Outcome, "CreateSlot");

				NewGameAction(GameOptionsController.Instance.RetrieveAndIncrementSaveSlotId());
			}
		}

		/// <summary>
		/// Removes the save in the given slot, creates new player data in it and registers start
		/// items. It changes neither the scene nor any window.
		/// </summary>
		public void NewSlot(int id)
		{
			PlayerDataController.Instance.RemoveSaveGameBySlotId(id);
			PlayerDataController.NewGame(id);
			StartItemController.Instance.RegisterStartItems();
		}

		private void NotRewriteSaveSlot()
		{
			_isShowRewriteMess = false;
			HOTween.To(_rewriteSprite, .25f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutCubic));
		}

		/// <summary>
		/// Player data and start items are created before the fade starts, and the preload mode is
		/// set to OnlyCreateNew, before the world map scene loads. The window hides while the fade
		/// runs.
		/// </summary>
		private void NewGameAction(int id)
		{
			PlayerDataController.NewGame(id);
			StartItemController.Instance.RegisterStartItems();
			MapInflectorController.Instance.PreloadMode = MapInflectorController.PreloadModeE.OnlyCreateNew;
			
			ShadowNguiController.FadeIn(.5f, delegate
			{
				HOTween.Kill();
				WindowsController.DestroyAllWindows();
				SceneManager.LoadScene("WorldMapRes");
			}, ShadowNguiController.LoaderImageE.Random);

			this.HideOutWindow(null);
		}

		/// <summary>
		/// Sorting by Priority puts the back button last. Y offsets are counted over active entries
		/// only, so the stacked positions have no gaps.
		/// </summary>
		private void UpdateVisual()
		{
			_currentButtonIndex = 0;
			_listButtons = _listButtons.OrderBy(e => e.Priority).ToList();

			List<ButtonRandText> list = _listButtons.Where(e => e.IsActive == true).ToList();
			for (var i = 0; i < list.Count; i++)
			{
				list[i].SetY(i * OFFSET_Y);
			}
		}

		/// <summary>
		/// Up or down on either stick, or the arrow keys, moves the highlight. Action1 or Return
		/// clicks the highlighted entry. Escape closes the open panel, or otherwise returns to the
		/// main menu.
		/// </summary>
		private void InputUpdate()
		{
			if (InputManager.ActiveDevice != null && (InputManager.ActiveDevice.LeftStick.Up.WasPressed || InputManager.ActiveDevice.RightStick.Up.WasPressed)
				|| Input.GetKeyDown(KeyCode.UpArrow))
			{
				--_currentButtonIndex;
				this.ChangeCurrentButton(ref _currentButtonIndex);
			}

			if (InputManager.ActiveDevice != null && (InputManager.ActiveDevice.LeftStick.Down.WasPressed || InputManager.ActiveDevice.RightStick.Down.WasPressed)
				|| Input.GetKeyDown(KeyCode.DownArrow))
			{
				++_currentButtonIndex;
				this.ChangeCurrentButton(ref _currentButtonIndex);
			}

			if (InputManager.ActiveDevice != null && (InputManager.ActiveDevice.Action1.WasPressed && true) || Input.GetKeyDown(KeyCode.Return))
			{
				// The index refers to the sorted _listButtons, which is the same order the buttons
				// are stacked on screen.
				_listButtons[_currentButtonIndex].clip.SendMessage("OnClick", true);
			}

			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (_isShowRewriteMess)
				{
					this.NotRewriteSaveSlot();
				}
				else
				{
					this.BackButtonClick();
				}
			}
		}

		/// <summary>
		/// An out-of-range index is clamped and the current highlight is left as it is; only an
		/// in-range index clears all hovers and hovers the new entry. For example, pressing up at 0
		/// gives -1, which is reset to 0 with no hover change.
		/// </summary>
		private void ChangeCurrentButton(ref int index)
		{
			if (index < 0)
			{
				index = 0;
			}
			else if (index > _listButtons.Count - 1)
			{
				index = _listButtons.Count - 1;
			}
			else
			{
				this.DeHoveredAll();
				_listButtons[index].clip.SendMessage("OnHover", true);
			}
		}

		private void DeHoveredAll()
		{
			_listButtons.ForEach(delegate(ButtonRandText e)
			{
				e.clip.SendMessage("OnHover", false);
			});
		}

		private void BackButtonClick()
		{
			// Goes through the window registered in WindowsController rather than this instance:
			// it hides the slots menu and shows the main menu.
			WindowsController.Instance.SavegameSlotsMenu.HideOutWindow(null);
			WindowsController.Instance.MainMenu.ShowInWindow(null);
		}

		public override void Destruct()
		{
			// Input is unregistered first, so no frame reads _listButtons while its entries are
			// destroyed and cleared.
			FrameCreator.RemoveNormal(this.InputUpdate);

			base.Destruct();

			_listButtons.ForEach(delegate(ButtonRandText e)
			{
				e.Destruct();
			});
			_listButtons.Clear();
		}
	}
}
