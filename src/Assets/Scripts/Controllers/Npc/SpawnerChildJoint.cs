/*
 * Collects the NPC and object spawners found on this object or below it, and fires them as a
 * group: either every one, or one randomly chosen NPC spawner plus one randomly chosen object
 * spawner. Init must run before ActivateSpawn, which does nothing while the lists are still null.
 * The editor gizmo draws a line from each direct child to this object.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	[ExecuteInEditMode]
	public class SpawnerChildJoint : MonoBehaviour
	{
		public enum SpwanTypeE { EveryChild, OneRandom }
		private List<SpawnerNpc> _npcSpawnersList;
		private List<SpawnerObject> _objectSpawnersList;
		public SpwanTypeE SpawnType;
		public bool SpawnOnAwake = false;
		public bool DrawGizmos = true;

		public void Init()
		{
			_npcSpawnersList = new List<SpawnerNpc>();
			_npcSpawnersList = gameObject.GetComponentsInChildren<SpawnerNpc>().ToList();

			_objectSpawnersList = new List<SpawnerObject>();
			_objectSpawnersList = gameObject.GetComponentsInChildren<SpawnerObject>().ToList();
		}

		private void OnDrawGizmos()
		{
			if (DrawGizmos)
			{
				Gizmos.color = new Color(1, 0, 1);
				foreach (Transform child in transform)
				{
					Vector3 childPos = child.position;
					// The child's end sits at z 0 and this object's end at z 1.
					Gizmos.DrawLine(new Vector3(childPos.x, child.position.y, 0), new Vector3(transform.position.x, transform.position.y, 1));
				}
			}
		}

		public void ActivateSpawn()
		{
			// Reseeding with the game seed on each call makes OneRandom pick the same index for
			// the same seed value; Random.Range's upper bound is exclusive, so with 3 spawners the
			// index is 0, 1 or 2.
			Random.seed = GameController.Instance.GetCurrentGameSeed();
			if (_npcSpawnersList != null && _npcSpawnersList.Count > 0)
			{
				if (SpawnType == SpwanTypeE.EveryChild)
				{
					_npcSpawnersList.ForEach(e =>
				   {
					   e.ActivateSpawn();
				   });
				}
				else
				{
					int randomIndex = Random.Range(0, _npcSpawnersList.Count);
					_npcSpawnersList[randomIndex].ActivateSpawn();
				}
			}

			//object
			if (_objectSpawnersList != null && _objectSpawnersList.Count > 0)
			{
				if (SpawnType == SpwanTypeE.EveryChild)
				{
					_objectSpawnersList.ForEach(e =>
				   {
					   e.ActivateSpawnCycle(string.Empty);
				   });
				}
				else
				{
					int randomIndex = Random.Range(0, _objectSpawnersList.Count);
					_objectSpawnersList[randomIndex].ActivateSpawnCycle(string.Empty);
				}
			}
		}

		public void Destruct()
		{
			_npcSpawnersList.Clear();
			_npcSpawnersList = null;

			_objectSpawnersList.Clear();
			_objectSpawnersList = null;
		}
	}
}
