/*
 * A single shared instance builds the workshop launcher panel (menu, play and exit buttons, a
 * starting-party overlay and party info labels) from children of WorkshopController's UI root, and
 * switches the workshop between editing and play mode. Init must run first: it finds the widgets,
 * wires the buttons and registers InputUpdate as a per-frame callback, so a gamepad Start press or
 * a held Action4 triggers PlayClick just like the button. PlayClick blocks repeats through
 * _clickPlay, shows the overlay, and after the task executor's pause runs a task that either
 * enters play mode, paying the party cost, or exits it. The static UpdatePlayButton compares the
 * cost with the player's cash, and Destruct unregisters the callback and releases the play button.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.WorldMap;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;
using InControl;

namespace Assets.Scripts.Workshop
{
	public class WorkshopLevelLauncher
	{
		public bool PlayHover { get; private set; }
		private UIPanel _uiRoot;

		private ButtonBase _play;

		/// <summary>
		/// Created once when the class is first used; the static methods reach fields only through
		/// this instance.
		/// </summary>
		private static readonly WorkshopLevelLauncher _instance = new WorkshopLevelLauncher();
		public static WorkshopLevelLauncher Instance { get { return _instance; } }

		private TaskExecutor _taskManager = new TaskExecutor();
		private ButtonBase _menuButton;
		private ButtonBase _exitButton;

		private GameObject _iconPlay;
		private GameObject _iconEditor;

		private UIPanel _launcher;
		private UIPanel _startingParty;

		private UIWidget _playParty;
		private UIWidget _exitParty;


		private GameObject _moneyMessageGO;
		private UILabel _moneyMessage;

		public bool isPlayMode;
		private UISprite _dragcontent;
		private UISpriteAnimation _exitIconAnim;

		/// <summary>
		/// True from the moment PlayClick accepts a click until its queued task finishes, so
		/// further clicks in between are ignored.
		/// </summary>
		bool _clickPlay;
		private int hold_timer;
		/// <summary>
		/// Counted in InputUpdate calls, not seconds.
		/// </summary>
		private const int HOLD_TIME = 60;

		public void Init()
		{
			_uiRoot = WorkshopController.Instance.UiRoot;

			_play = new ButtonBase();
			_menuButton = new ButtonBase();
			_exitButton = new ButtonBase();

			_launcher = GOManager.GetChildByName(_uiRoot.gameObject, "Launcher").GetComponent<UIPanel>();

			_dragcontent = GOManager.GetChildByName(_launcher.gameObject, "DragContent").GetComponent<UISprite>();

			// Kept in a static field because the static UpdatePlayButton builds its message from
			// it.
			_notEnoughMoney = Lang.Transl("Not enough money");

			// The ButtonBase objects are created before these calls because InitPlayButton ends in
			// UpdatePlayButton, which reads _play.
			if (_launcher != null)
			{
				InitMenuButton();
				InitPlayButton();
				InitExitButton();
				InitStartingParty();
				InitPartyData();

				_clickPlay = false;
			}

			// Destruct removes this same delegate; until then InputUpdate runs every frame.
			FrameCreator.AddNormal(InputUpdate);
		}

		public void InputUpdate()
		{
			if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action4.IsPressed)
			{
				// Counts consecutive calls with Action4 held: the 61st call passes HOLD_TIME of 60
				// and fires PlayClick, and the reset makes the next trigger wait another 61 calls;
				// releasing the button restarts the count.
				hold_timer++;
				if (hold_timer > HOLD_TIME && !GameController.Instance.IsWorkshopPlayMode)
				{
					PlayClick();
					hold_timer = 0;
				}
			}
			else
			{
				hold_timer = 0;
			}

			// Start fires on its press alone, but like the hold only while the game is not in
			// workshop play mode.
			if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.StartWasPressed && !GameController.Instance.IsWorkshopPlayMode)
			{
				Debug.Log("__________PLAY CLICK");
				PlayClick();
			}
		}

		private GameObject _partyDataGO;
		private UILabel _partyTheme;
		private UILabel _partyDate;
		private UILabel _partyRent;
		private UILabel _partyRentVal;
		private UILabel _partyCapacity;
		private UILabel _partyCapacityVal;
		private UILabel _partyInvited;
		private UILabel _partyInvitedVal;
		private UILabel _partyAvCheck;
		private UILabel _partyAvCheckVal;

		private bool _partyDataInited;
		private UIGrid _partyModGrid;
		private UnityEngine.GameObject _modPrefab;

		private void InitPartyData()
		{
			// Stays false if the PartyData child is missing, which makes UpdatePartyData do
			// nothing.
			_partyDataInited = false;
			_partyDataGO = GOManager.GetChildByName(_dragcontent.gameObject, "PartyData");
			if (_partyDataGO == null)
			{
				return;
			}

			_partyTheme = GOManager.GetChildByName(_partyDataGO.gameObject, "PartyTheme").GetComponent<UILabel>();
			_partyDate = GOManager.GetChildByName(_partyDataGO.gameObject, "PartyDate").GetComponent<UILabel>();

			_partyRent = GOManager.GetChildByName(_partyDataGO.gameObject, "PartyRent").GetComponent<UILabel>();
			_partyRentVal = GOManager.GetChildByName(_partyRent.gameObject, "PartyRentVal").GetComponent<UILabel>();

			_partyCapacity = GOManager.GetChildByName(_partyDataGO.gameObject, "PartyCapacity").GetComponent<UILabel>();
			_partyCapacityVal = GOManager.GetChildByName(_partyCapacity.gameObject, "PartyCapacityVal").GetComponent<UILabel>();

			_partyInvited = GOManager.GetChildByName(_partyDataGO.gameObject, "PartyInvitedPeople").GetComponent<UILabel>();
			_partyInvitedVal = GOManager.GetChildByName(_partyInvited.gameObject, "PartyInvitedPeopleVal").GetComponent<UILabel>();

			_partyModGrid = GOManager.GetChildByName(_partyDataGO, "PartyMod").GetComponent<UIGrid>();
			_modPrefab = (GameObject)Resources.Load("Windows/ThemeSelectionWindow/Mod");

			// Set before UpdatePartyData is called below, since that method returns early while
			// the flag is false.
			_partyDataInited = true;



			// Shows the chosen theme's name followed by its translated party type in parentheses.
			_partyTheme.text = PartyData.GetThemeData(PartyData.WinScreenData.ThemeType).name + " (" + Lang.Transl(PartyData.GetThemeData(PartyData.WinScreenData.ThemeType).typeParty) + ")";

			_partyRent.text = Lang.Transl("Cost") + ":";
			_partyCapacity.text = Lang.Transl("Capacity") + ":";
			_partyInvited.text = Lang.Transl("Invited") + ":";

			// Player date as two-digit day, short month name and four-digit year in the
			// localiser's culture.
			_partyDate.text = PlayerDataController.GetPlayerData().GetPLayerDateTime().ToString("dd MMM yyyy", Localisator.GetCulture());
			_partyRentVal.text = "$" + CalculationController.GetCostParty();
			_partyCapacityVal.text = PartyData.GetRoomData(PartyData.WinScreenData.RoomType).square.ToString();

			UpdatePartyData();
			UpdateModData();
		}

		private void UpdateModData()
		{
			int type = (int)PartyData.WinScreenData.ThemeType;

			foreach (var status in CalculationController.CurrentThemeModsPositive)
			{				
				// Positive mods are added first, then negative ones; the second constructor
				// argument is false for positive icons and true for negative ones.
				var objMod = NGUITools.AddChild(_partyModGrid.gameObject, _modPrefab);
				ModsController.ModIcon icon = new ModsController.ModIcon(objMod, false, false);
				icon.SetType(status);
				icon.ShowHint();
				icon.SetActive();
			}

			foreach (var status in CalculationController.CurrentThemeModsNegative)
			{
				var objMod = NGUITools.AddChild(_partyModGrid.gameObject, _modPrefab);
				ModsController.ModIcon icon = new ModsController.ModIcon(objMod, true, false);
				icon.SetType(status);
				icon.ShowHint();
				icon.SetActive();
			}
			// Lays out the grid once, after every icon has been added.
			_partyModGrid.Reposition();
		}

		public void UpdatePartyData()
		{
			if (!_partyDataInited)
			{
				return;
			}
			_partyInvitedVal.text = CalculationController.GetInvitedPeopleCountText();
			// The count turns red only when the text is exactly "0", otherwise white.
			_partyInvitedVal.color = _partyInvitedVal.text.Equals("0") ? new Color(0.93f, 0.26f, 0.26f) : Color.white;
		}

		private void InitMenuButton()
		{
			var btn = GOManager.GetChildByName(_dragcontent.gameObject, "Menu");
			if (btn != null)
			{
				_menuButton.Init(btn.GetComponent<UIButton>(), MenuClick, "button");
			}
		}

		public void SetPosition(Vector3 pos)
		{
			_dragcontent.transform.localPosition = pos;
		}


		private void InitPlayButton()
		{
			_moneyMessageGO = GOManager.GetChildByName(_dragcontent.gameObject, "MoneyMessage");
			if(_moneyMessageGO != null)
			{
				_moneyMessage = GOManager.GetChildByName(_moneyMessageGO, "Money").GetComponent<UILabel>();
				_moneyMessageGO.SetActive(false);
			}

			var playBtn = GOManager.GetChildByName(_dragcontent.gameObject, "Play");
			if (playBtn != null)
			{
				_playParty = playBtn.GetComponent<UIWidget>();
				_play.Init(playBtn.GetComponent<UIButton>(), PlayClick, "button");
				_play.SetHoverEnter(PlayHoverEnterAction);
				_play.SetHoverExit(PlayHoverExitAction);
				string text = Lang.Transl("Start party").ToUpper();
				// Turns a line break in the translated text into a space so the label stays on one
				// line.
				text = text.Replace(Environment.NewLine, " ");
				_play.SetLabel(text);

				_iconPlay = GOManager.GetChildByName(playBtn, "IconPlay");
				_iconEditor = GOManager.GetChildByName(playBtn, "IconEditor");

				UpdatePlayButton();
			}			

			// The launcher is made fully visible whether or not the Play child was found.
			_launcher.alpha = 1f;
		}


		private void InitExitButton()
		{
			var playBtn = GOManager.GetChildByName(_dragcontent.gameObject, "ExitButton");
			if (playBtn != null)
			{
				_exitParty = playBtn.GetComponent<UIWidget>();
				_exitButton.Init(playBtn.GetComponent<UIButton>(), ExitButtonClick, "button");
				_exitButton.SetHoverEnter(ExitButtonHoverEnter);
				_exitButton.SetHoverExit(ExitButtonHoverExit);

				_exitIconAnim = GOManager.GetChildByName(playBtn, "Icon").GetComponent<UISpriteAnimation>();
				// Reset so the icon stays still until the pointer hovers the exit button.
				_exitIconAnim.StopAndReset();
			}
		}

		private void ExitButtonClick()
		{
			WindowsController.CheckExitWarning();
		}

		private void ExitButtonHoverEnter()
		{
			_exitIconAnim.Play();
			CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
		}

		private void ExitButtonHoverExit()
		{
			_exitIconAnim.StopAndReset();
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
		}


		public static void UpdatePlayButton()
		{
			// Only a cost above cash blocks the party; equal amounts are allowed. With cost 500
			// and cash 300 the button is disabled and the message reads the translated text
			// followed by ": $-200".
			var isNeedMoney = CalculationController.GetCostParty() > PlayerDataController.GetCashCnt();
			Instance._play.GetButtonComp().isEnabled = !isNeedMoney;
			if(Instance._moneyMessageGO != null)
			{
				Instance._moneyMessageGO.SetActive(isNeedMoney);
				Instance._moneyMessage.text = _notEnoughMoney + ": $" + (PlayerDataController.GetCashCnt() - CalculationController.GetCostParty());
			}
		}

		private void InitStartingParty()
		{
			var startPartyGo = GOManager.GetChildByName(_dragcontent.gameObject, "StartingParty");
			if (startPartyGo != null)
			{
				_startingParty = GOManager.GetChildByName(_dragcontent.gameObject, "StartingParty").GetComponent<UIPanel>();
				var dragContent = GOManager.GetChildByName(_startingParty.cachedGameObject, "DragContent");
				var label = GOManager.GetChildByName(dragContent, "Label").GetComponent<UILabel>();
				label.text = Lang.Transl("Starting party").ToUpper();
				// Left active but invisible; ShowStartingParty fades it in by tweening alpha.
				_startingParty.alpha = 0f;
			}
		}

		private void PlayHoverExitAction()
		{
			PlayHover = false;
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
			// Leaving the play button also hides any hint shown by the universal hint window.
			WindowsController.Instance.HintUniversalWindow.HideHint();
		}

		private void PlayHoverEnterAction()
		{
			PlayHover = true;
			CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
		}

		private bool _startingPartyShown;
		private static string _notEnoughMoney;
		public void ShowStartingParty()
		{
			if (_startingParty == null)
			{
				return;
			}			
			_startingPartyShown = true;
			// Fades alpha to 1 over 0.25 seconds.
			HOTween.To(_startingParty, 0.25f, new TweenParms().Prop("alpha", 1));
		}

		public void HideStartingParty()
		{
			if (_startingParty == null)
			{
				return;
			}
			_startingPartyShown = false;
			HOTween.To(_startingParty, 0.25f, new TweenParms().Prop("alpha", 0).OnComplete(()=>
			{
				// Deactivated only after the fade to 0 completes, so the fade stays visible.
				_startingParty.gameObject.SetActive(false);
			}));
		}

		/// <summary>
		/// Switches between play and edit; a click while a switch is pending is ignored.
		/// </summary>
		public void PlayClick()
		{
			if(_clickPlay)
			{
				return;
			}
			// Refreshes the enabled state from current cash so the check below uses up-to-date
			// numbers.
			UpdatePlayButton();
			// Start and Action4 reach here past the disabled button: too little cash starts no party.
			if (!isPlayMode && !_play.GetButtonComp().isEnabled)
			{
				return;
			}

			// A pending drag cancels the click.
			if (WorkshopSceneItemController.IsAnyDragObject())
			{
				return;
			}
			// Set before the task is queued so a second click during the pause returns at the top.
			_clickPlay = true;
			ShowStartingParty();
			// The pause comes before the task, so the overlay is shown while the switch waits.
			Instance._taskManager.Pause(30);
			Instance._taskManager.AddInstantTask(() =>
			{
				if (WindowsController.Instance.FunBarWindow != null)
				{
					WindowsController.Instance.FunBarWindow.ShowControlButtons();
				}
				if (WindowsController.Instance.ElectricityBarWindow != null)
				{
					WindowsController.Instance.ElectricityBarWindow.HideWindow();
				}

				// Warning windows are hidden only when leaving play mode.
				if (isPlayMode)
				{
					WindowsController.HideWarnignWindows();
				}

				// Play mode is entered only when BrisazoWorkshop.StartPlayMode succeeds; a
				// failure, or already being in play mode, leads to ExitPlayMode.
				if (!isPlayMode && BrisazoWorkshop.StartPlayMode())
				{
					if (!isPlayMode)
					{
						EnterPlayMode();
					}
				}
				else
				{
					ExitPlayMode();
				}
				// Cleared at the end of the task, which makes the next click possible again.
				_clickPlay = false;
			});
		}
		
		public void MenuClick()
		{
			WindowsController.OpenMenu();
		}

		public void EnterPlayMode()
		{
			// The party cost is taken from the player's cash before the mode changes.
			PlayerDataController.ChangeCashCnt(-1 * CalculationController.GetCostParty());

			isPlayMode = true;
			_iconPlay.SetActive(false);
			_iconEditor.SetActive(true);

			HOTween.To(_playParty, 0.25f, new TweenParms().Prop("alpha", 0));
			HOTween.To(_exitParty, 0.25f, new TweenParms().Prop("alpha", 0));

			MapInflectorController.Instance.PreloadMode = MapInflectorController.PreloadModeE.LoadAndCreateNew;
			// Energy drops only when the selected room has charge data; otherwise the call is
			// skipped.
			PlayerDataController.GetPlayerData().GetChargeData(PartyData.WinScreenData.RoomId)?.DecreaseEnergy();
			List<MapInflectorData> data = PlayerDataController.GetPlayerData().GetSavedInflectors();
			// Advances the current step of every saved inflector by one.
			data.ForEach(e => e.CurrStep++);
			
			FrameCreator.AddDelayedTask(() =>
			{
				// In the scene named "Workshop1" the whole launcher is hidden; in other scenes the
				// faded buttons come back and the play label changes to "EDITOR".
				if (Application.loadedLevelName == "Workshop1")
				{
					_launcher.alpha = 0f;
				}
				else
				{
					_playParty.alpha = 1f;
					_exitParty.alpha = 1f;

					_play.SetLabel("EDITOR");
				}

				HideStartingParty();
			}, 1f, "EnterPlayMode Delay");
		}

		public void ExitPlayMode()
		{
			// BrisazoWorkshop leaves play mode first, then the launcher restores its edit-mode
			// icons and label.
			BrisazoWorkshop.ExitPlayMode();

			isPlayMode = false;
			_iconPlay.SetActive(true);
			_iconEditor.SetActive(false);
			_play.SetLabel("PLAY");

			// Without the overlay the delayed fade and the hiding of the launcher are skipped.
			if (_startingParty == null)
			{
				return;
			}

			FrameCreator.AddDelayedTask(() =>
			{
				HOTween.To(_startingParty, 0.25f, new TweenParms().Prop("alpha", 0).OnComplete(()=>
				{
					_launcher.alpha = 0f;
				}));
			}, 1f, "ExitPlayMode");
		}
		
		public void ShowClip(bool state)
		{
			if(_play == null)
			{
				InitPlayButton();
			}

			// Along with the visual state, the collider is switched so a disabled button receives
			// no clicks.
			if (!state)
			{
				Instance._play.GetButtonComp().state = UIButtonColor.State.Disabled;
				Instance._play.GetButtonComp().GetComponent<Collider>().enabled = false;
			}
			else
			{
				Instance._play.GetButtonComp().state = UIButtonColor.State.Normal;
				Instance._play.GetButtonComp().GetComponent<Collider>().enabled = true;
			}
		}
		
		public static void Destruct()
		{
			_instance._taskManager.Destruct();
			// The same instance method is passed here as in Init, so the registration made there
			// is the one removed.
			FrameCreator.RemoveNormal(_instance.InputUpdate);

			Instance._play.GetButtonComp().gameObject.SetActive(false);
			Instance._play.Destruct();
			Instance._play = null;

			Instance._uiRoot = null;
		}
	}
}
