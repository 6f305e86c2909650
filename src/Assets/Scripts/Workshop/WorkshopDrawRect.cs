/*
 * Draws the drag-selection box with one sliced sprite and tests edit items against it. The sprite
 * and start point are static, so every instance shares them, and Init must load the sprite before
 * the box is shown or tested. While dragging, ShowDrawRect resizes the box and UpdateSelectionRay
 * hovers one touched item; FinishDrawingAction applies the selection and hides the box.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop {
	public class WorkshopDrawRect {

		private static tk2dSlicedSprite _cursorZoneSprite;
		private static Vector2 _startDrawPoint;
		private static Vector2 _selectZoneSize;

		public WorkshopDrawRect() {}
	
		public void Init()
		{
			_cursorZoneSprite = GOManager.LoadFromResources("Workshop/WSZoneGizmo").GetComponent<tk2dSlicedSprite>();
		}

		public void ShowDrawRect(bool inversedColor)
		{
			_cursorZoneSprite.gameObject.SetActive(true);
			_cursorZoneSprite.transform.position = _startDrawPoint;

			Vector2 mousePosition = WorkshopInputController.GetMousePosition();

			// Width grows as the mouse moves right and height as it moves down: start (2, 5) and
			// mouse (6, 1) give (4, 4).
			_selectZoneSize = new Vector2(mousePosition.x - _startDrawPoint.x, _startDrawPoint.y - WorkshopInputController.GetMousePosition().y);
			_cursorZoneSprite.dimensions = _selectZoneSize;

			if (inversedColor)
			{
				_cursorZoneSprite.color = Color.cyan;
			}
			else
			{
				_cursorZoneSprite.color = Color.white;
			}
		}

		public void SetStartDrawingPoint(Vector2 pos)
		{
			_startDrawPoint = pos;
		}


		public Vector3 GetPosition()
		{
			return _cursorZoneSprite.transform.position;
		}

		public void SetPosition(Vector3 position)
		{
			_cursorZoneSprite.transform.position = position;
		}

		/// <summary>
		/// Hit bounds take the sprite's x and y extent with a depth of 1000, so items at any z can
		/// intersect. Hidden, locked and, in the in-game editor, non in-game items are skipped. Of
		/// the items touched by renderer or icon, only the one with the lowest z is hovered, and
		/// none while a tile corner is highlighted; the result says whether anything was touched.
		/// </summary>
		public bool UpdateSelectionRay()
		{
			List<WorkshopEditItem> checkedEditItems = new List<WorkshopEditItem>();
			bool hasAny = false;

			List<WorkshopEditItem> list = WorkshopController.GetItemsList();

			foreach (WorkshopEditItem e in list)
			{
				if (!e.IsVisible() || e.IsLocked() || (BrisazoWorkshop.IsIngameEditor && !e.GetData().IsIngameItem))
				{
					continue;
				}
				e.SetHovered(false);

				Vector2 hitCenter = _cursorZoneSprite.GetComponent<Renderer>().bounds.center;
				Vector3 hitSize = new Vector3(_cursorZoneSprite.GetComponent<Renderer>().bounds.size.x, _cursorZoneSprite.GetComponent<Renderer>().bounds.size.y, 1000f);
				Bounds hitBounds = new Bounds(hitCenter, hitSize);

				if (e.GetRendererObject().bounds.Intersects(hitBounds) || (e.GetRenderIcon() != null && e.GetRenderIcon().bounds.Intersects(hitBounds)))
				{
					checkedEditItems.Add(e);
					hasAny = true;
				}
				e.SetHovered(false);
			}

			WorkshopEditItem hasHoverItem = checkedEditItems.OrderBy(e => e.Clip.transform.position.z).FirstOrDefault();
			if (hasHoverItem != null && !WorkshopTileCornerController.IsAnyHighlighted())
			{
				hasHoverItem.SetHovered(true);
			}

			return hasAny;
		}

		public void HideDrawRect()
		{
			_selectZoneSize = Vector2.zero;
			// Lets HideDrawRect run before Init or after Destruct, when no sprite exists.
			if (_cursorZoneSprite == null)
			{
				return;
			}
			_cursorZoneSprite.dimensions = Vector2.zero;
			_cursorZoneSprite.gameObject.SetActive(false);
		}

		public void FinishDrawingAction(bool deselect)
		{
			// Without Ctrl the box replaces the selection; with Ctrl it adds to it, or removes
			// items when deselect is set.
			if (!WorkshopInputController.GetInputData().CtrlHold)
			{
				WorkshopController.DeselectAll();
			}

			List<WorkshopEditItem> list = WorkshopController.GetItemsList();
			foreach (WorkshopEditItem e in list)
			{
				if (!e.IsVisible() || e.IsLocked() || (BrisazoWorkshop.IsIngameEditor && !e.GetData().IsIngameItem))
				{
					continue;
				}

				Vector2 hitCenter = _cursorZoneSprite.GetComponent<Renderer>().bounds.center;
				Vector3 hitSize = new Vector3(_cursorZoneSprite.GetComponent<Renderer>().bounds.size.x, _cursorZoneSprite.GetComponent<Renderer>().bounds.size.y, 1000f);
				Bounds hitBounds = new Bounds(hitCenter, hitSize);

				if (e != null && e.GetRendererObject() != null)
				{
					if (e.GetRendererObject().bounds.Intersects(hitBounds))
					{
						e.SetSelected(!deselect);
					}
				}
			}

			HideDrawRect();
		}

		public void Destruct()
		{
			_cursorZoneSprite = null;
		}
	}
}
