using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
	/// <summary>
	/// A wall piece: the side it faces, its size, its flips and the lower left corner it starts at.
	/// </summary>
	public class WallItemData
	{
		public enum DirectionE
		{
			Left,
			Right,
			Up,
			Down
		}

		public DirectionE Direction = DirectionE.Left;
		public Vector2 Dimmensions = new Vector2(50f, 50f);
		public bool FlipX;
		public bool FlipY;
		public Vector2 Position;
	}
}
