using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.FloorManager
{
	/// <summary>
	/// Floor laying mode: a drag from press to release lays the chosen floor sample over the dragged
	/// rectangle; the right button leaves the mode.
	/// </summary>
	public static class FloorConstructController
	{
		private static readonly WorkshopTileGizmoBase _gizmo = new WorkshopTileGizmoBase();
		private static ScrollItemBase _floorSample;
		private static bool _isDrawing;
		private static Vector2 _startPos;

		public static void Init()
		{
			_gizmo.Init(GOManager.LoadFromResources("Workshop/WSZoneGizmo").GetComponent<tk2dSlicedSprite>());
			_isDrawing = false;
		}

		public static void SetFloorSample(ScrollItemBase sample)
		{
			_floorSample = sample;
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
			if (input.MouseRightPressed || _floorSample == null)
			{
				WorkshopInputController.EnterFloorConstructMode(false);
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

			Vector2 to = input.MousePosition;
			Vector2 min = new Vector2(Mathf.Min(_startPos.x, to.x), Mathf.Min(_startPos.y, to.y));
			Vector2 size = new Vector2(Mathf.Abs(to.x - _startPos.x), Mathf.Abs(to.y - _startPos.y));
			_gizmo.WsTileWallGizmo.SetActive(true);
			_gizmo.Clip.transform.position = new Vector3(min.x, min.y, _gizmo.Clip.transform.position.z);
			_gizmo.SetDimensions(size);

			if (input.MouseLeftReleased)
			{
				HideGizmo();
				_floorSample.SpawnItem(false).ForEach(e =>
				{
					if (e == null || e.GetData().UobjRef == null || e.GetData().UobjRef.GetSpawnerData() == null)
					{
						return;
					}
					UObjectContructorData constructData = e.GetData().UobjRef.GetSpawnerData().ConstuctData;
					constructData.Dimensions = size;
					e.Clip.transform.position = new Vector3(min.x, min.y, e.Clip.transform.position.z);
					ConstructorController.ApplyData(e.Clip, constructData);
					e.GetData().UpdateSpawnerData();
				});
			}
		}
	}
}
