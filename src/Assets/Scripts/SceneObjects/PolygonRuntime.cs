/*
 * Tests positions against a radius-and-direction zone kept on this object; RebuildZone takes the
 * direction from a UObjectRayConstructor, and CastNodes stores a count of targets that
 * GetNodesCount later returns unchanged until the next cast.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The zone a light or speaker covers: the half disc of the radius around this object on the
	/// side its UObjectRayConstructor points to. CastNodes counts the path targets inside it.
	/// </summary>
	public class PolygonRuntime : MonoBehaviour
	{
		private float _radius = 60f;
		private Vector3 _direction = Vector3.down;
		private bool _meshEnabled = true;
		private int _nodesCount;

		public void Init(UObjectRayConstructor constructor)
		{
			RebuildZone(constructor);
		}

		public void RebuildZone(UObjectRayConstructor constructor)
		{
			// With no constructor the previous direction stays, which is Vector3.down at first.
			if (constructor != null)
			{
				_direction = constructor.GetDirectionVector();
			}
		}

		public bool InZone(Vector3 position)
		{
			Vector3 delta = position - transform.position;
			// Depth is ignored. With radius 60 and direction down, a point offset (10, -20) is
			// 22.4 away with dot 20, so it is inside; at (0, 5) the dot is -5, so it is outside.
			delta.z = 0f;
			return delta.magnitude <= _radius && Vector3.Dot(delta, _direction) >= 0f;
		}

		public void CastNodes(bool force, int ownerId)
		{
			// Null targets are skipped.
			_nodesCount = TargetController.GetAllTargets().Count(e => e != null && InZone(e.transform.position));
		}

		public int GetNodesCount()
		{
			return _nodesCount;
		}

		public List<NpcBase> GetNpcInZone()
		{
			return NpcController.GetNpcList().Where(e => InZone(e.GetReyCastPosition())).ToList();
		}

		public float GetRadius()
		{
			return _radius;
		}

		public void SetRadius(float radius)
		{
			_radius = radius;
		}

		public bool MeshRendererEnabled()
		{
			return _meshEnabled;
		}

		public void SetMeshRendererEnabled(bool value)
		{
			// The flag is stored even when the object has no MeshRenderer.
			_meshEnabled = value;
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer != null)
			{
				meshRenderer.enabled = value;
			}
		}
	}
}
