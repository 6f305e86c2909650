/*
 * Checks the screen size every frame, and on a change sets the tk2d camera's orthographic pixels
 * per meter by width bracket, or to 1 while ResolutionController is scaling. It then has
 * AlignerController refresh its positions.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.AlignManager;

public class CameraOverride : MonoBehaviour {

	private int _prevWidth = 0;
	private int _prevHeight = 0;

	private tk2dCamera _cam;

	void Start () 
	{
		_cam = gameObject.GetComponent<tk2dCamera>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The previous size starts at 0 by 0, so the first Update with a real screen size always
		// rescales.
		if((_prevWidth != Screen.width) || (_prevHeight != Screen.height))
		{
			_prevWidth = Screen.width;
			_prevHeight = Screen.height;
			if(_cam != null)
			{
				Rescale(_cam);
			}
		}
	}

	private void Rescale(tk2dCamera cam)
	{
		if(!ResolutionController.IsScalling)
		{
			// For example, 1920 gives 3, 1280 and 1440 give 2, and 1024 gives 1.
			if (Screen.width > 1600)
			{
				cam.CameraSettings.orthographicPixelsPerMeter = 3;
			}
			else if (Screen.width >= 1280)
			{
				cam.CameraSettings.orthographicPixelsPerMeter = 2;
			}
			else
			{
				cam.CameraSettings.orthographicPixelsPerMeter = 1;
			}
		}
		else
		{
			cam.CameraSettings.orthographicPixelsPerMeter = 1;
		}

		AlignerController.UpdatePostionsList();
	}
}
