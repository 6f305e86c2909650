using UnityEngine;

namespace Assets.Scripts.Controllers.UObjects
{
	/// <summary>
	/// How a constructed (tiled) object is laid out: its size, flips, anchor and whether it is a
	/// wall. ConstructorController applies it to the object's sprite.
	/// </summary>
	public class UObjectContructorData
	{
		public Vector2 Dimensions;
		public bool FlipX;
		public bool FlipY;
		public bool IsWall;
		public tk2dBaseSprite.Anchor Anchor = tk2dBaseSprite.Anchor.LowerLeft;
		public SpriteBaseTypeE SpriteBaseType;
		public Workshop.WallsManager.WallItemData.DirectionE WallDirection;

		public enum SpriteBaseTypeE
		{
			None,
			Tiled
		}
	}
}
