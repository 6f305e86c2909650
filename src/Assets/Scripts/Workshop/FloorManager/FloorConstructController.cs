/*
 * Reuses the wall constructor's drag handling through one private static instance, with each
 * static method forwarding to it. Each build spawns the chosen sample and stretches every spawned
 * piece that has spawner data over the dragged rectangle.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.FloorManager
{
	/// <summary>
	/// Floor laying mode: the wall mode's drag, laying the chosen floor sample over the dragged
	/// rectangle; the right button leaves the mode.
	/// </summary>
	public class FloorConstructController : WallConstructorController
	{
		private static readonly FloorConstructController _instance = new FloorConstructController();

		public new static void Init() { _instance.InitMode(); }
		public static void SetFloorSample(ScrollItemBase sample) { _instance.Sample = sample; }
		public new static void HideGizmo() { _instance.Hide(); }
		public new static void UpdateInputData(WorkshopInputData input) { _instance.UpdateInput(input); }

		protected override bool HasSample()
		{
			return Sample != null;
		}

		protected override void Leave()
		{
			WorkshopInputController.EnterFloorConstructMode(false);
		}

		protected override Rect GetArea(Vector2 from, Vector2 to)
		{
			// Normalises the two corners: a drag from (5,8) to (2,3) gives x 2, y 3, width 3,
			// height 5.
			return new Rect(Mathf.Min(from.x, to.x), Mathf.Min(from.y, to.y), Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y));
		}

		protected override void Build(Vector2 from, Vector2 to)
		{
			Rect area = GetArea(from, to);
			Sample.SpawnItem(false).ForEach(e =>
			{
				// Pieces with no object or no spawner data are skipped and keep their spawned
				// placement.
				if (e == null || e.GetData().UobjRef == null || e.GetData().UobjRef.GetSpawnerData() == null)
				{
					return;
				}
				UObjectContructorData constructData = e.GetData().UobjRef.GetSpawnerData().ConstuctData;
				// The rectangle's size becomes the construct dimensions, and its min corner
				// becomes the position; the piece's z is kept.
				constructData.Dimensions = area.size;
				e.Clip.transform.position = new Vector3(area.x, area.y, e.Clip.transform.position.z);
				ConstructorController.ApplyData(e.Clip, constructData);
				// Refreshes the item's spawner data after its clip was moved and resized.
				e.GetData().UpdateSpawnerData();
			});
		}
	}
}
