/*
 * Wraps one entry of a report list. The constructor sets its icon and shows or hides its auto
 * marker, then registers its button with the owning window without a click action. Selection is
 * shown only through the button's default color and tracked in IsSelected.
 */
namespace Assets.Scripts.Windows.MobileTabletWindow
{
	using Assets.Scripts.Core.GameObjectManager;
	using Assets.Scripts.Workshop.Windows;
	using UnityEngine;

	public class MobileRepotItem
	{
		private GameObject _clip;
		private WindowBase _base;

		private ButtonBase _reportBtn;
		private UISprite _icon;
		private GameObject _auto;
		/// <summary>
		/// The selected color is opaque blue; the normal color has alpha 0, so an unselected button
		/// shows no tint.
		/// </summary>
		private Color _selected = new Color(0.1f, 0.47f, 0.95f);
		private Color _normal = new Color(0.03f, 0.113f, 0.28f, 0f);

		public MobileRepotItem(GameObject clip, WindowBase winBase, string spriteName, bool isAuto = false)
		{
			_clip = clip;
			_base = winBase;

			_icon = GOManager.GetChildByName(_clip, "Icon").GetComponent<UISprite>();
			_icon.spriteName = spriteName;

			_reportBtn = _base.AddButton(clip.GetComponent<UIButton>(), null,"button");

			_auto = GOManager.GetChildByName(_clip, "Auto");
			_auto.SetActive(isAuto);
		}

		public bool IsSelected { get; private set; }

		public void SetSelected(bool selected)
		{
			_reportBtn.GetButtonComp().defaultColor = (!selected) ? _normal : _selected;
			IsSelected = selected;
		}

		public GameObject GetClip()
		{
			return _clip;
		}

		/// <summary>
		/// In absolute mode the new y is the negated argument, so a positive value moves the item
		/// down. In relative mode the argument is subtracted from the current y: a y of -30 moved
		/// relatively by 40 becomes -70.
		/// </summary>
		internal void SetPositionY(float y, bool relative = false)
		{
			var vector = _clip.transform.localPosition;
			vector.y = (!relative) ? -y : vector.y - y;

			_clip.transform.localPosition = vector;
		}
	}
}
