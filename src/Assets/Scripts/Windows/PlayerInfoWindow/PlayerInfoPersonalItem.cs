/*
 * One selectable staff entry in the personnel grid. It shows the person's face on the button and
 * tints a grade marker. Hovering lights a spot, and selection shows both the spot and a cylinder.
 * A click asks the owning tab to fill its description and clear every selection, and then selects
 * this entry.
 */
using UnityEngine;
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	/// <summary>
	/// Класс отвечает за один пункт в гриде персонала
	/// </summary>
	public class PlayerInfoPersonalItem
	{
		private PersonData _persData;
		private bool _isSelected;

		private GameObject _clip;
		private PlayerInfoPersonalTab _persTab;

		private ButtonBase _button;

		private UISprite _face;
		private GameObject _spot;
		private GameObject _cylinder;
		private UISprite _grade;

		public PlayerInfoPersonalItem(GameObject clip, PersonData data, PlayerInfoPersonalTab tab)
		{
			_clip = clip;
			_persTab = tab;
			_persData = data;

			_isSelected = false;

			UIButton btn = clip.GetComponent<UIButton>();
			_button = new ButtonBase();
			_button.Init(btn, ClickAction, "button");
			_button.SetHoverEnter(OnHoverEnter);
			_button.SetHoverExit(OnHoverExit);

			_spot = clip.GetChildByName("Spot");
			_cylinder = clip.GetChildByName("Cylinder");
			_face = _button.GetBackgroundSprite();

			_grade = clip.GetChildByName("Grade").GetComponent<UISprite>();
			// The grade string must match a CalendarDay.ColorE name exactly, or Enum.Parse throws
			// and the entry is not built.
			_grade.color = CalendarDay.GetColor((CalendarDay.ColorE)Enum.Parse(typeof(CalendarDay.ColorE), _persData.grade));

			_isSelected = false;
			_spot.SetActive(false);
			_cylinder.SetActive(false);

			SetPersonSprite(_persData);
		}

		public void SetPersonSprite(PersonData data)
		{
			_button.SetSprite(data.face);
			_face.cachedTransform.localPosition = Vector3.zero;
			// The position is reset before the offset is added, so calling this again does not
			// stack offsets. faceOffset needs at least two elements.
			_face.cachedTransform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0);
			_face.MakePixelPerfect();

			// Faces taller than 38 are shrunk to 38 with the aspect kept, and the offset is scaled
			// by the same factor. A 76-tall face gives fix 0.5, so an offset of (10, 20) becomes
			// (5, 10).
			if(_face.height > 38) {
				float fix = 38f / _face.height;
				_face.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				_face.height = 38;
				_face.cachedTransform.localPosition = Vector3.zero;
				_face.cachedTransform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0) * fix;
				_face.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			}
			_face.cachedTransform.localScale = new Vector3(3, 3, 1);
		}

		public PersonData GetPersonData()
		{
			return _persData;
		}

		private void OnHoverExit()
		{
			// A selected entry keeps its spot lit when the pointer leaves.
			if(_isSelected) {
				return;
			}
			_spot.SetActive(false);
		}

		private void OnHoverEnter()
		{
			_spot.SetActive(true);
		}

		public void SetSelect(bool act)
		{
			_isSelected = act;
			_spot.SetActive(_isSelected);
			_cylinder.SetActive(_isSelected);
		}

		private void ClickAction()
		{
			_persTab.FillDescription(_persData);
			_persTab.DeselectAll();

			// DeselectAll has already cleared _isSelected, so a click always selects this entry.
			SetSelect(!_isSelected);
		}
	}
}
