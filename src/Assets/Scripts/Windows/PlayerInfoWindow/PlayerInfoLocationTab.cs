/*
 * Runs the locations tab of the player info window. The constructor caches the description
 * widgets, wires the scroll buttons, and turns the label keys into translated prefixes. It then
 * fills the grid with one PlayerInfoLocationItem per available room and selects the first entry.
 * Items call back into DeselectAll and FillDescription when clicked, and FillDescription writes
 * the selected room into the description panel.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.Windows;


namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	/// <summary>
	/// Класс отвечает за логику таба локаций
	/// </summary>
	public class PlayerInfoLocationTab
	{
		/// <summary>
		/// These start as localization keys. The constructor replaces them with translated prefixes
		/// such as "Rent: $", and FillDescription appends values to those prefixes.
		/// </summary>
		private string _rent = @"Rent";
		private string _capacity = @"Capacity";
		private string _electricity = @"Electricity";

		private GameObject _clip;
		private WindowBase _base;

		private UISprite _locIcon;
		private UITexture _locPreview;
		private UILabel _locTitle;
		private UILabel _locRent;
		private UILabel _locCapacity;
		private UILabel _locElectricity;

		private UIScrollView _scrollView;
		private UIGrid _grid;
		private UIScrollBar _scrollBar;

		private List<PlayerInfoLocationItem> _locList = new List<PlayerInfoLocationItem>();

		public PlayerInfoLocationTab(GameObject clip, WindowBase winBase)
		{
			_clip = clip;
			_base = winBase;

			// The description widgets and the translated prefixes must both be ready before
			// LoadLocations, because it calls FillDescription for the first room.
			InitDescription();
			InitScroll();

			_rent = Lang.Transl(_rent) + @": $";
			_capacity = Lang.Transl(_capacity) + @": ";
			_electricity = Lang.Transl(_electricity) + @": ";
			LoadLocations();
		}

		/// <summary>
		/// Инициализация первой части окна
		/// </summary>
		private void InitDescription()
		{
			GameObject description = _clip.GetChildByName("Description");

			_locIcon = description.GetChildByName("Icon").GetComponent<UISprite>();
			_locPreview = description.GetChildByName("Preview").GetComponent<UITexture>();
			_locTitle = description.GetChildByName("Title").GetComponent<UILabel>();
			_locRent = description.GetChildByName("Rent").GetComponent<UILabel>();
			_locCapacity = description.GetChildByName("Capacity").GetComponent<UILabel>();
			_locElectricity = description.GetChildByName("Electricity").GetComponent<UILabel>();

			_locIcon.spriteName = string.Empty;
			_locPreview.alpha = 0f;
			_locTitle.text = string.Empty;
			_locRent.text = string.Empty;
			_locCapacity.text = string.Empty;
			_locElectricity.text = string.Empty;
		}

		/// <summary>
		/// Инициализация скролла с локациями
		/// </summary>
		private void InitScroll()
		{
			GameObject scrollGO = _clip.GetChildByName("Scroll");

			_scrollView = scrollGO.GetChildByName("ScrollView").GetComponent<UIScrollView>();
			_grid = _scrollView.gameObject.GetChildByName("Grid").GetComponent<UIGrid>();
			_scrollBar = scrollGO.GetChildByName("ScrollBar").GetComponent<UIScrollBar>();

			GameObject btnUp = scrollGO.GetChildByName("ButtonUp");
			_base.AddButton(btnUp.GetComponent<UIButton>(), UpClick, "button");
			GameObject btnDown = scrollGO.GetChildByName("ButtonDown");
			_base.AddButton(btnDown.GetComponent<UIButton>(), DownClick, "button");
		}

		private void UpClick()
		{
			// Each click moves the bar by one step, 1/numberOfSteps. With 5 steps, 0.1 - 0.2 is
			// clamped to 0.
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value - 1f / _scrollBar.numberOfSteps);
		}

		private void DownClick()
		{
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value + 1f / _scrollBar.numberOfSteps);
		}

		/// <summary>
		/// Загрузка доступных локаций
		/// </summary>
		private void LoadLocations()
		{
			GameObject locPref = Resources.Load(@"Windows/GameHUDWindow/PlayerInfoLocation") as GameObject;
			List<int> availIDs = PlayerDataController.GetPlayerData().GetAvailRoom();
			// A room ID with no table entry maps to null. Those entries are logged once and
			// removed, so the grid skips them.
			List<RoomData> loadedLocs = availIDs.Select(PartyData.GetRoomData).ToList();

			if(loadedLocs.Contains(null)) {
				Debug.Log(@"<color=red>[Table Error]</color> PlayerDataController.GetPlayerData().GetAvailRoom()");
				loadedLocs.RemoveAll(e => e == null);
			}

			List<RoomData> sortedLocs = new List<RoomData>();

			CalendarDay.ColorE[] grades = {
                CalendarDay.ColorE.Common,
				CalendarDay.ColorE.Yellow,
				CalendarDay.ColorE.Blue,
				CalendarDay.ColorE.Red,
                CalendarDay.ColorE.Velvet,
            };

			// Rooms are grouped by grade in the listed order, and each group keeps the order of
			// the available IDs. A room whose dayType is not in this list gets no entry. The Where
			// runs inside AddRange in the same pass, so each lambda reads the current gradeIndex.
			for(int gradeIndex = 0; gradeIndex < grades.Length; gradeIndex++) {
				sortedLocs.AddRange(loadedLocs.Where(loc => loc.dayType.Equals(grades[gradeIndex])));
			}

			for(int i = 0; i < sortedLocs.Count; i++) {
				PlayerInfoLocationItem item = new PlayerInfoLocationItem(NGUITools.AddChild(_grid.gameObject, locPref), sortedLocs[i], this);
				_locList.Add(item);
			}

			// Bounds are recomputed after the clones are added so the scroll range covers them,
			// and the bar is then reset to the start.
			_scrollView.InvalidateBounds();
			_scrollBar.value = 0f;

			// With no rooms, nothing is selected and the description keeps the blank state set by
			// InitDescription.
			if(_locList.Count > 0) {
				_locList[0].SetSelect(true);
				FillDescription(_locList[0].GetRoomData());
			}
		}

		/// <summary>
		/// Снять выбор со всех локаций. Вызывается перед заполнением данных при переключении локаций
		/// </summary>
		public void DeselectAll()
		{
			_locList.ForEach(e => e.SetSelect(false));
		}

		/// <summary>
		/// Заполнение данных о выбранной локации
		/// </summary>
		/// <param name="data">Данные о локации</param>
		public void FillDescription(RoomData data)
		{
			_locIcon.spriteName = data.icon;
			_locIcon.MakePixelPerfect();
			_locIcon.transform.localScale = new Vector3(2, 2, 1);
			_locPreview.alpha = 1f;
			string preview = data.preview;
			// Rooms without a preview fall back to a fixed placeholder texture from the same
			// resource folder.
			if(string.IsNullOrEmpty(data.preview)) {
				preview = "NoPic_25x25";
			}

			_locPreview.mainTexture = Resources.Load(@"Textures/RoomBagrounds/" + preview) as Texture;
			_locTitle.text = data.name;
			// Rent shows the raw table cost, without the day-event adjustment applied in
			// PartyPopUpWindow.
			_locRent.text = _rent + data.cost;
			_locCapacity.text = _capacity + data.square;
			_locElectricity.text = _electricity + data.max_electricity;
		}

		public void Destruct()
		{
			// Returns the description widgets to the same blank state InitDescription sets.
			_locIcon.spriteName = string.Empty;
			_locPreview.alpha = 0f;
			_locTitle.text = string.Empty;
			_locRent.text = string.Empty;
			_locCapacity.text = string.Empty;
			_locElectricity.text = string.Empty;
		}
	}
}
