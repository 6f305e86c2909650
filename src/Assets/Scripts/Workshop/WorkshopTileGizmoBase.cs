using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// A rectangle gizmo drawn with one sliced sprite (Clip) on its own object (WsTileWallGizmo).
	/// </summary>
	public class WorkshopTileGizmoBase
	{
		public tk2dSlicedSprite Clip;
		public GameObject WsTileWallGizmo;
		public Color NormalColor = Color.white;
		public Color SelectedColor = Color.white;

		/// <summary>
		/// Takes the sprite's colour as the normal one and starts hidden.
		/// </summary>
		public virtual void Init(tk2dSlicedSprite clip)
		{
			Clip = clip;
			WsTileWallGizmo = clip.gameObject;
			NormalColor = clip.color;
			WsTileWallGizmo.SetActive(false);
		}

		public void SetDimensions(Vector2 dimensions)
		{
			Clip.dimensions = dimensions;
		}
	}
}
