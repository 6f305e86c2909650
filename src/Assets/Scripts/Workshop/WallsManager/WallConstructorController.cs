using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
	/// <summary>
	/// Wall building mode: a drag from press to release lays one wall piece of the chosen sample
	/// along the longer axis of the drag; the right button leaves the mode.
	/// </summary>
	public static class WallConstructorController
	{
		private static readonly WorkshopTileGizmoBase _gizmo = new WorkshopTileGizmoBase();
		private static ScrollItemBase _wallSample;
		private static bool _isDrawing;
		private static Vector2 _startPos;

		public static void Init()
		{
			_gizmo.Init(GOManager.LoadFromResources("Workshop/WSZoneGizmo").GetComponent<tk2dSlicedSprite>());
			_isDrawing = false;
		}

		public static void SetWallSample(ScrollItemBase sample)
		{
			_wallSample = sample;
		}

		public static void HideGizmo()
		{
			_isDrawing = false;
			if (_gizmo.WsTileWallGizmo != null)
			{
				_gizmo.WsTileWallGizmo.SetActive(false);
			}
		}

		public static void UpdateInputData(WorkshopInputData input)
		{
			if (input.MouseRightPressed || _wallSample == null || _wallSample.WallComp == null)
			{
				WorkshopInputController.EnterWallConstructMode(false);
				return;
			}
			if (input.MouseLeftPressed)
			{
				_isDrawing = true;
				_startPos = input.MousePosition;
			}
			if (!_isDrawing)
			{
				return;
			}

			WallItemData wall = GetWall(_startPos, input.MousePosition, _wallSample.WallComp.WallData);
			_gizmo.WsTileWallGizmo.SetActive(true);
			_gizmo.Clip.transform.position = new Vector3(wall.Position.x, wall.Position.y, _gizmo.Clip.transform.position.z);
			_gizmo.SetDimensions(wall.Dimmensions);

			if (input.MouseLeftReleased)
			{
				HideGizmo();
				_wallSample.WallComp.WallData = wall;
				_wallSample.SpawnItem(false);
			}
		}

		/// <summary>
		/// A wider than high drag gives a Right (or, leftwards, Left) wall as long as the drag; a
		/// higher one an Up (or Down) wall. The thickness is the sample's.
		/// </summary>
		private static WallItemData GetWall(Vector2 from, Vector2 to, WallItemData sample)
		{
			Vector2 d = to - from;
			WallItemData wall = new WallItemData { FlipX = sample.FlipX, FlipY = sample.FlipY };
			if (Mathf.Abs(d.x) >= Mathf.Abs(d.y))
			{
				wall.Direction = d.x >= 0 ? WallItemData.DirectionE.Right : WallItemData.DirectionE.Left;
				wall.Dimmensions = new Vector2(Mathf.Abs(d.x), sample.Dimmensions.y);
				wall.Position = new Vector2(Mathf.Min(from.x, to.x), from.y);
			}
			else
			{
				wall.Direction = d.y >= 0 ? WallItemData.DirectionE.Up : WallItemData.DirectionE.Down;
				wall.Dimmensions = new Vector2(sample.Dimmensions.x, Mathf.Abs(d.y));
				wall.Position = new Vector2(from.x, Mathf.Min(from.y, to.y));
			}
			return wall;
		}
	}
}
