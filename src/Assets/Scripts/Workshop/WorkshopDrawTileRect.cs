/*
 * Draws a sliced-sprite rectangle gizmo in the workshop. It either fits the gizmo around the
 * selected item that can be built as Tiled, with corner handles, or stretches it from a start
 * point to the mouse. Init must run first: it loads the sprite, registers its four corner sprites
 * with WorkshopTileCornerController and hands this instance to it. The sprite and vectors are
 * static, so every instance shares one gizmo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
namespace Assets.Scripts.Workshop
{
	public class WorkshopDrawTileRect
	{
		/// <summary>
		/// Null before Init and after Destruct; HideDrawRect returns early while it is null.
		/// </summary>
		private static tk2dSlicedSprite _cursorZoneSprite;
		private static Vector2 _startDrawPoint;
		private static Vector2 _viewZoneSize;
		private static Vector2 _cachedDimension;
		private static Vector2 _cachedPosition;
		/// <summary>
		/// Refilled on each UpdateSizeToItems with the selected items that can be built as Tiled.
		/// </summary>
		private readonly List<WorkshopEditItem> _itemsList = new List<WorkshopEditItem>();
		
		
		public void Init()
		{
			// The loaded gizmo must have children named Down, Up, Left and Right, which are looked
			// up below.
			_cursorZoneSprite = GameObjectManager.GOManager.LoadFromResources("Workshop/WSTileGizmo").GetComponent<tk2dSlicedSprite>();
			
			// Locate and add a new corners sprites
			WorkshopTileCornerController.AddNewCorner(GameObjectManager.GOManager.GetChildByName(_cursorZoneSprite.gameObject, "Down").GetComponent<tk2dSprite>(), WorkshopTileCorner.CornerE.Down);
			WorkshopTileCornerController.AddNewCorner(GameObjectManager.GOManager.GetChildByName(_cursorZoneSprite.gameObject, "Up").GetComponent<tk2dSprite>(), WorkshopTileCorner.CornerE.Up);
			WorkshopTileCornerController.AddNewCorner(GameObjectManager.GOManager.GetChildByName(_cursorZoneSprite.gameObject, "Left").GetComponent<tk2dSprite>(), WorkshopTileCorner.CornerE.Left);
			WorkshopTileCornerController.AddNewCorner(GameObjectManager.GOManager.GetChildByName(_cursorZoneSprite.gameObject, "Right").GetComponent<tk2dSprite>(), WorkshopTileCorner.CornerE.Right);
			
			// Runs after the four corners are registered, so the controller has both the corners
			// and this rect.
			WorkshopTileCornerController.SettiledRectRef(this);
			
		}
		public void UpdateSizeToItems()
		{
			_itemsList.Clear();
			var selecteditems = new List<WorkshopEditItem>();
			selecteditems.AddRange(WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected && e.GetData().IsConstructable(UObjectContructorData.SpriteBaseTypeE.Tiled)).ToList());
			
			// More than one matching item hides the gizmo, so past this check the list holds zero
			// or one item.
			if(selecteditems.Count > 1) {
				HideDrawRect();
				return;
			}
			_itemsList.AddRange(WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected && e.GetData().IsConstructable(UObjectContructorData.SpriteBaseTypeE.Tiled)));
			// With no matching item, the gizmo is hidden and nothing else is updated.
			_cursorZoneSprite.gameObject.SetActive(_itemsList.Count > 0);
			if(_itemsList.Count <= 0) {
				return;
			}

			var bound = _itemsList[0].GetData().UobjRef.Face.GetComponent<Renderer>().bounds;
			var startPos = new Vector2(float.PositiveInfinity, float.PositiveInfinity);

			foreach (var item in _itemsList)
			{
				// The start point is the lowest min x and min y over all faces; bound.min is not
				// used for it.
				if (item.GetData().UobjRef.Face.GetComponent<Renderer>().bounds.min.x < startPos.x)
				{
					startPos.x = item.GetData().UobjRef.Face.GetComponent<Renderer>().bounds.min.x;
				}
				if (item.GetData().UobjRef.Face.GetComponent<Renderer>().bounds.min.y < startPos.y)
				{
					startPos.y = item.GetData().UobjRef.Face.GetComponent<Renderer>().bounds.min.y;
				}
				
				// The bounds start from the first face, so the origin is not taken in; only
				// bound.max is read below.
				bound.Encapsulate(item.GetData().UobjRef.Face.GetComponent<Renderer>().bounds);
			}

			// Example: a face with min (2,3) and max (6,5) puts the gizmo at (2,3) with dimensions
			// (4,2); z is kept.
			_cursorZoneSprite.transform.position = new Vector3(startPos.x, startPos.y, _cursorZoneSprite.transform.position.z);
			_cursorZoneSprite.dimensions = new Vector2(bound.max.x - startPos.x, bound.max.y - startPos.y);
			// These cached values are what GetCachedDim and GetCachedPosition return until the
			// next fit.
			_cachedDimension = _cursorZoneSprite.dimensions;
			_cachedPosition = _cursorZoneSprite.transform.position;
			
			// Reached only with exactly one matching item, so this is that item's constructor
			// data.
			var obj = selecteditems.FirstOrDefault().GetData().UobjRef.GetSpawnerData().ConstuctData;
			foreach (var corner in WorkshopTileCornerController.GetcornersList())
			{
				// Every corner is enabled first; only walls then turn some off.
				corner.GetClip().gameObject.SetActive(true);
				if (obj.IsWall)
				{
					// A Left or Right wall keeps only its Left and Right handles, and an Up or
					// Down wall only its Up and Down handles.
					if (corner.GetCornerType() == WorkshopTileCorner.CornerE.Left ||
					    corner.GetCornerType() == WorkshopTileCorner.CornerE.Right)
					{
						corner.GetClip().gameObject.SetActive(obj.WallDirection == WallItemData.DirectionE.Left ||
						                                      obj.WallDirection == WallItemData.DirectionE.Right);
					}
					else
					{
						corner.GetClip().gameObject.SetActive(obj.WallDirection == WallItemData.DirectionE.Up ||
						                                      obj.WallDirection == WallItemData.DirectionE.Down);
					}
				}
			}
			// Runs after the dimensions and cache are set.
			WorkshopTileCornerController.UpdateCornersPosition();
		}
		
		public Vector2 GetCachedDim() => _cachedDimension;
		public Vector3 GetCachedPosition() => _cachedPosition;
		public tk2dSlicedSprite GetBaseSprite() => _cursorZoneSprite;
		
		
		public void ShowDrawRect(bool inversedColor)
		{
			_cursorZoneSprite.gameObject.SetActive(true);
			_cursorZoneSprite.transform.position = _startDrawPoint; 	// Start position
			// Width is mouse x minus start x and height is start y minus mouse y; start (0,10) and
			// mouse (4,6) give (4,4). Dragging left or up gives a negative size.
			_viewZoneSize = new Vector2(WorkshopInputController.GetMousePosition().x - _startDrawPoint.x ,_startDrawPoint.y - WorkshopInputController.GetMousePosition().y);
			_cursorZoneSprite.dimensions = _viewZoneSize;
			
			// Cyan when inversedColor is set, otherwise white.
			if (inversedColor)
			{
				_cursorZoneSprite.color = Color.cyan;
			}
			else
			{
				_cursorZoneSprite.color = Color.white;
			}
		}
		public void HideDrawRect() {
			
			if (_cursorZoneSprite == null)
			{
				return;
			}
			_viewZoneSize = Vector2.zero;
			// Size is zeroed as well as the object being disabled, so a later show starts from
			// nothing.
			_cursorZoneSprite.dimensions = Vector2.zero;
			_cursorZoneSprite.gameObject.SetActive(false);
		}
		public void Destruct()
		{
			// Drops the static reference; Init must run again before the other methods are used.
			_cursorZoneSprite = null;
			_itemsList.Clear();
		}
	}
}
