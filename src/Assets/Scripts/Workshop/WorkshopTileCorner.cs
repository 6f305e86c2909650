/*
 * Wraps one resize handle's sprite and edge, and swaps the sprite's colour between cyan and its
 * starting colour as the handle is hovered or left.
 */
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// One resize handle on an edge of the tile rectangle.
	/// </summary>
	public class WorkshopTileCorner
	{
		public enum CornerE
		{
			Up,
			Down,
			Left,
			Right
		}

		private readonly tk2dSprite _clip;
		private readonly CornerE _cornerType;
		private readonly Color _normalColor;
		private bool _isHighlighted;

		public WorkshopTileCorner(tk2dSprite clip, CornerE cornerType)
		{
			_clip = clip;
			_cornerType = cornerType;
			// The colour the sprite had when it was wrapped is kept, so unhighlighting restores
			// that colour rather than a fixed one.
			_normalColor = clip.color;
		}

		public tk2dSprite GetClip()
		{
			return _clip;
		}

		public CornerE GetCornerType()
		{
			return _cornerType;
		}

		public bool IsHighlighted()
		{
			return _isHighlighted;
		}

		public void SetHighlighted(bool state)
		{
			_isHighlighted = state;
			_clip.color = state ? Color.cyan : _normalColor;
		}
	}
}
