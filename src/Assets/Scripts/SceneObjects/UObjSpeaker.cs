/*
 * Builds and keeps up a speaker's sound zone. Init instantiates the drawer prefab named by the
 * clip's UObjectRayConstructor under the "PolygonContainer" child, moves it to the raycast
 * position and initialises it from that constructor. GetPolygonCaster hands the zone out,
 * EnabledPoligon toggles its renderer, and SpeakerSetDir rebuilds it for a new direction. Each
 * method checks for a missing zone, so a prefab lacking any of the three parts runs with no zone.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// A speaker: its sound zone is a PolygonRuntime made from the prefab's
	/// UObjectRayConstructor under the "PolygonContainer" child, pointing the way the speaker
	/// faces.
	/// </summary>
	public class UObjSpeaker : UObjectBase
	{
		private UObjectRayConstructor _rayConstructor;
		private PolygonRuntime _polygonRuntime;

		public override void Init(GameObject clip)
		{
			base.Init(clip);
			Normal.SetActive(true);
			_rayConstructor = clip.GetComponent<UObjectRayConstructor>();
			GameObject container = GOManager.GetChildByName(clip, "PolygonContainer");
			// If any of the three is missing, _polygonRuntime stays null and GetPolygonCaster
			// returns null.
			if (_rayConstructor != null && _rayConstructor.PolygonDrawer != null && container != null)
			{
				GameObject go = GOManager.Instantiate(_rayConstructor.PolygonDrawer);
				GOManager.SetParent(container, go, true);
				_polygonRuntime = go.GetComponent<PolygonRuntime>();
				_polygonRuntime.transform.position = GetRaycastPosition();
				_polygonRuntime.Init(_rayConstructor);
			}
		}

		public override PolygonRuntime GetPolygonCaster()
		{
			return _polygonRuntime;
		}

		public override void EnabledPoligon(bool state)
		{
			if (_polygonRuntime != null)
			{
				_polygonRuntime.SetMeshRendererEnabled(state);
			}
		}

		public override void SpeakerSetDir(UObjectRayConstructor.DirectionE dir)
		{
			if (_rayConstructor != null)
			{
				// The direction is written to the constructor before the rebuild because
				// RebuildZone is given that constructor.
				_rayConstructor.DirectionType = dir;
				if (_polygonRuntime != null)
				{
					_polygonRuntime.RebuildZone(_rayConstructor);
				}
			}
			base.SpeakerSetDir(dir);
		}
	}
}
