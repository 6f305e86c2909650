/*
 * Holds the level's spawners in one static instance, grouped by kind (NPC, object, target, joint,
 * vehicle), and launches them. Init locates the AssetRoot/Level/Spawners container and fills the
 * lists from it; spawners created from data or found under the NPC container are registered
 * through AddToSpawnerList. LaunchAllAutoSpawn fires flagged object spawners, then NPC spawners
 * and data-driven visitor spawns, then flagged joints and every vehicle spawner. Visitor spawning
 * draws visitor data from CalculationController and updates its party counters.
 * ClearWorkshopSpawners and Destruct tear the lists down.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	public class SpawnerController
	{
		public enum SpawnerTypeE { Npc, Uobject, Target, Joint, Vechicle }

		private static readonly SpawnerController _instance = new SpawnerController();
		/// <summary>
		/// This is the root searched by RefreshSpawnList and RefreshSpawnJointList; it stays null
		/// until Init runs, so those refreshes need Init to run first.
		/// </summary>
		private GameObject _spawnerContainer;
		private List<SpawnerNpc> _npcSpawnersNpcList = new List<SpawnerNpc>();
		private List<SpawnerObject> _npcSpawnersObjectsList = new List<SpawnerObject>();
		private List<SpawnerTarget> _npcSpawnersTargetsList = new List<SpawnerTarget>();
		private List<SpawnerJoint> _npcSpawnJointList = new List<SpawnerJoint>();
		private List<SpawnerNpcVehicle> _npcVehicleSpawnerList = new List<SpawnerNpcVehicle>();

		public SpawnerController()
		{
		}

		public static SpawnerController Instance
		{
			get { return _instance; }
		}
		/// <summary>
		/// Running count of data-spawner activations, kept across SpawnPeople calls and added to
		/// the index passed to ActivateSpawnOne, so the indices keep growing from one call to the
		/// next.
		/// </summary>
		private int _spawnerNumber;


		/// <summary>
		/// Maps "uobject" to Uobject; "npc" and any other text, null included, give Npc.
		/// </summary>
		public static SpawnerTypeE GetSpawnerTypeE(string typeText)
		{
			switch(typeText)
			{
				case "uobject":
					return SpawnerTypeE.Uobject;
				case "npc":
					return SpawnerTypeE.Npc;
			}
			return SpawnerTypeE.Npc;
		}

		public static void Init()
		{
			GameObject gameAssetRoot = GameObject.Find("AssetRoot");
			var levelContainer = GOManager.GetChildByName(gameAssetRoot, "Level");
			_instance._spawnerContainer = GOManager.GetChildByName(levelContainer, "Spawners");
			RefreshSpawnList();
			RefreshSpawnJointList();
		}

		public static void CreateUObjectSpawner(UObjectSpawnerData data)
		{
			// Loads the prefab, parents it under the game's object container, applies the data,
			// then registers it so the launch and label methods can reach it.
			var obj = GOManager.LoadFromResources("Spawners/UobjSpawner", null);
			SpawnerObject spawnerObj = obj.GetComponent<SpawnerObject>();
			GOManager.SetParent(GameController.Instance.UObjectsContainer, spawnerObj.gameObject, true);
			SpawnerConverterController.ApplyUobjectSpawnerData(data, spawnerObj);
			AddToSpawnerList(spawnerObj);
		}

		public static SpawnerNpc CreateNpcSpawner(NpcSpawnerData data)
		{
			var obj = GOManager.LoadFromResources("Spawners/BaseNpcSpawner", null);
			SpawnerNpc spawnerObj = obj.GetComponent<SpawnerNpc>();

			GOManager.SetParent(GameController.Instance.NpcContainer, spawnerObj.gameObject, true);
			// The raw data is stored on the spawner as well as converted into its fields.
			spawnerObj.SetSpawnerData(data);
			SpawnerConverterController.ApplyNpcSpawnerData(data, spawnerObj);

			AddToSpawnerList(spawnerObj);
			return spawnerObj;
		}

		public static void InitSpawnersOnLevel()
		{
			var npcsSpawnerList = new List<SpawnerNpc>();
			// AddToSpawnerList does not check for duplicates, so a spawner that is already
			// registered is added a second time.
			npcsSpawnerList.AddRange(GameController.Instance.NpcContainer.GetComponentsInChildren<SpawnerNpc>());
			npcsSpawnerList.ForEach(e =>
			{
				AddToSpawnerList(e);
			});
		}

		/// <summary>
		/// Routes by runtime type. Null and unmatched types, vehicle spawners included, are
		/// ignored, so vehicle spawners only enter through RefreshSpawnList.
		/// </summary>
		public static void AddToSpawnerList(object spawner)
		{
			if (spawner == null)
			{
				return;
			}

			if (spawner is SpawnerNpc)
			{
				_instance._npcSpawnersNpcList.Add((SpawnerNpc)spawner);
			}
			else if (spawner is SpawnerObject)
			{
				_instance._npcSpawnersObjectsList.Add((SpawnerObject)spawner);
			}
			else if (spawner is SpawnerTarget)
			{
				_instance._npcSpawnersTargetsList.Add((SpawnerTarget)spawner);
			}
			else if (spawner is SpawnerJoint)
			{
				_instance._npcSpawnJointList.Add((SpawnerJoint)spawner);
			}
		}

		/// <summary>
		/// Mirrors AddToSpawnerList; List.Remove drops only the first matching entry.
		/// </summary>
		public static void RemoveFromSpawnerList(object spawner)
		{
			if (spawner == null)
			{
				return;
			}

			if (spawner is SpawnerNpc)
			{
				_instance._npcSpawnersNpcList.Remove((SpawnerNpc)spawner);
			}
			else if (spawner is SpawnerObject)
			{
				_instance._npcSpawnersObjectsList.Remove((SpawnerObject)spawner);
			}
			else if (spawner is SpawnerTarget)
			{
				_instance._npcSpawnersTargetsList.Remove((SpawnerTarget)spawner);
			}
			else if (spawner is SpawnerJoint)
			{
				_instance._npcSpawnJointList.Remove((SpawnerJoint)spawner);
			}
		}

		/// <summary>
		/// Only joints flagged SpawnOnAwake fire; the rest wait for a direct ActivateSpawn call.
		/// </summary>
		public static void LaunchAllJoints()
		{
			var joinSpawnList = _instance._npcSpawnJointList;
			foreach (var joint in joinSpawnList)
			{
				if(joint.SpawnOnAwake)
				{
					joint.ActivateSpawn();
				}
			}
		}

		/// <summary>
		/// Fires every NPC, object and vehicle spawner whose GameObject name equals the label, so
		/// several spawners sharing a name all fire. Joints and targets are not searched, and a
		/// label with no match does nothing.
		/// </summary>
		public void LaunchCustomSpawner(string label)
		{
			var npsSpawnList = _instance._npcSpawnersNpcList;
			foreach (var npcSpawner in npsSpawnList)
			{
				if (npcSpawner.name == label)
				{
					npcSpawner.ActivateSpawn();
				}
			}

			var objSpawnList = _instance._npcSpawnersObjectsList;
			foreach (var objSpawner in objSpawnList)
			{
				if (objSpawner.name == label)
				{
					objSpawner.ActivateSpawnCycle(string.Empty);
				}
			}

			var vehicleSpawnList = _instance._npcVehicleSpawnerList;
			foreach (var vehicleSpawner in vehicleSpawnList)
			{
				if (vehicleSpawner.name == label)
				{
					vehicleSpawner.CreateNpcVehicle();
				}
			}
		}

		/// <summary>
		/// Moves every NPC, object and vehicle spawner whose name matches the label to the given
		/// position.
		/// </summary>
		public static void SetCustomSpawnerPosition(string label, Vector3 pos)
		{
			var npsSpawnList = _instance._npcSpawnersNpcList;
			foreach (var npcSpawner in npsSpawnList)
			{
				if (npcSpawner.name == label)
				{
					npcSpawner.transform.position = pos;
				}
			}

			var objSpawnList = _instance._npcSpawnersObjectsList;
			foreach (var objSpawner in objSpawnList)
			{
				if (objSpawner.name == label)
				{
					objSpawner.transform.position = pos;
				}
			}

			var vehicleSpawnList = _instance._npcVehicleSpawnerList;
			foreach (var vehicleSpawner in vehicleSpawnList)
			{
				if (vehicleSpawner.name == label)
				{
					vehicleSpawner.transform.position = pos;
				}
			}
		}

		/// <summary>
		/// Adds only spawners under the container that are not listed yet, so repeated calls create
		/// no duplicates; entries no longer under the container stay in the lists. Targets and
		/// joints are not scanned here, and GetComponentsInChildren skips inactive objects.
		/// </summary>
		public static void RefreshSpawnList()
		{
			var spawnersNpcList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerNpc>().ToList();
			foreach(var sNpc in spawnersNpcList)
			{
				if(!_instance._npcSpawnersNpcList.Contains(sNpc))
				{
					_instance._npcSpawnersNpcList.Add(sNpc);
				}
			}
			var spawnersObjectsList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerObject>().ToList();
			foreach (var sNpc in spawnersObjectsList)
			{
				if (!_instance._npcSpawnersObjectsList.Contains(sNpc))
				{
					_instance._npcSpawnersObjectsList.Add(sNpc);
				}
			}

			var spawnersVehicleList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerNpcVehicle>().ToList();
			foreach (var vehicle in spawnersVehicleList)
			{
				if (!_instance._npcVehicleSpawnerList.Contains(vehicle))
				{
					_instance._npcVehicleSpawnerList.Add(vehicle);
				}
			}
		}

		public static void RefreshSpawnJointList()
		{
			// Unlike RefreshSpawnList, this replaces the joint list outright. Nested joints are
			// found too, so a nested joint's Init runs once from here and again from its parent's
			// Init; Init clears its lists first, so the second run rebuilds the same result.
			_instance._npcSpawnJointList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerJoint>().ToList();
			_instance._npcSpawnJointList.ForEach(e =>
			{
				e.Init();
			});
		}

		/// <summary>
		/// Runs each object spawner once with its own name and collects the Clip of every spawned
		/// item that has one. It then destructs and unregisters all object spawners, so a second
		/// call returns an empty list until spawners are registered again.
		/// </summary>
		public List<GameObject> WorkshopGenerateUobjects()
		{
			var returnList = new List<GameObject>();

			if (_instance._npcSpawnersObjectsList != null && _instance._npcSpawnersObjectsList.Count > 0)
			{
				for (int i = 0; i < _instance._npcSpawnersObjectsList.Count; i++)
				{
					var spObj = _instance._npcSpawnersObjectsList[i];
					var objectList = spObj.ActivateSpawnCycle(spObj.name);

					if (objectList != null)
					{
						objectList.ForEach(e =>
						{
							if (e != null && e.Clip != null)
							{
								returnList.Add(e.Clip);
							}
						});
					}
				}
				_instance._npcSpawnersObjectsList.ForEach(e =>
				{
					e.Destruct();
				});
				_instance._npcSpawnersObjectsList.Clear();
			}
			return returnList;
		}

		public void LaunchAllAutoSpawn()
		{
			LauncObjectSpawners();
			LaunchNpcSpawners();
			LaunchJointSpawners();
			LaunchVechilesSpawners();
		}

		public static void LauncObjectSpawners()
		{
			if (_instance._npcSpawnersObjectsList != null && _instance._npcSpawnersObjectsList.Count > 0)
			{
				foreach (var spObj in _instance._npcSpawnersObjectsList)
				{
					if (spObj.RespawnOnAwake)
					{
						spObj.ActivateSpawnCycle(spObj.name);
					}
				}
			}
		}

		public static void LaunchNpcSpawners()
		{
			if (_instance._npcSpawnersNpcList != null && _instance._npcSpawnersNpcList.Count > 0)
			{
				foreach (var spNpc in _instance._npcSpawnersNpcList)
				{
					// Data-driven spawners are skipped here and are spawned through
					// LaunchDataSpawners instead, which is reached only when the NPC list is
					// non-empty.
					if (spNpc.RespawnOnAwake && !(spNpc.RewriteWithData))
					{
						spNpc.ActivateSpawn();
					}
				}
				LaunchDataSpawners();
			}
		}

		public static void SpawnMorePeople()
		{
			// Tops up by two visitors while the non-person NPC count is below the place's maximum;
			// when 2 or fewer visitor data entries exist, incVisitorList(4) is called before
			// spawning.
			if (NpcController.GetNpcCountNotPerson() < CalculationController.MaxVisitorsBasedOnPlace)
			{
				int visitorDataCnt = CalculationController.getVisitorDataCount();

				if (visitorDataCnt > 2)
				{
					SpawnPeople(2);
				}
				else
				{
					CalculationController.incVisitorList(4);
					SpawnPeople(2);
				}
			}
		}

		static private void SpawnPeople(int _count)
		{
			// Only spawners with RewriteWithData take part, and they are used round-robin,
			// wrapping back to the start.
			List<SpawnerNpc> dataSpawnerList = _instance._npcSpawnersNpcList.Where(e => e.RewriteWithData).ToList();
			if (dataSpawnerList.Count <= 0 || _count <= 0)
			{
				return;
			}
			int spawnerIterator = 0;
			int visitorIteratior = 0;
			int i = 0;
			// At most 501 passes run (i goes from 0 to 500), which bounds the loop when spawns
			// keep failing. Example: with 3 data spawners and _count 2, spawners 0 and 1 fire; if
			// spawner 1 is not Normal AI, spawner 2 fires as well, then the loop wraps to 0.
			while (visitorIteratior < _count && i <= 500)
			{
				SpawnerNpc npc = dataSpawnerList[spawnerIterator++];
				i++;
				if (spawnerIterator >= dataSpawnerList.Count)
				{
					spawnerIterator = 0;
				}

				if (npc != null)
				{
					// When no visitor data is available, incVisitorList(1) is called and retrieval
					// is tried once more.
					var visitorData = CalculationController.RetrieveRandomVisitorData();

					if (visitorData == null)
					{
						CalculationController.incVisitorList(1);
						visitorData = CalculationController.RetrieveRandomVisitorData();
					}

					npc.SetCustomFace(visitorData.face);
					npc.SetCustomGrade(visitorData.grade);
					NpcBase spawnedNpc = npc.ActivateSpawnOne(visitorIteratior + _instance._spawnerNumber);

					// Only Normal-AI spawns that produced an NPC count toward _count and the party
					// counters; other passes still advance _spawnerNumber.
					if (npc.NpcAiType == NpcAiController.NpcAiTypeE.Normal && spawnedNpc != null)
					{
						CalculationController.VisitorsCountOnParty++;
						CalculationController.FinalCountPartyVisitors++;
						visitorIteratior++;
					}
					_instance._spawnerNumber++;
				}
				// Caps the visitors at MaxPeoplesRenderCnt minus one, so a cap of 10 stops at 9
				// even if _count is larger. The check runs after each pass, so at least one
				// spawner fires.
				if (visitorIteratior >= (PlayerDataController.GetTestData().MaxPeoplesRenderCnt - 1))
				{
					break;
				}
			}
		}

		static private void LaunchDataSpawners()
		{
			bool isGood = BallanceData.currentPlaceCompatibilityFunMult == BallanceData.goodPlaceFunMod;
			// Places whose fun multiplier matches the good value get every party guest; others get
			// 70%, truncated, so 15 guests give (int)10.5 = 10.
			float mult = !isGood ? 0.7f : 1f;
			int numberOfVisitors = (int)(Controllers.Game.BallanceController.GetPeopleOnPartyCount() * mult);

			SpawnPeople(numberOfVisitors);
		}

		public static void LaunchJointSpawners()
		{
			if (_instance._npcSpawnJointList != null && _instance._npcSpawnJointList.Count > 0)
			{
				foreach (var spJoint in _instance._npcSpawnJointList)
				{
					if (spJoint.SpawnOnAwake)
					{
						spJoint.ActivateSpawn();
					}
				}
			}
		}

		/// <summary>
		/// Every vehicle spawner fires; there is no on-awake flag check.
		/// </summary>
		public static void LaunchVechilesSpawners()
		{
			if (_instance._npcVehicleSpawnerList != null && _instance._npcVehicleSpawnerList.Count > 0)
			{
				foreach (var spJoint in _instance._npcVehicleSpawnerList)
				{
					spJoint.CreateNpcVehicle();
				}
			}
		}

		/// <summary>
		/// Destructs object, joint and target spawners but clears only the NPC list. The object,
		/// joint and target lists keep their entries, and vehicle spawners are left as they are.
		/// </summary>
		public static void ClearWorkshopSpawners()
		{
			_instance._npcSpawnersObjectsList.ForEach(e =>
			{
				e.Destruct();
			});
			_instance._npcSpawnJointList.ForEach(e =>
			{
				e.Destruct();
			});
			_instance._npcSpawnersNpcList.Clear();
			_instance._npcSpawnersTargetsList.ForEach(e =>
			{
				e.Destruct();
			});
		}
		/// <summary>
		/// Destructs every kind except NPC spawners, then clears all lists except the target list.
		/// </summary>
		public static void Destruct()
		{
			_instance._npcSpawnersObjectsList.ForEach(e =>
			{
				e.Destruct();
			});
			_instance._npcSpawnJointList.ForEach(e =>
			{
				e.Destruct();
			});
			_instance._npcSpawnersTargetsList.ForEach(e =>
			{
				e.Destruct();
			});
			_instance._npcVehicleSpawnerList.ForEach(e =>
			{
				e.Destruct();
			});

			_instance._npcSpawnersNpcList.Clear();
			_instance._npcVehicleSpawnerList.Clear();
			_instance._npcSpawnJointList.Clear();
			_instance._npcSpawnersObjectsList.Clear();
		}
	}
}
