/*
 * Groups the spawners on its direct children and fires them as one unit, recursing into child
 * joints. Init runs on demand before the first ActivateSpawn; it records each active and enabled
 * child spawner by kind and initialises nested joints. ActivateSpawn then fires every child, or
 * one random NPC spawner, one object spawner and one child joint. Destruct empties the lists.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	[ExecuteInEditMode]
	public class SpawnerJoint : MonoBehaviour
	{
		public enum SpwanTypeE { EveryChild, OneRandom }
		public SpwanTypeE SpawnType;
		public bool SpawnOnAwake = false;
		private List<SpawnerNpc> _npcSpawnersList = new List<SpawnerNpc>();
		private List<SpawnerObject> _objectSpawnersList = new List<SpawnerObject>();
		private List<SpawnerJoint> _jointSpawnersList = new List<SpawnerJoint>();
		/// <summary>
		/// Once this is true, ActivateSpawn skips Init, so children added later are ignored until
		/// Init is called again. Destruct leaves it true, so a later ActivateSpawn finds empty
		/// lists and spawns nothing.
		/// </summary>
		private bool _isInited = false;

		public bool DrawGizmos = true;

		public void Init()
		{
			_jointSpawnersList.Clear();
			_objectSpawnersList.Clear();
			_npcSpawnersList.Clear();

			// Only direct children are checked; a child carrying several spawner components goes
			// into each matching list.
			foreach (Transform child in transform)
			{
				var jointChild = child.GetComponent<SpawnerJoint>();
				var objectChild = child.GetComponent<SpawnerObject>();
				var npcChild = child.GetComponent<SpawnerNpc>();
				if (jointChild != null && jointChild.isActiveAndEnabled)
				{
					_jointSpawnersList.Add(jointChild);
				}
				if (objectChild != null && objectChild.isActiveAndEnabled)
				{
					_objectSpawnersList.Add(objectChild);
				}
				if (npcChild != null && npcChild.isActiveAndEnabled)
				{
					_npcSpawnersList.Add(npcChild);
				}
			}
			_jointSpawnersList.ForEach(e => { e.Init(); });
			_isInited = true;
		}

		private void OnDrawGizmos()
		{
			if (DrawGizmos)
			{
				Gizmos.color = new Color(1, 0, 1);
				foreach(Transform child in transform)
				{
					Vector3 childPos = child.position;
					Gizmos.DrawLine(new Vector3(childPos.x, child.position.y, 0), new Vector3(transform.position.x, transform.position.y, 1));
				}
			}
		}

		public void ActivateSpawn()
		{
			if(!_isInited)
			{
				Init();
			}
			// Each joint, nested ones included, reseeds with the game seed, so every nested
			// ActivateSpawn restarts the same random sequence.
			Random.seed = GameController.Instance.GetCurrentGameSeed();
			if (SpawnType == SpwanTypeE.EveryChild)
			{
				_npcSpawnersList.ForEach(e=> 
				{
					e.ActivateSpawn();
				});
				_objectSpawnersList.ForEach(e =>
				{
					e.ActivateSpawnCycle(string.Empty);
				});
				_jointSpawnersList.ForEach(e =>
				{
					e.ActivateSpawn();
				});
			}
			else
			{
				// Each kind is picked independently, empty kinds are skipped, and the upper bound
				// of Random.Range is exclusive.
				if(_npcSpawnersList.Count > 0)
				{
					int randomIndex = Random.Range(0, _npcSpawnersList.Count);
					_npcSpawnersList[randomIndex].ActivateSpawn();
				}

				if (_objectSpawnersList.Count > 0)
				{
					int randomIndex = Random.Range(0, _objectSpawnersList.Count);
					_objectSpawnersList[randomIndex].ActivateSpawnCycle(string.Empty);
				}

				if (_jointSpawnersList.Count > 0)
				{
					int randomIndex = Random.Range(0, _jointSpawnersList.Count);
					_jointSpawnersList[randomIndex].ActivateSpawn();
				}
			}
		}

		public void Destruct()
		{
			_npcSpawnersList.Clear();
			_objectSpawnersList.Clear();
			_jointSpawnersList.Clear();
		}
	}
}
