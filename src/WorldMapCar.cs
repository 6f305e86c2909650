/*
 * Wraps a car sprite, loaded from a resource under a parent object, whose motion comes from a
 * separate reference transform handed to PathMapController. UpdatePosition copies that transform's
 * place and rotation onto the sprite, mapping it between the two cameras.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMapCar
{
	public GameObject clip;
	public Transform posCachedTransf;
	public Transform clipCachedTransf;
	int i;

	public System.Action OnDriveComplete;

	float _speed = 0.01f;
	public float Speed {
		set { _speed = value; }
		get { return _speed; }
	}

	float _rotationSpeed = 10;
	public float RotationSpeed
	{
		set { _rotationSpeed = value; }
		get { return _rotationSpeed; }
	}

	public WorldMapCar(GameObject parent, GameObject posRef)
	{
		clip = NGUITools.AddChild(parent, Resources.Load ("WorldMap/wmCar") as GameObject);
		posCachedTransf = posRef.GetComponent <Transform>();
		clipCachedTransf = clip.GetComponent <Transform>();

		clipCachedTransf.localPosition = new Vector3(0, 0, 0);
		clipCachedTransf.position = posCachedTransf.position;
	}

	public void Drive(List<GameObject> points)
	{
		// Speed, rotation speed and the callback are passed as they stand at this call, so
		// changing them later doesn't alter a drive already started.
		PathMapController.DriveIn(points, posCachedTransf, _speed, _rotationSpeed, OnDriveComplete, 0);
	}

	public void StopAndResetDrive()
	{
		PathMapController.DriveInStop (posCachedTransf);
	}

	public void UpdatePosition(Camera cameraTk2d, Camera cameraNgui)
	{
		var worldPosTle = posCachedTransf.position;
		// Goes through screen space: world to pixels with the tk2d camera, then pixels back to
		// world with the NGUI camera, with z flattened to 0.
		var screenPos = cameraTk2d.WorldToScreenPoint (worldPosTle);
		var worldPosUiCamera = cameraNgui.ScreenToWorldPoint (screenPos);
		worldPosUiCamera.z = 0;

		clip.transform.position = worldPosUiCamera;
		clip.transform.rotation = posCachedTransf.rotation;
	}
		

	/// <summary>
	/// Stopping the drive means a drive still running at this point no longer calls back into the
	/// owner.
	/// </summary>
	public void Destruct()
	{
		PathMapController.DriveInStop (posCachedTransf);
		posCachedTransf = null;
		clipCachedTransf = null;
		OnDriveComplete = null;
		GameObject.Destroy (clip);
	}
}
