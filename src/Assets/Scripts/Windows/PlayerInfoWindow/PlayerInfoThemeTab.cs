/*
 * Builds the theme tab of the player info window. It finds the description widgets and scroll
 * controls under the given clip, then creates one list item per available theme, ordered by day
 * type, and shows the first theme's details. Items call back into FillDescription and DeselectAll
 * on click, so the tab keeps the single selection. Destruct blanks the panel and drops the items.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	public class PlayerInfoThemeTab
	{
		private readonly List<PlayerInfoThemeItem> _themeList = new List<PlayerInfoThemeItem>();

		private GameObject _clip;
		private WindowBase _base;

		private UISprite _themeIcon;
		private UILabel _themeTitle;
		private UILabel _themeDescr;
		
		private UIScrollView _scrollView;
		private UIGrid _grid;
		private UIScrollBar _scrollBar;
		
		public PlayerInfoThemeTab(GameObject clip, WindowBase winBase)
		{
			_clip = clip;
			_base = winBase;

			// Widgets must be found before LoadThemes, which fills _grid, resets _scrollBar and
			// writes the description.
			InitDescription();
			InitScroll();

			LoadThemes();
		}

		private void InitDescription()
		{
			var description = GameObjectManager.GOManager.GetChildByName(_clip, "Description");
			
			_themeIcon = GameObjectManager.GOManager.GetChildByName(description, "Icon").GetComponent<UISprite>();
			_themeTitle = GameObjectManager.GOManager.GetChildByName(description, "Title").GetComponent<UILabel>();
			_themeDescr = GameObjectManager.GOManager.GetChildByName(description, "Description").GetComponent<UILabel>();

			_themeIcon.spriteName = string.Empty;
			_themeTitle.text = string.Empty;
			_themeDescr.text = string.Empty;
		}

		private void InitScroll()
		{
			var scroll = GameObjectManager.GOManager.GetChildByName(_clip, "Scroll");
			
			_scrollView = GameObjectManager.GOManager.GetChildByName(scroll, "ScrollView").GetComponent<UIScrollView>();
			_grid = GameObjectManager.GOManager.GetChildByName(_scrollView.gameObject, "Grid").GetComponent<UIGrid>();
			_scrollBar = GameObjectManager.GOManager.GetChildByName(scroll, "ScrollBar").GetComponent<UIScrollBar>();

			var buttonUp = GameObjectManager.GOManager.GetChildByName(scroll, "ButtonUp");
			_base.AddButton(buttonUp.GetComponent<UIButton>(), UpClick);

			var buttonDown = GameObjectManager.GOManager.GetChildByName(scroll, "ButtonDown");
			_base.AddButton(buttonDown.GetComponent<UIButton>(), DownClick);
		}

		private void UpClick()
		{
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value - 1f / _scrollBar.numberOfSteps);
		}

		private void DownClick()
		{
			// Advances one bar step, clamped to 1: with numberOfSteps 4, a value of 0.9 plus 0.25
			// becomes 1.
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value + 1f / _scrollBar.numberOfSteps);
		}

		private void LoadThemes()
		{
			var original = Resources.Load("Windows/GameHUDWindow/PlayerInfoTheme") as GameObject;

			var availThemes = PlayerDataController.GetPlayerData().GetAvailThemes();
			// Theme ids are cast to ThemeTypeE for the lookup. Ids without a table entry give
			// null, which is logged and removed.
			var themes = availThemes.Select((int t) => PartyData.GetThemeData((ThemeSelectionWindow.ThemeSelectionWindow.ThemeTypeE) t)).ToList();

			if (themes.Contains(null))
			{
				Debug.Log("<color=red>[Table Error]</color> PlayerDataController.GetPlayerData().GetAvailThemes()");
				themes.RemoveAll(e => e == null);
			}

			var list = new List<ThemeData>();
			// Themes are grouped by dayType in this order and keep their original order within a
			// group. A theme whose dayType is none of these is not shown.
			string[] grades = { "Common", "Yellow", "Blue", "Red", "Velvet" };
			for (int gradeIndex = 0; gradeIndex < grades.Length; gradeIndex++)
			{
				list.AddRange(themes.Where(theme => theme.dayType.Equals(grades[gradeIndex])));
			}

			for (int i = 0; i < list.Count; i++)
			{
				var item = new PlayerInfoThemeItem(NGUITools.AddChild(_grid.gameObject, original), list[i], this);
				_themeList.Add(item);
			}
			_scrollBar.value = 0;
			
			// The first item can be selected directly, without DeselectAll, because every new item
			// starts unselected.
			if (_themeList.Count > 0)
			{
				_themeList[0].SetSelect(true);
				FillDescription(_themeList[0].GetThemeData());
			}
		}

		public void DeselectAll()
		{
			_themeList.ForEach(e => e.SetSelect(false));
		}

		/// <summary>
		/// Called by items on click, before they become the selected one.
		/// </summary>
		public void FillDescription(ThemeData data)
		{
			_themeIcon.spriteName = data.face;
			_themeTitle.text = data.name;
			_themeDescr.text = data.info;
		}

		public void Destruct()
		{
			_themeIcon.spriteName = string.Empty;
			_themeTitle.text = string.Empty;
			_themeDescr.text = string.Empty;

			DeselectAll();
			_themeList.Clear();
		}
	}
}
