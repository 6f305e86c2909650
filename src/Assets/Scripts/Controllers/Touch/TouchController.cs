/*
 * Handles scene touches through TouchUpdate. A press outside the GUI restarts the move target at
 * the touch point. While the press is held, the target follows the pointer, and once five updates
 * within one hold have the pointer within 20 units of the player and nearly still, a victim search
 * runs. On release, a found victim hides the marker and the next tap only closes the menu.
 * Otherwise the target is set at the release point.
 */
using Assets.Scripts.Char;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
	public class TouchController : MonoBehaviour
	{
		/// <summary>
		/// Created in the constructor for the given killer character. The constructor also
		/// publishes Instance and enables touch.
		/// </summary>
		private readonly KillerTargetController _target;
		private Vector2 _prevTouch = new Vector2(0, 0);
		private Vector2 _curTouch = new Vector2(0, 0);
		private bool _isGuiClicked;
		private int _tabCount;
		private bool _clickHideMenu;

		public TouchController(CharLogic killer)
		{
			_target = new KillerTargetController(killer);
			Instance = this;
			TouchGuiController.IsGuiSelected = false;
			TouchGuiController.TouchEnabled = true;
		}

		public void HideMenu()
		{
			_clickHideMenu = false;
		}

		public static TouchController Instance { get; private set; }

		/// <summary>
		/// True from a press until a release that has not found a victim.
		/// </summary>
		private bool IsTab { get; set; }

		public void TouchUpdate()
		{
			if (!TouchGuiController.IsInited || !TouchGuiController.TouchEnabled)
				return;
			if (IsTab && !_isGuiClicked)
			{
				_curTouch = TouchGuiController.TouchToScene(Input.mousePosition);
				if (!_target.Find)
					_target.MovePoint(_curTouch);
				_target.Debuging( state: "Move " + Vector2.Distance(_curTouch, _prevTouch));
				if (_target.DistanceToPlayer(_curTouch) < 20f)
				{
					// _tabCount is reset only on release, so the near-still updates do not have to
					// be consecutive.
					if (Vector2.Distance(_curTouch, _prevTouch) < 1)
					{
						_tabCount++;
						if (_tabCount >= 5 && !_target.Find)
						{
							_target.SearchAnyObject(_curTouch);
							_target.Debuging(state: "Move " + Vector2.Distance(_curTouch, _prevTouch) + " Search");
						}
					}
				}
				_prevTouch = _curTouch;
			}

			if (Input.GetMouseButtonDown(0))
			{
				_target.Debuging(state: "ButtonDown GUI " + TouchGuiController.IsGuiSelected);
				IsTab = true;
				if (!TouchGuiController.IsGuiSelected)
				{
					_target.ReleaseSelected();
					// _clickHideMenu was set by an earlier release that found a victim, so this
					// tap only dismisses the menu and does not restart the target.
					if (!_clickHideMenu)
						_target.MovePoint(TouchGuiController.TouchToScene(Input.mousePosition), KillerTargetController.KillerBehAct.Restart);
				}
				else
					_isGuiClicked = true;
			}

			if (Input.GetMouseButtonUp(0))
			{
				_target.Debuging(state: "ButtonUp GUI " + TouchGuiController.IsGuiSelected);
				_tabCount = 0;
				// TouchGuiController.HideMenu also calls back into HideMenu here, which clears the
				// same flag.
				if (_clickHideMenu)
				{
					TouchGuiController.HideMenu();
					_clickHideMenu = false;
				}
				
				// Returns early with IsTab still set. While Find stays true, the follow block does
				// not move the target, and the next press clears Find through ReleaseSelected.
				if (_target.Find)
				{
					_target.Hide();
					_clickHideMenu = true;
					return;
				}
				
				IsTab = false;
				if (!_isGuiClicked)
				{
					_target.ReleaseSelected();
					if (!_clickHideMenu)
						_target.SetPoint(TouchGuiController.TouchToScene(Input.mousePosition));
				}
				_isGuiClicked = false;
			}
		}
	}
}
