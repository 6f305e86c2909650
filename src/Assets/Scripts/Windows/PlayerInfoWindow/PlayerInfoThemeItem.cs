/*
 * Wraps one entry of the theme tab list. It tints the grade sprite from the theme's day type,
 * shows a hover frame while the pointer is over it and an active frame while it is selected. On
 * click it asks the owning tab to show its details and to make it the only selected entry.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	public class PlayerInfoThemeItem
	{
		private PlayerInfoThemeTab _themeTab;
		private ThemeData _themeData;

		private bool _isSelected;

		private UISprite _grade;
		private ButtonBase _button;
		private GameObject _frame;
		private GameObject _frameActive;
		private GameObject _clip;

		public PlayerInfoThemeItem(GameObject clip, ThemeData themeData, PlayerInfoThemeTab tab)
		{
			_clip = clip;
			_themeTab = tab;
			_themeData = themeData;
			_isSelected = false;

			UIButton button = clip.GetComponent<UIButton>();
			_button = new ButtonBase();
			_button.Init(button, ClickAction, "button");
			_button.SetHoverEnter(OnHoverEnter);
			_button.SetHoverExit(OnHoverExit);

			_frame = GOManager.GetChildByName(clip, "Frame");
			_frameActive = GOManager.GetChildByName(clip, "FrameActive");
			_grade = GOManager.GetChildByName(clip, "Grade").GetComponent<UISprite>();
			// dayType must be a name of CalendarDay.ColorE, since Enum.Parse throws on any other
			// string.
			_grade.color = CalendarDay.GetColor((CalendarDay.ColorE) System.Enum.Parse(typeof (CalendarDay.ColorE), _themeData.dayType));
			_isSelected = false;
			_frame.SetActive(false);
			_frameActive.SetActive(false);
			_button.SetSprite(_themeData.face);
		}

		public Color GetColorByGrade()
		{
			return Color.white;
		}

		private void OnHoverExit()
		{
			_frame.gameObject.SetActive(false);
		}

		private void OnHoverEnter()
		{
			_frame.gameObject.SetActive(true);
		}

		public ThemeData GetThemeData()
		{
			return _themeData;
		}

		public void SetSelect(bool act)
		{
			_isSelected = act;
			_frameActive.SetActive(_isSelected);
		}
		
		/// <summary>
		/// DeselectAll clears this item too, so _isSelected is false when the toggle runs, and a
		/// click always leaves the item selected.
		/// </summary>
		private void ClickAction()
		{
			_themeTab.FillDescription(_themeData);
			_themeTab.DeselectAll();
			
			SetSelect(!_isSelected);
		}
	}
}
