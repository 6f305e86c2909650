using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// The resize handles of the tile rectangle: highlights the one under the cursor, drags it to
	/// resize the rectangle and applies the new size to the selected tiled object.
	/// </summary>
	public static class WorkshopTileCornerController
	{
		private static readonly List<WorkshopTileCorner> _cornersList = new List<WorkshopTileCorner>();
		private static WorkshopDrawTileRect _tileRect;
		private static WorkshopTileCorner _resizingCorner;
		private static Vector2 _startMousePos;

		public static void AddNewCorner(tk2dSprite clip, WorkshopTileCorner.CornerE cornerType)
		{
			_cornersList.Add(new WorkshopTileCorner(clip, cornerType));
		}

		public static void SettiledRectRef(WorkshopDrawTileRect tileRect)
		{
			_tileRect = tileRect;
		}

		public static List<WorkshopTileCorner> GetcornersList()
		{
			return _cornersList;
		}

		/// <summary>
		/// Puts each handle at the middle of its edge of the rectangle (anchored at its lower left).
		/// </summary>
		public static void UpdateCornersPosition()
		{
			tk2dSlicedSprite rect = _tileRect.GetBaseSprite();
			Vector3 pos = rect.transform.position;
			Vector2 dim = rect.dimensions;
			foreach (WorkshopTileCorner corner in _cornersList)
			{
				Vector2 p;
				switch (corner.GetCornerType())
				{
					case WorkshopTileCorner.CornerE.Up: p = new Vector2(pos.x + dim.x / 2f, pos.y + dim.y); break;
					case WorkshopTileCorner.CornerE.Down: p = new Vector2(pos.x + dim.x / 2f, pos.y); break;
					case WorkshopTileCorner.CornerE.Left: p = new Vector2(pos.x, pos.y + dim.y / 2f); break;
					default: p = new Vector2(pos.x + dim.x, pos.y + dim.y / 2f); break;
				}
				Transform t = corner.GetClip().transform;
				t.position = new Vector3(p.x, p.y, t.position.z);
			}
		}

		/// <summary>
		/// A shown handle is highlighted while the cursor is over it.
		/// </summary>
		public static void UpdateHighlights(Vector2 mousePos)
		{
			if (_tileRect == null || _tileRect.GetBaseSprite() == null)
			{
				return;
			}
			foreach (WorkshopTileCorner corner in _cornersList)
			{
				bool over = false;
				if (corner.GetClip().gameObject.activeInHierarchy)
				{
					Bounds b = corner.GetClip().GetComponent<Renderer>().bounds;
					over = mousePos.x >= b.min.x && mousePos.x <= b.max.x && mousePos.y >= b.min.y && mousePos.y <= b.max.y;
				}
				corner.SetHighlighted(over);
			}
		}

		public static int GetHighlightedCount()
		{
			return _cornersList.Count(e => e.IsHighlighted());
		}

		public static bool IsAnyHighlighted()
		{
			return _cornersList.Any(e => e.IsHighlighted());
		}

		/// <summary>
		/// Moves the edge of the highlighted handle with the cursor; the opposite edge stays.
		/// </summary>
		public static void UpdateResizing(Vector2 mousePos)
		{
			if (_resizingCorner == null)
			{
				_resizingCorner = _cornersList.FirstOrDefault(e => e.IsHighlighted());
				_startMousePos = mousePos;
				if (_resizingCorner == null)
				{
					return;
				}
			}
			Vector2 delta = mousePos - _startMousePos;
			Vector2 dim = _tileRect.GetCachedDim();
			Vector3 pos = _tileRect.GetCachedPosition();
			switch (_resizingCorner.GetCornerType())
			{
				case WorkshopTileCorner.CornerE.Right: dim.x += delta.x; break;
				case WorkshopTileCorner.CornerE.Up: dim.y += delta.y; break;
				case WorkshopTileCorner.CornerE.Left: dim.x -= delta.x; pos.x += delta.x; break;
				case WorkshopTileCorner.CornerE.Down: dim.y -= delta.y; pos.y += delta.y; break;
			}
			dim = new Vector2(Mathf.Max(dim.x, 1f), Mathf.Max(dim.y, 1f));
			tk2dSlicedSprite rect = _tileRect.GetBaseSprite();
			rect.dimensions = dim;
			rect.transform.position = pos;
			UpdateCornersPosition();
		}

		/// <summary>
		/// Gives the selected tiled object the rectangle's new size and place.
		/// </summary>
		public static void FinishResize()
		{
			if (_resizingCorner == null)
			{
				return;
			}
			_resizingCorner = null;
			_cornersList.ForEach(e => e.SetHighlighted(false));

			WorkshopEditItem item = WorkshopController.GetItemsList().FirstOrDefault(e => e.GetData().IsSelected
				&& e.GetData().IsConstructable(UObjectContructorData.SpriteBaseTypeE.Tiled));
			if (item == null)
			{
				return;
			}
			tk2dSlicedSprite rect = _tileRect.GetBaseSprite();
			Vector3 shift = rect.transform.position - _tileRect.GetCachedPosition();
			UObjectContructorData constructData = item.GetData().UobjRef.GetSpawnerData().ConstuctData;
			constructData.Dimensions = rect.dimensions;
			item.TranslateObject(shift);
			ConstructorController.ApplyData(item.Clip, constructData);
			item.GetData().UpdateSpawnerData();
		}

		public static void Destruct()
		{
			_cornersList.Clear();
			_tileRect = null;
			_resizingCorner = null;
		}
	}
}
