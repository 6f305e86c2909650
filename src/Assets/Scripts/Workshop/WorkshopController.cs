/*
 * Holds the workshop editor's state in one shared instance and exposes it through static methods.
 * Init finds the scene containers and builds the workshop roots. The edit item list records every
 * placed item, and copy and paste move clones through a hidden buffer. Selection, hover, counting
 * and destruction all walk that same list, so items must be registered through AddNewEditItem to
 * take part. QuitWorkshop tears the editor and its subsystems down only when Init has run, and
 * otherwise returns straight to the main menu scene.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Workshop.FloorManager;
using Assets.Scripts.Workshop.WallsManager;
using Steamworks;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Workshop {
	public class WorkshopController {

		/// <summary>
		/// Created once when the type initialises; every static method works on this instance's
		/// fields.
		/// </summary>
		private static readonly WorkshopController _instance = new WorkshopController();
		public static WorkshopController Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// Data for a Steam Workshop item: local folder path, whether it is newly created, its
		/// published file id, title and description.
		/// </summary>
		public class WorkshopUGCData {
			public string path;
			public bool isNew;
			public PublishedFileId_t publishedFileId = new PublishedFileId_t(0);
			public string title = string.Empty;
			public string description = string.Empty;
		}

		#region FIELDS

			public WorkshopUGCData workshopUGCData = new WorkshopUGCData();

			public GameObject AssetRoot;
			public GameObject LevelContainer;
			public GameObject AstarContainer;
			public GameObject RoomNodesContainer;
			public GameObject ObjectsContainer;
			public GameObject DynamicObjectsContainer;
			public GameObject UObjectsContainer;
			public GameObject UObjectsDynamicContainer;
			public GameObject GuiContainer;
			public GameObject NpcContainer;
			public GameObject WallsContainer;
			public GameObject AudioTriggerContainers;
			public GameObject LogoBg;

			public GameObject WorkshopRoot;
			public GameObject NodesRoot;
			public GameObject ObjectRoot;
			public GameObject NpcRoot;

			public Dictionary<string, int> NodeCacheDict = new Dictionary<string, int>();

			/// <summary>
			/// Inactive object created in Init. Buffered clips are linked to it so copied items
			/// stay out of view, and ClearBuffer destroys its children.
			/// </summary>
			private GameObject _objectCache;

			public UIPanel UiRoot;

			/// <summary>
			/// Every registered edit item; selection, counting and destruction all iterate this
			/// list.
			/// </summary>
			private List<WorkshopEditItem> _editItemList = new List<WorkshopEditItem>();
			public WorkshopObjFrameGizmo ObjFrameGizmo = new WorkshopObjFrameGizmo();

			/// <summary>
			/// Totals filled by CalculateItemsCount and read through the Get...Count methods; they
			/// keep old values until that method runs again.
			/// </summary>
			private int _playersCount;
			private int _peopleCount;
			private int _targetsCount;
			private int _telephoneCount;

		#endregion


		/// <summary>
		/// Lookups are chained, so AssetRoot and each parent container must exist before their
		/// children are searched. The UI panel comes from NguiRoot, or from 2D UI when NguiRoot is
		/// absent. _isInit is set only after every step, so QuitWorkshop knows teardown is needed.
		/// </summary>
		public static void Init()
		{
			Instance.AssetRoot = GameObject.Find("AssetRoot");
			Instance.LevelContainer = Instance.AssetRoot.GetChildByName("Level");
			Instance.AstarContainer = Instance.LevelContainer.GetChildByName("Astar");
			Instance.RoomNodesContainer = Instance.AstarContainer.GetChildByName("RoomNodesParent");
			Instance.ObjectsContainer = Instance.LevelContainer.GetChildByName("Objects");
			Instance.DynamicObjectsContainer =  Instance.ObjectsContainer.GetChildByName("DynamicZ");
			Instance.WallsContainer = Instance.LevelContainer.GetChildByName("Walls");
			Instance.UObjectsContainer = Instance.LevelContainer.GetChildByName("UObjectsContainer");
			Instance.AudioTriggerContainers = Instance.LevelContainer.GetChildByName("AudioTriggerContainers");
			Instance.UObjectsDynamicContainer = Instance.UObjectsContainer.GetChildByName("DynamicZ");
			Instance.NpcContainer = Instance.LevelContainer.GetChildByName("NpcContainer");

			Instance.GuiContainer = Instance.AssetRoot.GetChildByName("Gui");
			Instance.LogoBg = Instance.GuiContainer.GetChildByName("LogoBg");
			GameObject uiRoot = Instance.GuiContainer.GetChildByName("NguiRoot");
			if (uiRoot != null)
			{
				Instance.UiRoot = uiRoot.GetComponent<UIPanel>();
			}
			else
			{
				Instance.UiRoot = Instance.GuiContainer.GetChildByName("2D UI").GetComponent<UIPanel>();
			}

			Instance.ObjFrameGizmo.Init(GameObject.Find("WSObjFrameGizmo").GetComponent<tk2dSlicedSprite>());

			Instance._objectCache = new GameObject("ObjectsBufferCache");
			Instance._objectCache.SetActive(false);

			InitWorkshopRoots();

			Instance._isInit = true;
		}

		/// <summary>
		/// Reuses a WorkshopRoot already in the scene or creates one, then always creates new
		/// NodesRoot, ObjectRoot and NpcRoot children under it.
		/// </summary>
		private static void InitWorkshopRoots()
		{
			Instance.WorkshopRoot = GameObject.Find("WorkshopRoot");
			if (Instance.WorkshopRoot == null)
			{
				Instance.WorkshopRoot = new GameObject("WorkshopRoot");
			}

			Instance.NodesRoot = new GameObject("NodesRoot");
			Instance.NodesRoot.transform.parent = Instance.WorkshopRoot.transform;

			Instance.ObjectRoot = new GameObject("ObjectRoot");
			Instance.ObjectRoot.transform.parent = Instance.WorkshopRoot.transform;

			Instance.NpcRoot = new GameObject("NpcRoot");
			Instance.NpcRoot.transform.parent = Instance.WorkshopRoot.transform;
		}

		#region BUFFER

			public static void ClearBuffer()
			{
				// Targets registered for the buffered clips are removed before the list is
				// cleared, since afterwards those clips can no longer be reached.
				_instance._bufferItemList.ForEach(e => TargetController.RemoveTarget(e.Clip));
				_instance._bufferItemList.Clear();
				Instance._objectCache.DestroyAllChilds();
			}

			/// <summary>
			/// Clears the previous buffer and stores clones made with isCopying set, so later edits
			/// to the originals do not reach the buffer. Drag offsets are zeroed because paste
			/// recomputes them.
			/// </summary>
			public static void CopyToBuffer(List<WorkshopEditItem> list)
			{
				ClearBuffer();
				_instance._bufferItemList = CloneWorkshopEditItem(list, true);
				_instance._bufferItemList.ForEach(e =>
				{	
					Instance._objectCache.SetParent(e.Clip);
					e.GetData().DragOffset = Vector2.zero;
				});
			}

			/// <summary>
			/// Clones the buffer again on each paste, so the same buffer can be pasted many times.
			/// </summary>
			public static void PasteFromBuffer()
			{
				// Existing items lose drag and selection so only the pasted clones follow the
				// cursor.
				List<WorkshopEditItem> editItems = GetItemsList();
				editItems.ForEach(e =>
				{
					e.SetDragged(false);
					e.SetSelected(false);
				});
				WorkshopSceneItemController.ClearFrameItem();

				List<WorkshopEditItem> item = CloneWorkshopEditItem(_instance._bufferItemList, false);
				AddNewEditItem(item);
				WorkshopInputController.DragNewObject(item);

				// Each clone's DragOffset points from itself to the group centre, keeping the
				// layout while dragged: clones at x 0 and x 4 give centre 2 and offsets 2 and -2.
				float centerX = 0;
				float centerY = 0;
				item.ForEach(e =>
				{
					e.SetSelected(true);
					centerX += e.Clip.transform.position.x;
					centerY += e.Clip.transform.position.y;
				});

				centerX /= item.Count;
				centerY /= item.Count;

				item.ForEach(e =>
				{
					e.GetData().DragOffset = new Vector2(centerX - e.Clip.transform.position.x, centerY - e.Clip.transform.position.y);
				});
			}
			
			private static List<WorkshopEditItem> CloneWorkshopEditItem(List<WorkshopEditItem> itemList, bool isCopying)
			{
				List<WorkshopEditItem> returnList = new List<WorkshopEditItem>();
				itemList.ForEach(e =>
				{
					returnList.Add(CloneWorkshopEditItem(e, isCopying));
				});

				return returnList;
			}

		#endregion


		/// <summary>
		/// Selects only items that are visible and unlocked, resetting each to its default state
		/// first.
		/// </summary>
		public static void SelectAllItems()
		{
			List<WorkshopEditItem> editItems = GetItemsList();
			editItems.ForEach(e =>
			{
				if (e.IsVisible() && !e.IsLocked())
				{
					e.ResetToDefault();
					e.SetSelected(true);
				}
			});
		}

		/// <summary>
		/// Returns null for a null item; otherwise cloning is delegated to
		/// WorkshopSceneItemController with the copy flag passed through.
		/// </summary>
		private static WorkshopEditItem CloneWorkshopEditItem(WorkshopEditItem item, bool isCopying)
		{
			if (item == null)
			{
				return null;
			}

			WorkshopEditItem cloned = WorkshopSceneItemController.CloneWorkshopEditItem(item, isCopying);

			return cloned;
		}

		public static void AddToLastSpawnedCache(ScrollItemBase itemBase)
		{
			_instance._lastSpawnedCache = itemBase;
		}

		/// <summary>
		/// Does nothing until AddToLastSpawnedCache has stored an item; otherwise resets every edit
		/// item to default before spawning that scroll item again.
		/// </summary>
		public static void ActivateLastSpawned()
		{
			if (_instance._lastSpawnedCache != null)
			{
				List<WorkshopEditItem> editItems = GetItemsList();
				editItems.ForEach(e =>
				{
					e.ResetToDefault();
				});
				_instance._lastSpawnedCache.SpawnItem(true, true, false);
			}
		}

		#region WORKSHOP EDIT ITEM

			public static void AddNewEditItem(List<WorkshopEditItem> item)
			{
				if (item == null || item.Count <= 0)
				{
					return;
				}

				item.ForEach(e =>
				{
					AddNewEditItem(e);
				});
			}

			/// <summary>
			/// Two clicks on one item less than 20 frames apart select every item whose clip name
			/// starts with this clip's name, or deselect them when shift is held. Clicks at frames
			/// 100 and 115 differ by 15 and count. A LastClickedDelta of 0 means no earlier click
			/// was stored, and the frame is stored on every call.
			/// </summary>
			public static void ProcessDoubleClick(WorkshopEditItem item, bool shiftPressed)
			{

				if (item.GetData().LastClickedDelta > 0 && (Time.frameCount - item.GetData().LastClickedDelta) < 20)
				{
					List<WorkshopEditItem> editItems = GetItemsList();
					editItems.ForEach(e =>
					{
						if (e.Clip.name.StartsWith(item.Clip.name))
						{
							e.SetSelected(!shiftPressed);
						}
					});

				}

				item.GetData().LastClickedDelta = Time.frameCount;
			}
			
			/// <summary>
			/// Ignores null items and items without a clip, and skips an item whose clip instance
			/// id is already listed, so adding the same item twice keeps one entry.
			/// </summary>
			public static void AddNewEditItem(WorkshopEditItem item)
			{
				if (item == null || item.Clip == null)
				{
					return;
				}

				if (Instance._editItemList.All(e => e.Clip.GetInstanceID() != item.Clip.GetInstanceID()))
				{
					Instance._editItemList.Add(item);
				}
			}

			public static List<WorkshopEditItem> GetItemsList()
			{
				return Instance._editItemList;
			}


			/// <summary>
			/// Resets all four totals and rebuilds them from the edit list. A player spawner adds
			/// one player; another spawner without RewriteWithData adds SpawnCycles times its path
			/// count, so 3 cycles over 2 paths add 6 people. Each target adds one target, and one
			/// telephone when its name contains telephone in any letter case.
			/// </summary>
			public static void CalculateItemsCount()
			{
				_instance._playersCount = 0;
				_instance._peopleCount = 0;
				_instance._targetsCount = 0;
				_instance._telephoneCount = 0;

				if (_instance._editItemList == null && _instance._editItemList.Count <= 0)
				{
					return;
				}
			

				List<WorkshopEditItem> list = _instance._editItemList;
				foreach (WorkshopEditItem item in list)
				{
					if (item == null)
					{
						continue;
					}

					if (item.GetData().NpcSpawnerRef != null)
					{
						if (item.GetData().NpcSpawnerRef.NpcAiType == NpcAiController.NpcAiTypeE.Player)
						{
							_instance._playersCount++;
						}
						else if(!item.GetData().NpcSpawnerRef.RewriteWithData)
						{
							_instance._peopleCount += item.GetData().NpcSpawnerRef.SpawnCycles*item.GetData().NpcSpawnerRef.Pathes.Length;
						}
					}
					if (item.GetData().TargetMonoRef != null)
					{
						_instance._targetsCount++;
						if (item.GetData().TargetMonoRef.name.ToLower().Contains("telephone"))
						{
							_instance._telephoneCount++;
						}
					}
				}
			}

			public static int GetPlayersCount()
			{
				return _instance._playersCount;
			}
			public static int GetPeopleCount()
			{
				return _instance._peopleCount;
			}
			public static int GetTargetsCount()
			{
				return _instance._targetsCount;
			}
			public static int GetTelephoneCount()
			{
				return _instance._telephoneCount;
			}

			/// <summary>
			/// With dehover set, hover is cleared as well as selection.
			/// </summary>
			public static void DeselectAll(bool dehover = false)
			{
				GetItemsList().ForEach(
					e =>
					{
						e.SetSelected(false);
						if (dehover)
						{
							e.SetHovered(false);
						}
					});
			}

			public static void DeselectAll(List<WorkshopEditItem> noneDeselect)
			{
				GetItemsList().ForEach(
					e =>
					{
						if (!noneDeselect.Contains(e))
						{
							e.SetSelected(false);
						}
					});
			}

			public static void DehoverAll()
			{
				GetItemsList().ForEach(
					e =>
					{
						e.SetHovered(false);
					});
			}

			/// <summary>
			/// Clears selection, hover, the copy buffer, the frame item, wall and floor gizmos and
			/// any drag copy, then resets input.
			/// </summary>
			public static void Reset()
			{
				DeselectAll(true);
				ClearBuffer();

				WorkshopSceneItemController.ClearFrameItemInstant();

				WallConstructorController.HideGizmo();
				FloorConstructController.HideGizmo();
				WorkshopInputController.DeleteItemDragCopy();
				WorkshopInputController.Reset();
			}

			/// <summary>
			/// The tracking window is told first, while the item still exists. Player item data is
			/// removed for items with a UObject, the item is destructed and dropped from the list,
			/// and party data is refreshed when a level launcher exists.
			/// </summary>
			public static void DestroyItem(WorkshopEditItem item)
			{
				if (item == null)
				{
					return;
				}

				if (WindowsController.Instance.TrackCharacterWindow != null)
				{
					WindowsController.Instance.TrackCharacterWindow.BeforeToDestroyNpcSpawner(item);
				}

				PlayerItemData.PlayerItemDataElement pItemData = item.GetData().UobjRef != null ? item.GetData().UobjRef.GetPlayerItemData() : null;
				PlayerItemDataController.RemoveItem(pItemData);

				item.Destruct();
				Instance._editItemList.Remove(item);
				if (WorkshopLevelLauncher.Instance != null)
				{
					WorkshopLevelLauncher.Instance.UpdatePartyData();
				}
			}

			/// <summary>
			/// Destructs every item before clearing the list, so no destructed item stays
			/// registered.
			/// </summary>
			public static void ClearAllEditItems()
			{
				Instance._editItemList.ForEach(e =>
				{
					e.Destruct();
				});
				
				Instance._editItemList.Clear();
			}

		#endregion

		/// <summary>
		/// The logo is shown fully opaque and the callback runs while it covers the screen, before
		/// the fade out begins.
		/// </summary>
		public static void FadeOutLogo(System.Action onFadeIn)
		{
			Alpha alpha = new Alpha(Instance.LogoBg);
			alpha.SetAlpha(1);
			Instance.LogoBg.SetActive(true);
			if (onFadeIn != null)
			{
				onFadeIn();
			}
			alpha.FadeOut(0, 20, 0);
		}
			
		/// <summary>
		/// Player data is saved before edit items are destroyed, then targets, UObjects, NPCs,
		/// vehicles and workshop spawners are removed.
		/// </summary>
		public static void DestructWorkshop()
		{
			Reset();
		
			PlayerDataController.SavePlayerData();
			ClearAllEditItems();
			_instance._lastSpawnedCache = null;

			TargetController.DestroyAllTarget();
			UObjectsController.DestroyAllUObject();
			NpcController.DestroyAllNpc();
			NpcVehicleController.Instance.DestroyAllUObject();

			SpawnerController.ClearWorkshopSpawners();
		}

		/// <summary>
		/// After Init, tears down the workshop and its subsystems, clears the last loaded level
		/// data and, when openMainScreen is set, quits the level with the given menu action.
		/// Without Init it records the action for the main menu and loads MainMenu directly.
		/// _isInit is cleared either way, so a repeated call takes the scene-loading path.
		/// </summary>
		public static void QuitWorkshop(bool openMainScreen, BrisaZoMainMenu.BrisaZoAction action = BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen)
		{
			if (Instance._isInit)
			{
				DestructWorkshop();
				SpawnerController.Destruct();
				WindowsController.DestroyAllWindows();
				WorkshopLevelLauncher.Destruct();

				WorkshopTileCornerController.Destruct();

				WorkshopInputController.Destruct();
				LayersController.Destruct();

				LevelManager.LastLoadedData = null;
				_instance._lastSpawnedCache = null;

				if (openMainScreen)
				{
					GameController.Instance.QuitLevel(action);
				}
			}
			else
			{
				Debug.Log("QuitWorkshop");
				BrisaZoMainMenu.brisaZoAction = action;
				SceneManager.LoadScene("MainMenu");
			}
			Instance._isInit = false;
		}

		public WorkshopController() { }

		bool _isInit;

		private ScrollItemBase _lastSpawnedCache;

		private List<WorkshopEditItem> _bufferItemList = new List<WorkshopEditItem>();

		/// <summary>
		/// Collects UObjects of edit items whose player item data has a subtype mapping into
		/// listType; items missing any of these links are skipped.
		/// </summary>
		public static List<Assets.Scripts.SceneObjects.UObjectBase> GetUObjBySubType(List<PlayerItemDataController.ItemSubTypeE> listType)
		{
			List<Assets.Scripts.SceneObjects.UObjectBase> result = new List<Assets.Scripts.SceneObjects.UObjectBase>();
			foreach (WorkshopEditItem item in _instance._editItemList)
			{
				if (item.GetData().UobjRef != null && item.GetData().UobjRef.GetPlayerItemData() != null && item.GetData().UobjRef.GetPlayerItemData().subType != null)
				{
					if (listType.Contains(PlayerItemDataController.GetItemSubType(item.GetData().UobjRef.GetPlayerItemData().subType))) {
						result.Add(item.GetData().UobjRef);
					}
				}
			}
			return result;
		}
	}
}
