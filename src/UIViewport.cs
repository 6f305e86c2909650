using UnityEngine;

/// <summary>
/// Attaching this script to a camera and specifying the corners will force the camera to only render
/// inside the specified area on the screen, with the full size being specified by the size of the
/// camera's orthographic view.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera used for raycasts. If none is specified, Camera.main value is used during startup.
	/// </summary>
	public Camera sourceCamera;
	
	/// <summary>
	/// Upper-left corner of the screen area where the camera should draw.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Lower-right corner of the screen area where the camera should draw.
	/// </summary>
	public Transform bottomRight;

	/// <summary>
	/// Orthographic size, when the camera is full size (reached when topLeft and bottomRight transforms don't exist).
	/// </summary>
	
	public float fullSize = 1f;

	/// <summary>
	/// Only assigned in Start, so LateUpdate depends on Start having run first.
	/// </summary>
	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// With either corner unset, nothing is touched and the camera keeps its last rect, size
		// and enabled state.
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state is checked, so hiding that marker alone turns this
			// camera off.
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Calculate the screen-space points where the specified coordinates are
				Vector3 scr0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				// Screen y grows upward, so the rect's origin takes x from topLeft and y from
				// bottomRight. At 800x600 with corners at (100,500) and (500,200), rect is (0.125,
				// 0.333, 0.5, 0.5) and orthoS is fullSize * 0.5.
				Vector3 scr1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Convert them in 0-1 space
				Rect rect = new Rect(scr0.x / Screen.width, scr1.y / Screen.height, (scr1.x - scr0.x) / Screen.width, (scr0.y - scr1.y) / Screen.height);

				// Determine the camera's full-size orthographic size
				float orthoS = (float)fullSize * rect.height;

				// Set this camera's properties to match the specified rectangle.
				if (rect != mCam.rect)
					mCam.rect = rect;

				if (mCam.orthographicSize != orthoS)
					mCam.orthographicSize = orthoS;

				if (!mCam.enabled)
					mCam.enabled = true;
			}
			else
			{
				if (mCam.enabled)
					mCam.enabled = false;
			}
		}
	}
}
