/*
 * One selectable room entry in the locations grid of the player info window. It wraps the cloned
 * clip's button around a RoomData. Hovering toggles the arcs overlay. A click asks the owning tab
 * to show the room's details, clears every entry's selection, and then selects this one.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	/// <summary>
	/// Класс отвечает за один пункт в гриде локаций
	/// </summary>
	public class PlayerInfoLocationItem
	{
		private RoomData _roomData;
		private bool _isSelected;

		private GameObject _clip;
		private PlayerInfoLocationTab _locTab;

		private ButtonBase _button;

		private GameObject _arcs;
		private GameObject _selected;
		private UISprite _grade;

		public PlayerInfoLocationItem(GameObject clip, RoomData data, PlayerInfoLocationTab tab)
		{
			_clip = clip;
			_locTab = tab;
			_roomData = data;

			_isSelected = false;

			UIButton btn = clip.GetComponent<UIButton>();
			_button = new ButtonBase();
			_button.Init(btn, ClickAction, "button");
			_button.SetHoverEnter(OnHoverEnter);
			_button.SetHoverExit(OnHoverExit);

			_arcs = clip.GetChildByName("Arcs");
			_selected = clip.GetChildByName("Selected");

			_grade = clip.GetChildByName("Grade").GetComponent<UISprite>();
			// The grade tint comes from the room's dayType, the same value the tab sorts entries
			// by.
			_grade.color = CalendarDay.GetColor(_roomData.dayType);

			_isSelected = false;
			_arcs.SetActive(false);
			_selected.SetActive(false);
			_button.GetButtonComp().pixelSnap = true;
			_button.SetSprite(_roomData.icon);
			_button.GetButtonComp().transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
		}

		private void OnHoverExit()
		{
			_arcs.gameObject.SetActive(false);
		}

		private void OnHoverEnter()
		{
			_arcs.gameObject.SetActive(true);
		}

		private void ClickAction()
		{
			_locTab.FillDescription(_roomData);
			_locTab.DeselectAll();

			// DeselectAll has just set _isSelected to false, so this always passes true. A click
			// therefore leaves this entry as the only selected one, even if it was already
			// selected.
			SetSelect(!_isSelected);
		}

		public void SetSelect(bool act)
		{
			_isSelected = act;
			_selected.SetActive(_isSelected);
		}

		public RoomData GetRoomData()
		{
			return _roomData;
		}
	}
}
