/*
 * Runs the party setup wizard, which walks the player through four pages in order: location,
 * theme, characters and entry fee. Init builds the UI from a prefab, creates the per-page helpers
 * and registers InputUpdate to run every frame; mouse buttons, keyboard and gamepad all end up in
 * StartAction, BackAction, MoveNext or MoveBack. The selected room, theme and background are
 * stored in fields, and every change is also pushed into the static calculation and balance
 * controllers. Those controllers feed the cost, capacity and compatibility readouts and the result
 * data saved before the level loads. An optional auto party repeats an earlier profitable party
 * with the same room and theme: it is registered when the player leaves the theme page and is
 * refunded if the window is closed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Utilites;
using Assets.Scripts.Utilites.Addons;
using Assets.Scripts.View;
using Assets.Scripts.View.Interface;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.WorldMap;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using InControl;
using UnityEngine;
using System;
using Assets.Scripts.Controllers;
namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
	public class ThemeSelectionWindow : WindowBase
	{
		private int MAX_PERSONS_CHOOSE = 3;

		private UIScrollView _scrollViewComp;

		private UIProgressBar _progressBar;

		private UILabel _titleLabel;

		private UILabel _titleRoomLabel;

		private UILabel _titleThemeLabel;

		private UILabel _infoThemeLabel;

		private UILabel _themeLabel;

		private GroupBottom _groupBottom;

		private GameObject _groupChoose;

		private GameObject _groupBackground;

		private UISlider _timeSlider;

		private UISprite _shadow;

		private ButtonBase _shadowButton;

		private BoxCollider _collider;

		private UISprite _themePosterIcon;

		private UISprite _titleBg;

		private ThemeChoose _themeChoose;

		private PersonChoose _personChoose;

		private RoomChoose _roomChoose;

		private MarketingChoose _marketingChoose;

		private ModsController _modsController;

		private LocationBackground _locationBackground;

		/// <summary>
		/// Set by ChangeLocationBackground and checked by StartParty and AddAutoParty, which do
		/// nothing while it is None.
		/// </summary>
		private ThemeSelectionWindow.BackgroundTypeE _currentBackgroundType;

		private ThemeSelectionWindow.ThemeTypeE _currentThemeType;

		private ThemeSelectionWindow.RoomTypeE _currentRoomType;

		private ThemeSelectionWindow.EnterteinmentTypeE _currentEntertainmentType;

		/// <summary>
		/// The page currently shown; its integer value is also the page index used by MoveNext,
		/// MoveBack, StartAction and SetProgressBarStep.
		/// </summary>
		private ThemeSelectionWindow.StepTypeE _currentStep;

		/// <summary>
		/// True while the page slide tween runs; MoveNext and MoveBack ignore input until the
		/// tween's completion callback clears it.
		/// </summary>
		private bool _isMoveChooseGroup;

		/// <summary>
		/// Blocks a second StartParty call while the screen fade is running; the fade callback
		/// clears it.
		/// </summary>
		private bool _isStartParty;

		/// <summary>
		/// Static copy of the current room's day colour, written in ChangeLocationBackground so
		/// other code can read it without a window reference.
		/// </summary>
		public static CalendarDay.ColorE roomColor;

		private GameObject _autoPartyGo;

		private UIToggle _autoPartyToggle;

		/// <summary>
		/// The auto party entry registered with the player data while this wizard is open, or null;
		/// InitAutoPartyData creates it and AbortAutoParty refunds it.
		/// </summary>
		public AutoPartyData AutoPartyData;

		/// <summary>
		/// The latest earlier profitable non-auto party with the same room and theme, found by
		/// FindSamePartyData; the auto party checkbox is shown only when this is not null.
		/// </summary>
		private WinScreenData _autoPartyBase;

		/// <summary>
		/// Set once a theme poster is accepted; MoveNext needs it before it shows the auto party
		/// checkbox on the theme page.
		/// </summary>
		private bool _isThemeSelected;

		/// <summary>
		/// Member names are passed as strings to the level loader in StartParty through ToString,
		/// so renaming a member changes which level is loaded.
		/// </summary>
		public enum BackgroundTypeE
		{
			None,
			Home,
			Casino,
			Bandits,
			Underground,
			Ranch,
			Airport,
			Yacht,
			Beach,
			Landing,
			Psychedelic,
			OpenAir,
			Studio,
			Luxury,
			Farm,
			DesertOasis,
			PegasCasino,
			VipCruise,
			TropicBeach,
			CozyCamping,
			Stadium,
			CityScene,
			Safari,
			SkyscraperRoof,
			BBQ
		}

		private enum PartyDurationE
		{
			none,
			tiny,
			normal,
			large,
			fest
		}

		public enum TypePartyE
		{
			None,
			Underground,
			Dance,
			Club,
			Arthouse,
			Kids,
			Adult,
			Crazy,
			Night,
			Charity,
			Official,
			All
		}

		public enum ThemeTypeE
		{
			None,
			Disco,
			Gamerparty,
			RapParty,
			BikerParty,
			StandUpShow,
			MilitaryParty,
			StreetRacing,
			FoamParty,
			Playboy,
			Party80th,
			RetroParty,
			BeerFest,
			Mafia,
			GoGoTime,
			FoodFest,
			Space,
			Hippy,
			Aliens,
			ViennaBall,
			MedicParty,
			CharityFundrising,
			BeauMonde,
			FamilyEvent,
			CorporateParty,
			Steampunk,
			ChampaignParty,
			AnimalShow,
			FootballFest,
			FireShow,
			RioCarnival,
			RocknRoll,
			Casino,
			Saloon,
			Dance,
			PunkRock,
			PijamaParty,
			PirateParty,
			Valhalla,
			DancePark,
			LoudMotel,
			Zoo,
			Asylum,
			BowAndTie,
			NoRules,
			Cosplay,
			NewYear,
			NightRave,
			Chat,
			DrumnBass,
			County,
			Cocktail,
			Sports,
			SurvivalRace,
			HouseParty,
			Yakuza,
			Party60th,
			Rastafari,
			VodkaParty,
			TrashParty,
			SmokingParty,
			VeganEvent,
			MarsAttacks,
			VoodooParty,
			ArtistParty,
			BlackParty,
			StrangeHotel,
			AristocratEvent,
			GildedYouth,
			BurgerFest,
			StartUpEvent,
			ScientistEvent,
			LoungeTime,
			Anniversary40th,
			Basketbal,
			WildDance,
			MarineEvent,
			MetalShow,
			PokerEvent,
			FearHouse,
			Theaf,
			BlackMetalMess,
			VIPDisco,
			SuperheroesTime,
			VikingRush,
			StreetDance,
			CowboyParty,
			RecklessParty,
			Party90th,
			InviteOnly,
			Circus,
			StyleParty,
			CristmassParty
		}

		/// <summary>
		/// Room ids are cast straight to this enum in ChangeCurrentRoom, and names go to the level
		/// loader as strings, so member order and spelling must match the room data.
		/// </summary>
		public enum RoomTypeE
		{
			None,
			CountryHouse,
			HouseForRent,
			Luxury,
			Squat,
			OldDwelling,
			Farm,
			AbandonedLine,
			NoirSubway,
			NewStation,
			RetroClub,
			SkyscraperRoof,
			LoungeSpot,
			Long,
			TropicBeach,
			DeadForest,
			Wilderness,
			CozyCamping,
			OldSchooner,
			VIPCruise,
			Dorm,
			EmpireCasino,
			VIPcasino,
			AbandonedAirport,
			CityAirport,
			Wasteland,
			Safary,
			DesertOasis,
			TinyClub,
			DiscoClub,
			VIPClub,
			Vegas
		}

		public enum PersonTypeE
		{
			None,
			LightingTechnician,
			MC,
			WaiterVampire,
			Financier,
			Designer,
			Celebrity,
			Photographer,
			Cop,
			Joker,
			StripteaserGirl,
			Sharper,
			Showman,
			Security,
			TaxiDriver,
			Dj,
			Mask,
			SumoWrestling,
			LightPerformance,
			TheatricalEvening,
			SleightOfHand,
			WildWildWest,
			WrestlingEvent,
			LittleTheatre,
			TopCheerleaders,
			KungFu,
			CircusCity,
			Music4Light,
			BoxingWithStars,
			CoctailShow,
			DiscoLegends,
			HollywoodIdol,
			BackInBlack,
			RapBattle,
			FootballCelebrity,
			LaserEuphoria,
			MagicianShow,
			MarsAttacks,
			ActrosMeeting,
			CosplayCon,
			WrestlersGoingMad,
			LyricSongs,
			BodybuildingLook,
			TrickOrTreats,
			SciFiStars,
			WaiterVampireAlt,
			BarmanShow,
			BikerGoon,
			Darius
		}

		/// <summary>
		/// Member order is the wizard's page order, and the member count sets how many progress bar
		/// steps there are and which page counts as last in StartAction and MoveNext.
		/// </summary>
		public enum StepTypeE
		{
			Room,
			Theme,
			Person,
			Marketing
		}

		public enum EnterteinmentTypeE
		{
			None,
			Sumo,
			YogaShow,
			HamletMonolog1,
			HamletMonolog2,
			DavidChipperfield,
			Сymbals,
			WesternStandup,
			RoyalAlcohol,
			WrestlerShow1,
			HamletMonolog3,
			DjRapper,
			Pianist,
			CheerleaderDance,
			Karate,
			DjChan,
			Clown,
			LaserDance,
			DjSpiderman,
			Box,
			DjRappid,
			BarmenShow,
			ElvisLipres,
			IlinMorno,
			ManInBlack,
			RapBattle,
			GlassDance,
			PoolDance,
			DjHare,
			FootBallShow,
			BigLaserShow,
			DavidChipperhild,
			AlienShow,
			Theatre,
			Cosplay,
			WrestlerShow2,
			Singer,
			MisterAlibabaAwards,
			HalloweenShow,
			SciFiShow,
			No
		}

		public enum AbilityTypeE
		{
			None,
			Ability1,
			Ability2,
			Ability3
		}

		/// <summary>
		/// Runs every frame once Init registers it, but does nothing until the window has finished
		/// showing. Right bumper or Return presses Start only if that button is enabled. Action1 or
		/// Return activates the focused poster or character. Left and right on either stick or the
		/// arrow keys move through posters or characters, or change the entry fee value on the
		/// marketing page.
		/// </summary>
		private void InputUpdate()
		{
			if (GetViewPhase() != ShowPhaseE.Showed)
			{
				return;
			}
			// Return is tested in both this branch and the next. When a press has already
			// pressed Start, the selection branch is skipped for that frame.
			bool startPressed = false;
			if ((InputManager.ActiveDevice != null && InputManager.ActiveDevice.RightBumper.WasPressed) || Input.GetKeyDown(KeyCode.Return))
			{
				if (_groupBottom.GetStartButton().GetButtonComp().isEnabled)
				{
					startPressed = true;
					_groupBottom.GetStartButton().GetButtonComp().SendMessage("OnClick", true);
				}
			}
			if (!startPressed && ((InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed) || Input.GetKeyDown(KeyCode.Return)))
			{
				if (_currentStep == StepTypeE.Theme)
				{
					_themeChoose.ActivateOnClickTheme();
				}
				else if (_currentStep == StepTypeE.Person)
				{
					_personChoose.ActivateOnClickPerson();
				}
			}
			if ((InputManager.ActiveDevice != null && (InputManager.ActiveDevice.RightStick.Right.WasPressed || InputManager.ActiveDevice.LeftStick.Right.WasPressed)) || Input.GetKeyDown(KeyCode.RightArrow))
			{
				if (_currentStep == StepTypeE.Theme)
				{
					_themeChoose.MoveNextTheme();
				}
				else if (_currentStep == StepTypeE.Person)
				{
					_personChoose.MoveNextPerson();
				}
				else if (_currentStep == StepTypeE.Marketing)
				{
					_marketingChoose.PlusClickAction();
				}
			}
			if ((InputManager.ActiveDevice != null && (InputManager.ActiveDevice.RightStick.Left.WasPressed || InputManager.ActiveDevice.LeftStick.Left.WasPressed)) || Input.GetKeyDown(KeyCode.LeftArrow))
			{
				if (_currentStep == StepTypeE.Theme)
				{
					_themeChoose.MoveBackTheme();
				}
				else if (_currentStep == StepTypeE.Person)
				{
					_personChoose.MoveBackPerson();
				}
				else if (_currentStep == StepTypeE.Marketing)
				{
					_marketingChoose.MinusClickAction();
				}
			}
		}

		private void StartButtonHoverExit()
		{
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
		}

		private void BackButtonHoverExit()
		{
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
		}

		private void StartButtonHoverEnter()
		{
			CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
		}

		private void BackButtonHoverEnter()
		{
			CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
		}

		public UISprite GetDragContent()
		{
			return base.DragContent;
		}

		public ThemeSelectionWindow.StepTypeE GetCurrentStep()
		{
			return _currentStep;
		}

		/// <summary>
		/// Inserts a comma every three digits, counting from the right. Working right to left keeps
		/// the earlier insert positions valid: for 1234567 the digit string has length 7, so commas
		/// go in at index 4 and then index 1, giving 1,234,567. Values with three or fewer digits
		/// come back unchanged.
		/// </summary>
		public static string NumericFormatOut(int count)
		{
			string digits = count.ToString();
			string result = digits;
			for (int i = digits.Length - 3; i > 0; i -= 3)
			{
				result = result.Insert(i, ",");
			}
			return result;
		}

		public ThemeSelectionWindow.ThemeTypeE CurrentThemeType
		{
			get
			{
				return _currentThemeType;
			}
			set
			{
				_currentThemeType = value;
			}
		}

		public ThemeSelectionWindow.RoomTypeE CurrentRoomType
		{
			get
			{
				return _currentRoomType;
			}
		}

		public ThemeChoose GetThemeChoose()
		{
			return _themeChoose;
		}

		public RoomChoose GetRoomChoose()
		{
			return _roomChoose;
		}

		public PersonChoose GetPersonChoose()
		{
			return _personChoose;
		}

		/// <summary>
		/// Returns one entry per character slot, in slot order, read from the person page helper.
		/// </summary>
		public List<ThemeSelectionWindow.PersonTypeE> GetCurrentChoosePersons()
		{
			List<ThemeSelectionWindow.PersonTypeE> list = new List<ThemeSelectionWindow.PersonTypeE>();
			for (int i = 0; i < _personChoose.GetPersonSlotsList().Count; i++)
			{
				list.Add(_personChoose.GetPersonSlotsList()[i].GetPersonType());
			}
			return list;
		}

		/// <summary>
		/// Splits the bar into equal parts, one per step. With four steps each part is 0.25, so
		/// Room fills the bar to 0.25 and Marketing fills it to 1.0. Any running tween on the bar
		/// is killed first so that quick page changes do not fight each other.
		/// </summary>
		private void SetProgressBarStep(ThemeSelectionWindow.StepTypeE step)
		{
			int stepCount = Enum.GetNames(typeof(ThemeSelectionWindow.StepTypeE)).Length;
			float stepFraction = 1f / stepCount;
			float value = ((int)(step + 1)) * stepFraction;
			HOTween.Kill(_progressBar);
			HOTween.To(_progressBar, 0.5f, new TweenParms().Prop("value", value, false).Ease(EaseType.Linear));
		}

		/// <summary>
		/// When showing, the dimming sprite fades from transparent to 0.549 alpha, and its collider
		/// (whose click runs CloseWindow) is enabled only after the fade finishes. When hiding, the
		/// collider is disabled first, so a click during either fade cannot close the window.
		/// </summary>
		public void ShowShadow(bool state)
		{
			if (state)
			{
				_shadow.alpha = 0f;
				HOTween.To(_shadow, 0.5f, new TweenParms().Prop("alpha", 0.549f, false).Ease(EaseType.Linear).OnComplete(delegate()
				{
					_collider.enabled = true;
				}));
			}
			else
			{
				_collider.enabled = false;
				HOTween.To(_shadow, 0.2f, new TweenParms().Prop("alpha", 0f, false).Ease(EaseType.Linear));
			}
		}

		/// <summary>
		/// TimeRent is set to 2 before UpdateCostLabel so the rent shown uses that duration.
		/// MoveGroupChoose then jumps straight to the location page and resets the start button
		/// from the room selection, overriding the enable state that UpdateCostLabel set. The map
		/// is locked and the map music swapped for as long as the window is open.
		/// </summary>
		public override void ShowInWindow(Action onShow = null)
		{
			AudioController.Instance.PlayAudio("ui_window", false, false, false, false);
			base.ShowInWindow(onShow);
			MapViewController.LockedMap(true);
			_marketingChoose.UpdateStartInformation();
			CalculationController.TimeRent = 2;
			UpdateCostLabel();
			MoveGroupChoose(ThemeSelectionWindow.StepTypeE.Room, true);
			UpdateLockeds();
			_isThemeSelected = false;
			WindowsController.Instance.PartyPopUpWindow.HideOutWindow(null);
			AudioController.Instance.StopAllAudio(AudioController.ChannelTypeE.Music);
			AudioController.Instance.PlayAudio("TycoonMap3", true, false, true, true);
			ShowShadow(true);
		}

		/// <summary>
		/// Refreshes which theme posters and characters are available from the player's unlocked
		/// lists each time the window opens.
		/// </summary>
		private void UpdateLockeds()
		{
			_themeChoose.SetActiveTheme(PlayerDataController.GetPlayerData().GetAvailThemes());
			_personChoose.SetActivePersons(PlayerDataController.GetPlayerData().GetAvailPerson());
		}

		/// <summary>
		/// Undoes the side effects of ShowInWindow: it unlocks the map, switches the music back,
		/// clears the shadow alpha and removes the mod icons.
		/// </summary>
		public override void HideOutWindow(Action onShow = null)
		{
			_personChoose.HideAllPartical();
			base.HideOutWindow(onShow);
			MapViewController.LockedMap(false);
			AudioController.Instance.PlayAudio("ui_window", false, false, false, true);
			AudioController.Instance.StopAllAudio(AudioController.ChannelTypeE.Music);
			AudioController.Instance.PlayAudio("TycoonMap1", true, false, true, true);
			_shadow.alpha = 0f;
			_modsController.Reset();
		}

		/// <summary>
		/// Returns the wizard to an empty state: no room, theme or background, auto party off,
		/// cleared labels and posters, and calculation values reset before the capacity and
		/// electricity readouts are zeroed. The auto party entry is dropped from this window but is
		/// not refunded here; AbortAutoParty handles the refund.
		/// </summary>
		public void ResetAllChoose()
		{
			_progressBar.value = 0f;
			_currentThemeType = ThemeSelectionWindow.ThemeTypeE.None;
			_currentRoomType = ThemeSelectionWindow.RoomTypeE.None;
			_currentBackgroundType = ThemeSelectionWindow.BackgroundTypeE.None;
			_autoPartyToggle.value = false;
			ShowAutoPartyCheckBox(false);
			IsAutoParty = false;
			AutoPartyData = null;
			_isThemeSelected = false;
			SetThemeDescriction(string.Empty);
			SetThemeInfo(string.Empty);
			SetRoomTitle(string.Empty);
			_marketingChoose.ResetValue();
			ResetCurrentTheme();
			_themeChoose.ShowAllShadow(false);
			ShowThemePosterIcon(false);
			CalculationController.ResetAllValues();
			SetCrowd(0);
			SetElectricity(0);
			_marketingChoose.ResetValue();
			_personChoose.ResetChoose();
			_themeChoose.HidePosters();
		}

		/// <summary>
		/// Instantiates the shared background template once under the background group;
		/// ChangeLocationBackground then swaps its sprites for each location.
		/// </summary>
		private void LoadLocationBackground()
		{
			string path = "Windows/ThemeSelectionWindow/Backgrounds/BackgroundTemplate";
			GameObject gameObject = Resources.Load(path) as GameObject;
			_locationBackground = new LocationBackground(NGUITools.AddChild(_groupBackground, gameObject));
		}

		/// <summary>
		/// Called when a location is opened. ResetAllChoose runs first, so any earlier theme,
		/// characters and fee are cleared before the new room is applied. The title outline keeps
		/// the hue and saturation of the room's day colour with its brightness forced to 0.35,
		/// giving a darker tone of the same colour.
		/// </summary>
		public void ChangeLocationBackground(ThemeSelectionWindow.BackgroundTypeE backgroundType, int roomId)
		{
			ResetAllChoose();
			_locationBackground.SetSpriteIcon(PartyData.GetRoomData(roomId).icon);
			_locationBackground.SetSpriteBackground(PartyData.GetPlaceData(backgroundType).image);
			_locationBackground.Show(true);
			_currentBackgroundType = backgroundType;
			RoomData roomData = PartyData.GetRoomData(roomId);
			_roomChoose.SetRoom(roomData);
			_titleBg.color = CalendarDay.GetColor(roomData.dayType);
			ThemeSelectionWindow.roomColor = roomData.dayType;
			HSBColor hsbcolor = HSBColor.FromColor(_titleBg.color);
			hsbcolor.b = 0.35f;
			_titleLabel.effectColor = HSBColor.ToColor(hsbcolor);
			SetCrowd(CalculationController.MaxVisitorsBasedOnPlace);
			SetElectricity(CalculationController.ElectricityBasedOnPlace);
			SetCompatibility();
			AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "OpenLocation", roomId);
		}

		/// <summary>
		/// Accepting a poster shows a tip if the same theme was used for the player's previous
		/// party. It then records the theme, enables Next, and loads the theme's mods twice, once
		/// with the flag false and once with it true. It also looks for a profitable earlier party
		/// to offer as an auto party. Popularity is scaled by 10, so a theme popularity of 7 gives
		/// MaxPopularity 70.
		/// </summary>
		public void ChangeCurrentTheme(ThemePoster theme)
		{
			if (PlayerDataController.IsPrevThemeType(theme.GetThemeType()))
			{
				TipController.ShowTip(TipController.TipMessageE.ThemesInRow, false);
			}
			_isThemeSelected = true;
			_themeChoose.ShowAllShadow(true);
			SetThemeDescriction(theme.GetData().name);
			SetThemePosterIcon(theme.GetSpriteName());
			ShowThemePosterIcon(true);
			_currentThemeType = theme.GetThemeType();
			SetCompatibility();
			SetActiveNextButton(!(_currentThemeType == ThemeSelectionWindow.ThemeTypeE.None));
			_modsController.Reset();
			_modsController.SetInvert(true);
			_modsController.SetMods(PartyData.GetModsTheme(theme.GetData().id, false), false);
			_modsController.SetMods(PartyData.GetModsTheme(theme.GetData().id, true), true);
			_autoPartyBase = FindSamePartyData();
			ShowAutoPartyCheckBox(_autoPartyBase != null);
			if (_autoPartyBase == null)
			{
				_autoPartyToggle.value = false;
			}
			CalculationController.PaymentPerPerson = theme.GetData().payments;
			CalculationController.MaxPopularity = theme.GetData().popularity * 10;
			SetCrowd();
			AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "AcceptTheme", theme.GetData().id);
		}

		/// <summary>
		/// Recomputes the per-guest payment from the current theme, or 0 when no theme is chosen.
		/// </summary>
		public void UpdateCheckValue()
		{
			CalculationController.PaymentPerPerson = ((_currentThemeType == ThemeSelectionWindow.ThemeTypeE.None) ? 0 : PartyData.GetThemeData(_currentThemeType).payments);
		}

		/// <summary>
		/// Adds the theme's funForPay to the day's hype through the day events controller; it does
		/// nothing when no theme is chosen.
		/// </summary>
		public void UpdateHypeValue()
		{
			if (_currentThemeType != ThemeSelectionWindow.ThemeTypeE.None)
			{
				DayEventsController.ProcessValueByDay((float)PartyData.GetThemeData(_currentThemeType).funForPay, DayEventsController.DayEventType.Hype);
			}
		}

		public void ResetCurrentTheme()
		{
			_currentThemeType = ThemeSelectionWindow.ThemeTypeE.None;
			SetThemeDescriction(string.Empty);
			SetThemeInfo(string.Empty);
			ShowThemePosterIcon(false);
			SetCompatibility();
			SetActiveNextButton(!(_currentThemeType == ThemeSelectionWindow.ThemeTypeE.None));
			_modsController.Reset();
		}

		/// <summary>
		/// The room id is cast directly to RoomTypeE, and the room's cost, sound, size and
		/// electricity limit are written into the calculation controller before the capacity
		/// readout and cost label are refreshed from them.
		/// </summary>
		public void ChangeCurrentRoom(RoomData roomData)
		{
			_currentRoomType = (ThemeSelectionWindow.RoomTypeE)roomData.id;
			CalculationController.CostRoom = roomData.cost;
			PlayerDataController.GetPlayerData().RoomSound = roomData.sound;
			CalculationController.MaxVisitorsBasedOnPlace = roomData.square;
			CalculationController.ElectricityBasedOnPlace = roomData.max_electricity;
			SetCrowd(CalculationController.MaxVisitorsBasedOnPlace);
			SetRoomTitle(roomData.name);
			SetActiveNextButton(!(_currentRoomType == ThemeSelectionWindow.RoomTypeE.None));
			UpdateCostLabel();
			SetCompatibility();
			AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "AcceptLocation", roomData.id);
		}

		/// <summary>
		/// Slides the page strip so the target page's clip sits at x 0, using the negative of that
		/// clip's local x. It also sets the start button and title for the page. Particles play
		/// only on the character page, and poster hover is cleared when leaving the theme page.
		/// </summary>
		private void MoveGroupChoose(ThemeSelectionWindow.StepTypeE step, bool instant = false)
		{
			_isMoveChooseGroup = true;
			SetProgressBarStep(step);
			float groupX = 0f;
			switch (step)
			{
			case ThemeSelectionWindow.StepTypeE.Room:
				groupX = 0f;
				SetActiveNextButton(!(_currentRoomType == ThemeSelectionWindow.RoomTypeE.None));
				SetTitleLabel(Lang.Transl("Location preview"));
				break;
			case ThemeSelectionWindow.StepTypeE.Theme:
				groupX = -_themeChoose.clip.transform.localPosition.x;
				SetActiveNextButton(!(_currentThemeType == ThemeSelectionWindow.ThemeTypeE.None));
				SetTitleLabel(Lang.Transl("Please choose theme"));
				break;
			case ThemeSelectionWindow.StepTypeE.Person:
				groupX = -_personChoose.clip.transform.localPosition.x;
				_personChoose.PlayAllParticle();
				SetActiveNextButton(true);
				SetTitleLabel(Lang.Transl("Please choose characters"));
				break;
			case ThemeSelectionWindow.StepTypeE.Marketing:
				groupX = -_marketingChoose.clip.transform.localPosition.x;
				_marketingChoose.UpdateOnStart();
				SetActiveNextButton(true);
				SetTitleLabel(Lang.Transl("Please choose entry fee"));
				break;
			}
			if (step != ThemeSelectionWindow.StepTypeE.Person)
			{
				_personChoose.HideAllPartical();
			}
			if (step != ThemeSelectionWindow.StepTypeE.Theme)
			{
				_themeChoose.DeHoveredAll();
			}
			// The instant path sets the step and clears the moving flag at once; the tweened path
			// does this in the completion callback, and only then shows the theme posters.
			if (instant)
			{
				_groupChoose.transform.localPosition = new Vector3(groupX, _groupChoose.transform.localPosition.y, 0f);
				_currentStep = step;
				_isMoveChooseGroup = false;
				_groupBottom.UpdateButttonLabel(step);
				return;
			}
			HOTween.To(_groupChoose.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(groupX, _groupChoose.transform.localPosition.y, 0f), false).Ease(EaseType.EaseInOutBack).OnComplete(delegate()
			{
				_currentStep = step;
				_isMoveChooseGroup = false;
				if (_currentStep == StepTypeE.Theme)
				{
					_themeChoose.ShowPosters();
				}
			}));
			_groupBottom.UpdateButttonLabel(step);
		}

		/// <summary>
		/// Ignored while a slide is running. Moves one page forward and never past the last one.
		/// With the auto party active, the character page is skipped because the copied party
		/// brings its own characters, so Theme goes straight to Marketing.
		/// </summary>
		private void MoveNext()
		{
			if (_isMoveChooseGroup)
			{
				return;
			}
			int stepIndex = (int)_currentStep;
			int stepCount = Enum.GetNames(typeof(ThemeSelectionWindow.StepTypeE)).Length;
			if (stepIndex < stepCount - 1)
			{
				_currentStep = (ThemeSelectionWindow.StepTypeE)(stepIndex + 1);
				if (IsAutoParty && _currentStep == ThemeSelectionWindow.StepTypeE.Person)
				{
					_currentStep = ThemeSelectionWindow.StepTypeE.Marketing;
				}
				ShowAutoPartyCheckBox(_currentStep == ThemeSelectionWindow.StepTypeE.Theme && _autoPartyBase != null && _isThemeSelected);
				MoveGroupChoose(_currentStep, false);
			}
		}

		/// <summary>
		/// Mirrors MoveNext: steps back one page, and from Marketing with the auto party active it
		/// skips the character page back to Theme. The Room page is the lower bound; BackAction
		/// closes the window there instead.
		/// </summary>
		private void MoveBack()
		{
			if (_isMoveChooseGroup)
			{
				return;
			}
			int stepIndex = (int)_currentStep;
			if (stepIndex > 0)
			{
				_currentStep = (ThemeSelectionWindow.StepTypeE)(stepIndex - 1);
				if (IsAutoParty && _currentStep == ThemeSelectionWindow.StepTypeE.Person)
				{
					_currentStep = ThemeSelectionWindow.StepTypeE.Theme;
				}
				ShowAutoPartyCheckBox(_currentStep == ThemeSelectionWindow.StepTypeE.Theme && _autoPartyBase != null);
				MoveGroupChoose(_currentStep, false);
			}
		}

		/// <summary>
		/// On the last page, it either books the auto party or starts the party. On the theme page,
		/// any auto party entry registered earlier is removed first. A new one is created only if
		/// the toggle is still on, so going back and forward again leaves at most one entry
		/// registered.
		/// </summary>
		private void StartAction()
		{
			if ((int)_currentStep == Enum.GetNames(typeof(ThemeSelectionWindow.StepTypeE)).Length - 1)
			{
				if (IsAutoParty)
				{
					AddAutoParty();
				}
				else
				{
					StartParty();
				}
			}
			else
			{
				if (_currentStep == ThemeSelectionWindow.StepTypeE.Theme && AutoPartyData != null)
				{
					PlayerDataController.GetPlayerData().RemoveAutoParty(AutoPartyData);
					AutoPartyData = null;
				}
				if (IsAutoParty && _currentStep == ThemeSelectionWindow.StepTypeE.Theme)
				{
					InitAutoPartyData();
				}
				MoveNext();
			}
		}

		/// <summary>
		/// Picks the most recent earlier party with the current room and theme that was not itself
		/// an auto party and whose profit minus spending is above zero. For example, Profit 900 and
		/// Spent 1000 gives -100, so that party is skipped. Returns null when none match.
		/// </summary>
		private WinScreenData FindSamePartyData()
		{
			List<WinScreenData> prevParties = PlayerDataController.GetPlayerData().GetPrevParties();
			IEnumerable<WinScreenData> source = prevParties.Where((WinScreenData party) => party.RoomType == _currentRoomType && party.ThemeType == _currentThemeType && !party.IsAutoParty && party.Profit - party.Spent > 0);
			if (source.Count<WinScreenData>() > 0)
			{
				return source.Last<WinScreenData>();
			}
			return null;
		}

		/// <summary>
		/// Needs AutoPartyData from InitAutoPartyData, created when the player left the theme page.
		/// It fills in the booking, charges the room cost, and closes the window without loading a
		/// level.
		/// </summary>
		private void AddAutoParty()
		{
			if (_currentBackgroundType == ThemeSelectionWindow.BackgroundTypeE.None || _currentRoomType == ThemeSelectionWindow.RoomTypeE.None)
			{
				return;
			}
			FillAutoPartyData();
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
			HideWindow(null);
		}

		/// <summary>
		/// The screen fades out first, and the result data, counters and feed are prepared only
		/// inside the fade callback. Result data is written before LoadLevel, which takes the
		/// background and room enum names as the level identifiers.
		/// </summary>
		private void StartParty()
		{
			if (_currentBackgroundType == ThemeSelectionWindow.BackgroundTypeE.None || _currentRoomType == ThemeSelectionWindow.RoomTypeE.None || _isStartParty)
			{
				return;
			}
			_isStartParty = true;
			CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
			MapInflectorController.Instance.PreloadMode = MapInflectorController.PreloadModeE.OnlyLoad;
			ShadowNguiController.FadeIn(0.5f, delegate()
			{
				_isStartParty = false;
				SetWinScreenData();
				CalculationController.ResetDebugBalanceData();
				PlayerDataController.ResetLikesCnt();
				PartyData.FeedUIData.ClearAndSaveData(5);
				BrisazoWorkshop.LoadLevel(_currentBackgroundType.ToString(), _currentRoomType.ToString());
				PlayerItemDataController.ResupplyAll();
				AnalyticsController.SendAnalyticsEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "StartParty", 1);
			}, ShadowNguiController.LoaderImageE.Random);
		}

		/// <summary>
		/// Copies the matching earlier party into a new auto party entry, adds it to the player
		/// data, and hides the checkbox so the choice cannot change after leaving the theme page.
		/// </summary>
		private void InitAutoPartyData()
		{
			if (_autoPartyBase == null)
			{
				return;
			}
			ShowAutoPartyCheckBox(false);
			AutoPartyData = new AutoPartyData(_autoPartyBase);
			PlayerDataController.GetPlayerData().AddAutoParty(AutoPartyData);
		}

		/// <summary>
		/// Stamps the auto party with today's calendar date, room and entry fee. It then subtracts
		/// the room cost from cash and marks the room's world icon. The fan counts for the five
		/// guest grades come from the marketing page, and LockFans holds those fans for this party.
		/// </summary>
		private void FillAutoPartyData()
		{
			CalendarData currentDayData = CalendarDataController.GetCurrentDayData();
			AutoPartyData.Date = new DateTime(currentDayData.year, currentDayData.month, currentDayData.day);
			AutoPartyData.ThemeSpriteName = _themeChoose.GetSpriteName(AutoPartyData.ThemeType);
			AutoPartyData.RoomId = _roomChoose.GetRoomData().id;
			AutoPartyData.RoomCost = _roomChoose.GetRoomData().cost;
			AutoPartyData.MarketingSliderValue = _marketingChoose.GetMarketingValue();
			PlayerDataController.ChangeCashCnt(-AutoPartyData.RoomCost);
			WorldIconController.Instance.SetAutoParty(_roomChoose.GetRoomData().id, true);
			int count;
			int count2;
			int count3;
			int count4;
			int count5;
			_marketingChoose.GetPeopleCount(out count, out count2, out count3, out count4, out count5);
			AutoPartyData.SetFansCnt(PeopleGradeE.Common, count);
			AutoPartyData.SetFansCnt(PeopleGradeE.Blue, count2);
			AutoPartyData.SetFansCnt(PeopleGradeE.Yellow, count3);
			AutoPartyData.SetFansCnt(PeopleGradeE.Red, count4);
			AutoPartyData.SetFansCnt(PeopleGradeE.Velvet, count5);
			AutoPartyData.LockFans();
		}

		/// <summary>
		/// Undoes FillAutoPartyData only for an entry still in the player's auto party list: it
		/// frees the locked fans, refunds the room cost and removes the entry. It returns early
		/// when nothing is registered.
		/// </summary>
		private void AbortAutoParty()
		{
			if (AutoPartyData == null || !PlayerDataController.GetPlayerData().GetAutoPartyList().Contains(AutoPartyData))
			{
				return;
			}
			AutoPartyData.FreeFans();
			PlayerDataController.ChangeCashCnt(AutoPartyData.RoomCost);
			PlayerDataController.GetPlayerData().RemoveAutoParty(AutoPartyData);
		}

		/// <summary>
		/// Builds the result record that is stored in PartyData before the level loads. Room and
		/// theme go into the calculation controller and theme mods are loaded before any visitor
		/// figures are read, because those figures depend on them.
		/// </summary>
		private void SetWinScreenData()
		{
			List<ThemeSelectionWindow.PersonTypeE> personTypes = new List<ThemeSelectionWindow.PersonTypeE>();
			List<string> personSprites = new List<string>();
			for (int i = 0; i < _personChoose.GetPersonSlotsList().Count; i++)
			{
				PersonSlot personSlot = _personChoose.GetPersonSlotsList()[i];
				personTypes.Add(personSlot.GetPersonType());
				personSprites.Add(personSlot.GetPersonSpriteName());
			}
			WinScreenData winScreenData = new WinScreenData();
			winScreenData.IsAutoParty = false;
			CalendarData currentDayData = CalendarDataController.GetCurrentDayData();
			winScreenData.Date = new DateTime(currentDayData.year, currentDayData.month, currentDayData.day);
			winScreenData.LocationType = _currentBackgroundType;
			winScreenData.RoomType = _currentRoomType;
			winScreenData.ThemeType = _currentThemeType;
			winScreenData.PersonTypeList = personTypes;
			winScreenData.PersonsSpriteNameList = personSprites;
			winScreenData.ThemeSpriteName = _themeChoose.GetSpriteName(_currentThemeType);
			winScreenData.LocationIconSpriteName = PartyData.GetRoomData(_currentRoomType).icon;
			CalculationController.CurrentRoomType = _currentRoomType;
			CalculationController.CurrentThemeType = _currentThemeType;
			CalculationController.LoadThemeMods();
			PlayerDataController.GetTestData().PeoplesInParty = CalculationController.VisitorsCountOnParty;
			winScreenData.Comes = CalculationController.AllVisitorsPayOnParty;
			// Guests who stay are capped by the room size; for example, 250 final visitors in a
			// room of size 200 gives 200.
			winScreenData.Stay = Mathf.Min(CalculationController.FinalCountPartyVisitors, CalculationController.MaxVisitorsBasedOnPlace);
			winScreenData.Thrilled = CalculationController.Enjoyed;
			winScreenData.Disappointed = CalculationController.GetAllDisappointmentCount();
			// Enjoyed is whatever is left of the paying guests: Comes 100, Thrilled 30 and
			// Disappointed 10 gives 60.
			winScreenData.Enjoyed = winScreenData.Comes - winScreenData.Thrilled - winScreenData.Disappointed;
			winScreenData.Spent = CalculationController.GetCostParty();
			winScreenData.MarketingSliderValue = _marketingChoose.GetMarketingValue();
			winScreenData.RoomId = _roomChoose.GetRoomData().id;
			WindowsController.Instance.GameHUDWindow.ClearMinusPeoples();
			PartyData.WinScreenData = winScreenData;
		}

		/// <summary>
		/// Runs when the dimmed backdrop is clicked, refunding any registered auto party before
		/// closing.
		/// </summary>
		private void CloseWindow()
		{
			AbortAutoParty();
			HideWindow(null);
		}

		/// <summary>
		/// On the location page this closes the wizard and refunds a pending auto party; on any
		/// other page it goes back one page.
		/// </summary>
		public void BackAction()
		{
			if (_currentStep == ThemeSelectionWindow.StepTypeE.Room)
			{
				AbortAutoParty();
				HideWindow(null);
				return;
			}
			MoveBack();
		}

		/// <summary>
		/// Clears all choices and the auto party flag, zooms the world view out and removes the
		/// backdrop, then lets the world icon controller tween the window away and run OnComplete.
		/// </summary>
		public void HideWindow(Action OnComplete = null)
		{
			ResetAllChoose();
			IsAutoParty = false;
			WorldIconController.Instance.ZoomOut(0.8f);
			ShowShadow(false);
			WorldIconController.Instance.TweenThemeSelectionWindow(false, OnComplete);
		}

		private void ArrowLeftAction()
		{
			MoveBack();
		}

		private void ArrowRightAction()
		{
			MoveNext();
		}

		public void SetRoomTitle(string text)
		{
			_titleRoomLabel.text = text.ToUpper();
		}

		public void SetThemeDescriction(string text)
		{
			_titleThemeLabel.text = text;
		}

		public void SetThemeInfo(string text)
		{
			_infoThemeLabel.text = text;
		}

		public void SetCrowd(int count)
		{
			_groupBottom.SetCapacityValue(NumericFormatOut(count));
		}

		public void SetElectricity(int count)
		{
			_groupBottom.SetElectricityValue(NumericFormatOut(count));
		}

		public void SetCrowd()
		{
		}

		public void SetThemePosterIcon(string name)
		{
			_themePosterIcon.spriteName = name;
		}

		/// <summary>
		/// The label is cleared and its text property tweened toward the uppercase string over 0.45
		/// seconds, so each new page title animates in rather than appearing at once.
		/// </summary>
		private void SetTitleLabel(string text)
		{
			text = text.ToUpper();
			_titleLabel.text = string.Empty;
			HOTween.To(_titleLabel, 0.45f, new TweenParms().Prop("text", text, false).Ease(EaseType.Linear));
		}

		/// <summary>
		/// Beyond enabling the button, this dims its icon and label to dark grey (0.1 on each
		/// channel) when disabled and restores white when enabled.
		/// </summary>
		public void SetActiveNextButton(bool state)
		{
			ButtonBase startButton = _groupBottom.GetStartButton();
			startButton.SetActiveShadowEffect(state);
			startButton.GetButtonComp().isEnabled = state;
			Color color = (!state) ? new Color(0.1f, 0.1f, 0.1f) : Color.white;
			startButton.SetIconColor(color);
			startButton.SetLabelColor(color);
		}

		/// <summary>
		/// Showing pops the poster in by shrinking it from 3x to normal scale. Hiding fades its
		/// alpha to 0 and deactivates the object only after the fade ends.
		/// </summary>
		public void ShowThemePosterIcon(bool state)
		{
			if (state)
			{
				_themePosterIcon.alpha = 1f;
				_themePosterIcon.transform.localScale = new Vector3(3f, 3f, 1f);
				_themePosterIcon.gameObject.SetActive(true);
				HOTween.To(_themePosterIcon.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false).Ease(EaseType.EaseInBack));
			}
			else
			{
				_themePosterIcon.transform.localScale = new Vector3(1f, 1f, 1f);
				HOTween.To(_themePosterIcon, 0.2f, new TweenParms().Prop("alpha", 0, false).Ease(EaseType.Linear).OnComplete(delegate()
				{
					_themePosterIcon.gameObject.SetActive(false);
				}));
			}
		}

		/// <summary>
		/// Looks up how well the current theme fits the current room and passes that multiplier,
		/// plus the rent time combined with the theme data, to the balance controller. It is called
		/// after each room or theme change, including when the theme is reset to None.
		/// </summary>
		private void SetCompatibility()
		{
			PartyCompatibilityData partyCompatibilityData = PartyData.ParseCompatibility(_currentThemeType, _currentRoomType);
			BallanceController.SetPlaceCompatibilityFunMult(partyCompatibilityData.compatibility);
			BallanceController.SetCurrentTimeMult(CalculationController.TimeRent, PartyData.GetThemeData(_currentThemeType));
		}

		public bool CheckCompatibility(ThemeSelectionWindow.BackgroundTypeE locType, ThemeSelectionWindow.ThemeTypeE themeType)
		{
			int num = (int)locType;
			int num2 = (int)themeType;
			bool result = false;
			Dictionary<int, bool> dictionary = null;
			Dictionary<int, Dictionary<int, bool>> dictionary2 = null;
			if (dictionary2 == null)
			{
				return false;
			}
			if (dictionary2.TryGetValue(num, out dictionary))
			{
				dictionary.TryGetValue(num2, out result);
			}
			return result;
		}

		public bool IsThemeUnknown()
		{
			return _currentThemeType == ThemeSelectionWindow.ThemeTypeE.None;
		}

		/// <summary>
		/// Shows the total party cost in red and disables Start when it is above the player's cash;
		/// otherwise it shows it in white and enables Start. A cost equal to the cash is allowed:
		/// 500 against 500 returns true.
		/// </summary>
		public bool UpdateCostLabel()
		{
			bool result = false;
			int costParty = CalculationController.GetCostParty();
			Color color = Color.white;
			Color color2 = Color.red;
			if (costParty > PlayerDataController.GetCashCnt())
			{
				color = color2;
				SetActiveNextButton(false);
			}
			else
			{
				SetActiveNextButton(true);
				result = true;
			}
			_groupBottom.SetRentValue(NumericFormatOut(costParty) + "$", color);
			return result;
		}

		/// <summary>
		/// Removes the per-frame InputUpdate registered in Init and destroys the page helpers; the
		/// window should not be used after this.
		/// </summary>
		public override void Destruct()
		{
			base.Destruct();
			_isStartParty = false;
			FrameCreator.RemoveNormal(new Action(InputUpdate));
			_shadowButton.Destruct();
			_groupBottom.Destruct();
			_themeChoose.Destruct();
			_personChoose.Destruct();
			_roomChoose.Destruct();
			_marketingChoose.Destruct();
			_groupBottom = null;
			_groupChoose = null;
			_groupBackground = null;
		}

		public bool IsAutoParty { get; set; }

		/// <summary>
		/// Builds the window from its prefab and finds each child by name, so renamed prefab
		/// objects break these lookups. The backdrop collider starts disabled until ShowShadow
		/// enables it. Five face-control types are opened on the player data. Input polling is
		/// registered last, once every field it reads has been assigned.
		/// </summary>
		public WindowBase Init(WindowsController.WindowTidE windowtid)
		{
			GameObject gameObject = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ThemeSelectionWindow/ThemeSelectionWindow"));
			UIPanel panel = gameObject.GetComponent<UIPanel>();
			base.Init(panel, windowtid);
			this._groupChoose = GOManager.GetChildByName(base.DragContent.cachedGameObject, "GroupChoose");
			this._groupBackground = GOManager.GetChildByName(base.DragContent.cachedGameObject, "GroupBackground");
			this._groupBottom = new GroupBottom(GOManager.GetChildByName(base.DragContent.gameObject, "GroupBottom"), this);
			this._groupBottom.GetStartButton().SetAction(new Action(this.StartAction));
			this._groupBottom.GetStartButton().SetHoverEnter(new Action(this.StartButtonHoverEnter));
			this._groupBottom.GetStartButton().SetHoverExit(new Action(this.StartButtonHoverExit));
			this._groupBottom.GetBackButton().SetAction(new Action(this.BackAction));
			this._groupBottom.GetBackButton().SetHoverEnter(new Action(this.BackButtonHoverEnter));
			this._groupBottom.GetBackButton().SetHoverEnter(new Action(this.BackButtonHoverEnter));
			this._groupBottom.GetBackButton().SetHoverExit(new Action(this.BackButtonHoverExit));
			this._titleLabel = GOManager.GetChildByName(base.DragContent.cachedGameObject, "Title").GetComponent<UILabel>();
			this._titleBg = GOManager.GetChildByName(base.DragContent.cachedGameObject, "TitleBg").GetComponent<UISprite>();
			this._titleRoomLabel = GOManager.GetChildByName(base.DragContent.cachedGameObject, "LabelTitle").GetComponent<UILabel>();
			this._themeLabel = GOManager.GetChildByName(base.DragContent.cachedGameObject, "LabelTheme").GetComponent<UILabel>();
			this._themeLabel.text = Lang.Transl("Theme");
			this._titleThemeLabel = GOManager.GetChildByName(base.DragContent.cachedGameObject, "Theme").GetComponent<UILabel>();
			this._infoThemeLabel = GOManager.GetChildByName(base.DragContent.cachedGameObject, "ThemeInfo").GetComponent<UILabel>();
			this._themePosterIcon = GOManager.GetChildByName(base.DragContent.cachedGameObject, "ThemePosterIcon").GetComponent<UISprite>();
			this._shadow = GOManager.GetChildByName(base.Clip.cachedGameObject, "Shadow").GetComponent<UISprite>();
			this._shadowButton = base.AddButton(this._shadow.GetComponent<UIButton>(), new Action(this.CloseWindow), "button");
			this._collider = this._shadow.GetComponent<BoxCollider>();
			this._collider.enabled = false;
			this._progressBar = GOManager.GetChildByName(this._groupBottom.cachedGameObject, "ProgressBar").GetComponent<UIProgressBar>();
			this._progressBar.value = 0f;
			this._themeChoose = new ThemeChoose(GOManager.GetChildByName(this._groupChoose, "ThemeChoose"), this);
			this._personChoose = new PersonChoose(GOManager.GetChildByName(this._groupChoose, "PersonChoose"), this);
			this._roomChoose = new RoomChoose(GOManager.GetChildByName(this._groupChoose, "RoomChoose"), this);
			this._marketingChoose = new MarketingChoose(GOManager.GetChildByName(this._groupChoose, "MarketingChoose"), this);
			this._modsController = new ModsController(GOManager.GetChildByName(base.DragContent.cachedGameObject, "ModsIcon"));
			this._autoPartyGo = GOManager.GetChildByName(base.DragContent.cachedGameObject, "AutoParty");
			this._autoPartyToggle = GOManager.GetChildByName(this._autoPartyGo, "Toggle").GetComponent<UIToggle>();
			EventDelegate.Add(this._autoPartyToggle.onChange, new EventDelegate.Callback(this.OnAutoPartyToggle));
			this.ShowAutoPartyCheckBox(false);
			PlayerDataController.OpenFaceControll(FaceControll.FaceControllType.PartyTycoon);
			PlayerDataController.OpenFaceControll(FaceControll.FaceControllType.Ladies);
			PlayerDataController.OpenFaceControll(FaceControll.FaceControllType.Vip);
			PlayerDataController.OpenFaceControll(FaceControll.FaceControllType.Panda);
			PlayerDataController.OpenFaceControll(FaceControll.FaceControllType.HighBallers);
			this.LoadLocationBackground();
			base.SetPosition(new Vector3(0f, 0f, 0f));
			base.SetSpeedShow(0.1f);
			base.SetSpeedHide(0.05f);
			this.SetThemeDescriction(string.Empty);
			this.SetThemeInfo(string.Empty);
			this.SetRoomTitle(string.Empty);
			this.ShowThemePosterIcon(false);
			this.SetActiveNextButton(false);
			AudioController.LoadAudio("TycoonMap3");
			FrameCreator.AddNormal(new Action(this.InputUpdate), 0f, false);
			return this;
		}

		/// <summary>
		/// Keeps IsAutoParty in step with the checkbox; this also fires when code sets the toggle's
		/// value, as ResetAllChoose and ChangeCurrentTheme do.
		/// </summary>
		private void OnAutoPartyToggle()
		{
			IsAutoParty = this._autoPartyToggle.value;
		}

		/// <summary>
		/// Pushes IsAutoParty back into the checkbox, the reverse of OnAutoPartyToggle.
		/// </summary>
		public void UpdateAutoPartyToggle()
		{
			this._autoPartyToggle.value = IsAutoParty;
		}

		private void ShowAutoPartyCheckBox(bool show)
		{
			this._autoPartyGo.SetActive(show);
		}

		public MarketingChoose GetMarketingChoose()
		{
			return this._marketingChoose;
		}
	}
}
