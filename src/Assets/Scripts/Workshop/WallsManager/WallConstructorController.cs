using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
	/// <summary>
	/// Wall building mode: a drag from press to release lays one wall piece of the chosen sample
	/// along the longer axis of the drag; the right button leaves the mode. The floor mode is the
	/// same drag with its own area and piece (FloorConstructController derives from this).
	/// </summary>
	public class WallConstructorController
	{
		private static readonly WallConstructorController _instance = new WallConstructorController();
		private readonly WorkshopTileGizmoBase _gizmo = new WorkshopTileGizmoBase();
		protected ScrollItemBase Sample;
		private bool _isDrawing;
		private Vector2 _startPos;

		public static void Init() { _instance.InitMode(); }
		public static void SetWallSample(ScrollItemBase sample) { _instance.Sample = sample; }
		public static void HideGizmo() { _instance.Hide(); }
		public static void UpdateInputData(WorkshopInputData input) { _instance.UpdateInput(input); }

		protected void InitMode()
		{
			_gizmo.Init(GOManager.LoadFromResources("Workshop/WSZoneGizmo").GetComponent<tk2dSlicedSprite>());
			_isDrawing = false;
		}

		protected void Hide()
		{
			_isDrawing = false;
			if (_gizmo.WsTileWallGizmo != null)
			{
				_gizmo.WsTileWallGizmo.SetActive(false);
			}
		}

		protected void UpdateInput(WorkshopInputData input)
		{
			if (input.MouseRightPressed || !HasSample())
			{
				Leave();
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

			Rect area = GetArea(_startPos, input.MousePosition);
			_gizmo.WsTileWallGizmo.SetActive(true);
			_gizmo.Clip.transform.position = new Vector3(area.x, area.y, _gizmo.Clip.transform.position.z);
			_gizmo.SetDimensions(area.size);

			if (input.MouseLeftReleased)
			{
				Hide();
				Build(_startPos, input.MousePosition);
			}
		}

		protected virtual bool HasSample()
		{
			return Sample != null && Sample.WallComp != null;
		}

		protected virtual void Leave()
		{
			WorkshopInputController.EnterWallConstructMode(false);
		}

		protected virtual Rect GetArea(Vector2 from, Vector2 to)
		{
			WallItemData wall = GetWall(from, to, Sample.WallComp.WallData);
			return new Rect(wall.Position, wall.Dimmensions);
		}

		/// <summary>
		/// The piece is built from the sample's wall data, so that holds the new wall while it
		/// spawns and the sample again afterwards (its thickness serves the next wall).
		/// </summary>
		protected virtual void Build(Vector2 from, Vector2 to)
		{
			WallItemData sample = Sample.WallComp.WallData;
			Sample.WallComp.WallData = GetWall(from, to, sample);
			Sample.SpawnItem(false);
			Sample.WallComp.WallData = sample;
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
