using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// Set on a light or speaker prefab: the side its zone points to and the prefab that draws
	/// the zone (a PolygonRuntime).
	/// </summary>
	public class UObjectRayConstructor : MonoBehaviour
	{
		public DirectionE DirectionType = DirectionE.Down;

		public GameObject PolygonDrawer;

		public Vector3 GetDirectionVector()
		{
			switch (DirectionType)
			{
				case DirectionE.Up: return Vector3.up;
				case DirectionE.Right: return Vector3.right;
				case DirectionE.Left: return Vector3.left;
				default: return Vector3.down;
			}
		}

		public enum DirectionE
		{
			Up,
			Right,
			Down,
			Left
		}
	}
}
