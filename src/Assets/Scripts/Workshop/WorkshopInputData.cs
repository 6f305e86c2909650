/*
 * Copies Unity's mouse and keyboard state into plain public fields, so callers read one consistent
 * snapshot instead of querying Input directly. The fields hold whatever the latest
 * UpdateControllData call set, so it has to run before they are read in a frame. Fields named Hit,
 * Pressed or Released come from the down or up queries and are true only on the frame of that
 * change, while the Hold fields stay true for as long as the key or button is held. The mouse is
 * tracked in world space, and movement is judged against the position saved by the previous call.
 */
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	public class WorkshopInputData
	{
		public bool MouseLeftPressed;
		public bool MouseLeftReleased;
		public bool MouseRightPressed;
		public bool MouseRightReleased;
		public bool MouseMiddlePressed;
		public bool MouseLeftHold;

		public bool CHit;
		public bool VHit;
		public bool AHit;
		public bool XHit;

		public bool CtrlHold;
		public bool ShiftHold;

		public bool DeleteHit;
		public bool SpaceHit;

		public bool LeftArrowHit;
		public bool RightArrowHit;
		public bool DownArrowHit;
		public bool UpArrowHit;

		public float MouseWheel;

		public bool Key1Hit;
		public bool Key2Hit;
		public bool Key3Hit;
		public bool Key4Hit;
		public bool Key5Hit;

		public bool IsMouseMoved;

		public Vector2 MousePosition = new Vector2();
		private Vector2 _prevMousePos = new Vector2();

		public void UpdateControllData()
		{
			MouseLeftPressed = Input.GetMouseButtonDown(0);
			MouseLeftReleased = Input.GetMouseButtonUp(0);
			MouseRightPressed = Input.GetMouseButtonDown(1);
			MouseRightReleased = Input.GetMouseButtonUp(1);
			MouseMiddlePressed = Input.GetMouseButtonUp(2);
			MouseLeftHold = Input.GetMouseButton(0);

			CHit = Input.GetKeyDown(KeyCode.C);
			VHit = Input.GetKeyDown(KeyCode.V);
			AHit = Input.GetKeyDown(KeyCode.A);
			XHit = Input.GetKeyDown(KeyCode.X);

			Key1Hit = Input.GetKeyDown(KeyCode.Alpha1);
			Key2Hit = Input.GetKeyDown(KeyCode.Alpha2);
			Key3Hit = Input.GetKeyDown(KeyCode.Alpha3);
			Key4Hit = Input.GetKeyDown(KeyCode.Alpha4);
			Key5Hit = Input.GetKeyDown(KeyCode.Alpha5);

			LeftArrowHit = Input.GetKeyDown(KeyCode.LeftArrow);
			RightArrowHit = Input.GetKeyDown(KeyCode.RightArrow);
			DownArrowHit = Input.GetKeyDown(KeyCode.DownArrow);
			UpArrowHit = Input.GetKeyDown(KeyCode.UpArrow);

			// Either the left or the right modifier key counts, so the shortcut works from both
			// sides of the keyboard.
			CtrlHold = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
			ShiftHold = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

			DeleteHit = Input.GetKeyDown(KeyCode.Delete);
			SpaceHit = Input.GetKeyDown(KeyCode.Space);


			// Needs a camera tagged as main; the Vector3 world point is stored as a Vector2, so
			// its z is dropped.
			MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The threshold is 0.1 world units, e.g. a step from (0, 0) to (0.05, 0.05) is about
			// 0.07 and does not count as moved; on the first call the previous position is still
			// (0, 0).
			IsMouseMoved = Vector2.Distance(MousePosition, _prevMousePos) >= 0.1f;

			MouseWheel = Input.GetAxis("Mouse ScrollWheel");


			// Saved after the comparison so the next call measures movement from this call's
			// position.
			_prevMousePos = MousePosition;
		}
	}
}
