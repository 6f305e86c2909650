/*
 * Builds the personal tab of the player info window. It finds the description widgets and scroll
 * controls under the given clip, then creates one list item per available person from a prefab,
 * ordered by grade, and shows the first person's details. Items call back into the tab through
 * FillDescription and DeselectAll when clicked, so the tab holds the shared selection and detail
 * state. Destruct blanks the panel and drops the items.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	public class PlayerInfoPersonalTab
	{
		/// <summary>
		/// Items in display order; index 0 is the one selected after loading.
		/// </summary>
		private readonly List<PlayerInfoPersonalItem> _personalList = new List<PlayerInfoPersonalItem>();

		private GameObject _clip;
		private WindowBase _base;

		private UISprite _personIcon;
		private UISpriteAnimation _personAnimation;
		private UILabel _personCost;
		private UILabel _personTitle;
		private UILabel _personDescr;
		
		private UIScrollView _scrollView;
		private UIGrid _grid;
		private UIScrollBar _scrollBar;
		
		private string _cost;
		
		public PlayerInfoPersonalTab(GameObject clip, WindowBase winBase)
		{
			_clip = clip;
			_base = winBase;

			// Both lookups must come before LoadPersonal, which adds children to _grid, resets
			// _scrollBar and writes the description labels.
			InitDescription();
			InitScroll();

			// Translated once and reused as the prefix of every cost line, e.g. "Cost: $120".
			_cost = Lang.Transl("Cost");
			
			LoadPersonal();
		}

		private void InitDescription()
		{
			var description = GameObjectManager.GOManager.GetChildByName(_clip, "Description");
			
			_personIcon = GameObjectManager.GOManager.GetChildByName(description, "Icon").GetComponent<UISprite>();
			_personAnimation = _personIcon.gameObject.GetComponent<UISpriteAnimation>();
			_personTitle = GameObjectManager.GOManager.GetChildByName(description, "Title").GetComponent<UILabel>();
			_personDescr = GameObjectManager.GOManager.GetChildByName(description, "Description").GetComponent<UILabel>();
			_personCost = GameObjectManager.GOManager.GetChildByName(description, "Cost").GetComponent<UILabel>();

			_personAnimation.namePrefix = string.Empty;
			_personIcon.spriteName = string.Empty;
			_personTitle.text = string.Empty;
			_personDescr.text = string.Empty;
			_personCost.text = string.Empty;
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
			// Moves back one bar step: with numberOfSteps 5 a step is 0.2, so a value of 0.1
			// becomes -0.1 and is clamped to 0.
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value - 1f / _scrollBar.numberOfSteps);
		}

		private void DownClick()
		{
			_scrollBar.value = Mathf.Clamp01(_scrollBar.value + 1f / _scrollBar.numberOfSteps);
		}

		private void LoadPersonal()
		{
			var original = Resources.Load("Windows/GameHUDWindow/PlayerInfoPersonal") as GameObject;
			
			// Person ids are mapped to table entries. An id with no entry yields null, which is
			// logged and removed so later code can read fields without null checks.
			var persons = PlayerDataController.GetPlayerData().GetAvailPerson();
			var personDataList = persons.Select(PartyData.GetPersonData).ToList();

			if (personDataList.Contains(null))
			{
				Debug.Log("<color=red>[Table Error]</color> PlayerDataController.GetPlayerData().GetAvailPerson()");
				personDataList.RemoveAll(e => e == null);
			}

			var list = new List<PersonData>();
			// Persons are regrouped in this order of grade and keep their GetAvailPerson order
			// within a grade. A person whose grade is none of these five is left out of the list.
			string[] grades = { "Common", "Yellow", "Blue", "Red", "Velvet" };
			for (int gradeIndex = 0; gradeIndex < grades.Length; gradeIndex++)
			{
				list.AddRange(personDataList.Where(person => person.grade.Equals(grades[gradeIndex])));
			}

			for (int i = 0; i < list.Count; i++)
			{
				var item = new PlayerInfoPersonalItem(NGUITools.AddChild(_grid.gameObject, original), list[i], this);
				_personalList.Add(item);
			}
			
			// Recomputes the scroll view's content bounds now that the grid has new children.
			_scrollView.InvalidateBounds();
			_scrollBar.value = 0;
			
			// With no persons, the panel stays blank as set in InitDescription.
			if (_personalList.Count > 0)
			{
				_personalList[0].SetSelect(true);
				FillDescription(_personalList[0].GetPersonData());
			}
		}

		public void DeselectAll()
		{
			_personalList.ForEach(e => e.SetSelect(false));
		}

		/// <summary>
		/// Writes the detail panel for one person; items call this before DeselectAll when clicked.
		/// </summary>
		public void FillDescription(PersonData data)
		{
			_personIcon.spriteName = data.face;
			_personTitle.text = data.name;
			_personDescr.text = data.description;
			_personAnimation.namePrefix = data.face;
			_personCost.text = _cost + ": $" + data.cost;

			SetPersonSprite(data);

			// The animation prefix drops the last two characters of face, so face must be at least
			// two characters long or Substring throws; e.g. "abc01" gives the prefix "abc".
			_personAnimation.namePrefix = data.face.Substring(0, data.face.Length - 2);
		}

		public void SetPersonSprite(PersonData data)
		{
			_personIcon.spriteName = data.face;
			// Position is reset before the offset is added, so repeated calls do not pile up
			// offsets.
			_personIcon.transform.localPosition = Vector2.zero;
			_personIcon.transform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0);
			_personIcon.MakePixelPerfect();

			// A sprite taller than 38 pixels at native size is shrunk to 38, with its width
			// following the aspect ratio, and its offset is scaled by the same factor. Height 76
			// gives a factor of 0.5, so an offset of (10, 4) becomes (5, 2).
			if (_personIcon.height > 38)
			{
				float factor = 38.0f / _personIcon.height;

				_personIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				_personIcon.height = 38;

				_personIcon.transform.localPosition = Vector2.zero;
				_personIcon.transform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0) * factor;

				// Aspect locking is only needed while the height is set, so it is released
				// afterwards.
				_personIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			}

			_personIcon.transform.localScale = new Vector3(4, 4, 1);
		}

		public void Destruct()
		{
			// Returns the panel to the blank state set by InitDescription and stops the icon
			// animation.
			_personAnimation.namePrefix = string.Empty;
			_personAnimation.StopAndReset();
			_personIcon.spriteName = string.Empty;
			_personTitle.text = string.Empty;
			_personDescr.text = string.Empty;
			_personCost.text = string.Empty;

			DeselectAll();
			_personalList.Clear();
		}
	}
}
