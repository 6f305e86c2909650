/*
 * Maps scene positions and NPCs to named level areas and drives NPCs out of or into those areas.
 * Init finds the level's area container, hides its children and caches, per area, the child
 * objects whose renderer bounds outline it. Position and NPC queries test those bounds, and
 * rebuild the cache first whenever it is empty. AreaAction is the main entry point: it combines
 * node locking from TargetController with behaviour trees that BehaviourController starts on a
 * filtered set of NPCs. The filter reads clipNamePart and maxNpcCount, which must be set just
 * before each AreaAction because AreaAction resets both when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Game
{
    public class AreaManager : MonoBehaviour
    {
        /// <summary>
        /// Each area's name must match a child object under the area container, because GetZones
        /// finds zones by the value's name. All (0) is also what GetObjectArea returns when no zone
        /// matches.
        /// </summary>
        public enum Areas
        {
		    All = 0,
		    #region House
		    House_Bedroom = 1,
		    House_GamerRoom = 2,
		    House_RightRoom = 3,
		    House_Toilet = 4,
		    House_Bath = 5,
		    House_Balcony = 6,
		    House_Kitchen = 7,
		    House_LeftRoom = 8,
		    House_Hall = 9,
		    House_Outdoor = 10,
		    House_Dancefloor = 11,
		    #endregion
		    #region Roof
		    Roof_Pool = 20,
		    Roof_LeftStage = 21,
		    Roof_RightStage = 22,
		    Roof_Banquet = 23,
		    Roof_Helicopter = 24,
		    Roof_FrontWall = 25,
		    Roof_Bar = 26,
		    Roof_PoolBorder = 27,
		    Roof_Dancefloor = 28,
		    #endregion
		    # region Rancho
		    Rancho_Hall = 30,
		    Rancho_RightRoom = 31,
		    Rancho_LittleRoom = 32,
		    Rancho_Garage = 33,
		    Rancho_GarageYard = 34,
		    Rancho_Stable = 35,
		    Rancho_StableYard = 36,
		    Rancho_Yard = 37,
		    Rancho_Road = 38,
		    Rancho_Bike = 39,
		    #endregion
		    #region Sawmill
		    Sawmill_Camping = 40,
		    Sawmill_Beach = 41,
		    Sawmill_ScrapYard = 42,
		    Sawmill_Sawmill = 43,
		    Sawmill_DanceArea = 44,
		    Sawmill_Water = 45,
		    Sawmill_Scene = 46,
		    #endregion
		    #region Vegas
		    Vegas_Hall = 51,
		    Vegas_LeftRoom = 52,
		    Vegas_RightRoom = 53,
		    Vegas_Kitchen = 54,
		    Vegas_Corridor = 55,
		    Vegas_Pool = 56,
		    Vegas_Scene = 57,
		    Vegas_Repository = 58,
		    Vegas_Outdoor = 59,
		    #endregion
		    #region Yacht
		    Yacht_DeckHouse = 60,
		    Yacht_Deck = 61,
		    Yacht_LeftBort = 62,
		    Yacht_RightBort = 63,
		    Yacht_Stern = 64,
		    Yacht_Tailgate = 65,
		    #endregion
		    #region Miami
		    Miami_Scene = 70,
		    Miami_Road = 71,
		    Miami_RightwardsBeach = 72,
		    Miami_LeftwardsBeach = 73,
		    Miami_DanceZone = 74,
		    #endregion
		    #region Halloween
		    Halloween_Bath = 80,
		    Halloween_Toilet = 81,
		    Halloween_Operating = 82,
		    Halloween_Library = 83,
		    Halloween_Bedroom = 84,
		    Halloween_TortureRoom = 85,
		    Halloween_Outside = 86,
		    Halloween_Hall = 87,
		    Halloween_FuneralRoom = 88,
		    Halloween_Kitchen = 89,
		    #endregion
		    #region Metro
		    Metro_Stop = 90,
		    Metro_DjArea = 91,
		    Metro_Banquet = 92,
		    Metro_MainCorridor = 93,
		    Metro_ExitCorridor = 94,
		    Metro_Corridor = 95,
		    Metro_Escalator = 96,
		    #endregion
		    #region Tutosial
		    Tutorial_Main = 100,
		    #endregion
		    #region Bus
		    Bus_Bus = 110,
		    Bus_Outside = 120,
		    #endregion
		    #region Campus
		    Campus_Hall = 130,
		    Campus_LeftToilet = 131,
		    Campus_RightToilet = 132,
		    Campus_LeftCorridor = 133,
		    Campus_RightCorridor = 134,
		    Campus_GuitaristRoom = 135,
		    Campus_SportRoom = 136,
		    Campus_DirtyRoom = 137,
		    Campus_GreyRoom = 138,
		    Campus_PinkRoom = 139,
		    Campus_SimpleRoom = 140,
		    Campus_Outside = 141,
	        #endregion
		    #region CyberPunk
		    CyberPunk_Stop = 150,
		    CyberPunk_DjArea = 151,
		    CyberPunk_Banquet = 152,
		    CyberPunk_MainCorridor = 153,
		    CyberPunk_Corridor = 154,
		    CyberPunk_Railway = 155
		    #endregion
        }

        /// <summary>
        /// Each value equals its Areas counterpart, so a cast in either direction keeps the same
        /// area.
        /// </summary>
        public enum OutdoorsAreasE
        {
            House_Outdoor = Areas.House_Outdoor,
            Rancho_GarageYard = Areas.Rancho_GarageYard,
            Rancho_StableYard = Areas.Rancho_StableYard,
            Rancho_Yard = Areas.Rancho_Yard,
            Rancho_Road = Areas.Rancho_Road,
            Halloween_Outside = Areas.Halloween_Outside
        }

        /// <summary>
        /// IsAreaLocked compares these values to Areas by name, so only the names here matter to
        /// that check.
        /// </summary>
        public enum LockedAreasE
        {
            Sawmill_Water = Areas.Sawmill_Water,
            Roof_Pool = 1,
            Vegas_Pool = Areas.Vegas_Pool,
            Halloween_Operating = Areas.Halloween_Operating
        }

        public enum AreaActions
        {
            CastOut, //Выжимаем нпц из зоны
            CastOutAndNoTargetIn, //Выжимаем нпц из зоны и запрещаем наноды
            CastOutAndDisableArea, //Выжимаем нпц из зоны и выключаем ноды
            CastOutAndMaskedArea, //Выжимаем нпц из зоны и отравляем ноды
            CastOutWithoutPlayer, //Выжимаем нпц из зоны (без игрока)
            CallIn, //Загоняем нпц в зону (по колличеству свободных целей)
            CallAllIn, //Загоняем все нпц в зону
            CallAllInAndLock, //Загоняем все нпц в зону, остальные зоны запрещены
            Unlock, //Разрешаем ноды
            UnlockDisabled //Разрешаем ноды и включаем выключенные
        }

        private static GameObject _host;

        private static AreaManager _instance = new AreaManager();

        /// <summary>
        /// Cache from each area to the child objects of its zone; their Renderer bounds define
        /// where the area is.
        /// </summary>
        private static readonly Dictionary<AreaManager.Areas, List<GameObject>> areaZones = new Dictionary<AreaManager.Areas, List<GameObject>>();

        /// <summary>
        /// Last set of areas given to CallInArea, exposed through GetCallInAreas.
        /// </summary>
        private static AreaManager.Areas[] _callInAreas;

        public AreaManager()
        {
        }

        public static AreaManager Instance
        {
            get
            {
                return AreaManager._instance;
            }
        }

        /// <summary>
        /// Needs an active object at "AssetRoot/Level/Areas". The container is moved to Z -10 and
        /// made active, every child is made inactive, and then the zone cache is rebuilt.
        /// </summary>
        public static void Init()
        {
            AreaManager._host = GameObject.Find("AssetRoot/Level/Areas");
            GOManager.SetZ(AreaManager._host, -10, true);
            GOManager.SetActive(AreaManager._host, true);
            List<GameObject> allObjects = GOManager.GetAllChilds(AreaManager._host);
            allObjects.ForEach(delegate(GameObject e)
            {
                GOManager.SetActive(e, false);
            });
            AreaManager.GetZones();
        }

        /// <summary>
        /// Zones are found by name only, so an area without a child of that name gets no entry. The
        /// ContainsKey guard keeps the first list if an area comes up twice.
        /// </summary>
        private static void GetZones()
        {
            // Init calls back into this method, so a missing host causes the cache to be built
            // inside Init and then built again below.
            if (AreaManager._host == null)
            {
                AreaManager.Init();
            }
            AreaManager.areaZones.Clear();
            Array values = Enum.GetValues(typeof(AreaManager.Areas));
            foreach (AreaManager.Areas area in values)
            {
                GameObject zone = GOManager.GetChildByName(AreaManager._host, area.ToString());
                if (zone != null)
                {
                    if (!AreaManager.areaZones.ContainsKey(area))
                    {
                        AreaManager.areaZones.Add(area, GOManager.GetAllChilds(zone));
                    }
                }
            }
        }

        /// <summary>
        /// Matching is by name, not by numeric value. For example, Areas.Roof_Pool (20) counts as
        /// locked even though LockedAreasE.Roof_Pool is 1.
        /// </summary>
        public static bool IsAreaLocked(AreaManager.Areas area)
        {
            AreaManager.LockedAreasE[] values = (AreaManager.LockedAreasE[])Enum.GetValues(typeof(AreaManager.LockedAreasE));
            foreach (AreaManager.LockedAreasE lockedArea in values)
            {
                if (area.ToString() == lockedArea.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsObjectInClosedArea(Vector3 pos)
        {
            return false;
        }

        /// <summary>
        /// The first pass looks for a zone bound that contains the point. If none does, a second
        /// pass uses a 1x1x500 box centred on the point, deep in Z so that depth is ignored, and
        /// takes the first zone it touches. When zones overlap, the answer is the first key in the
        /// dictionary's enumeration order.
        /// </summary>
        public static AreaManager.Areas GetObjectArea(Vector3 position)
        {
            Bounds checkedBound = new Bounds(position, new Vector3(1f, 1f, 500f));
            if (AreaManager.areaZones.Keys.Count == 0)
            {
                AreaManager.GetZones();
            }
            AreaManager.Areas area = AreaManager.areaZones.Keys.FirstOrDefault((AreaManager.Areas areas) => AreaManager.areaZones[areas].Any((GameObject o) => o.transform.GetComponent<Renderer>().bounds.Contains(position)));
            // FirstOrDefault yields default(Areas), which is All, when no zone matched.
            if (area == Areas.All)
            {
                area = AreaManager.areaZones.Keys.FirstOrDefault((AreaManager.Areas areas) => AreaManager.areaZones[areas].Any((GameObject o) => o.transform.GetComponent<Renderer>().bounds.Intersects(checkedBound)));
            }
            return area;
        }

        /// <summary>
        /// True if the bounds of the NPC's Face renderer overlap any zone of any listed area. Every
        /// listed area must have a cached zone, or the dictionary lookup throws.
        /// </summary>
        public static bool InAreas(NpcBase npc, params AreaManager.Areas[] areas)
        {
            if (AreaManager.areaZones.Keys.Count == 0)
            {
                AreaManager.GetZones();
            }
            return areas.Where((AreaManager.Areas area) => AreaManager.areaZones[area].Any((GameObject o) => o.transform.GetComponent<Renderer>().bounds.Intersects(npc.Face.transform.GetComponent<Renderer>().bounds))).Any<AreaManager.Areas>();
        }

        /// <summary>
        /// An NPC counts if it is in one of the areas or if its current target is located in one,
        /// so NPCs already heading there are included.
        /// </summary>
        public static List<NpcBase> GetNpcsInAreas(params AreaManager.Areas[] areas)
        {
            if (AreaManager.areaZones.Keys.Count == 0)
            {
                AreaManager.GetZones();
            }
            List<NpcBase> npcsInAreas = (from npc in NpcController.GetNpcList()
                where areas.Contains(npc.GetArea()) || npc.GetCurrentTarget() != null && areas.Contains(npc.GetCurrentTarget().Location)
                select npc).ToList<NpcBase>();
            return npcsInAreas;
        }

        /// <summary>
        /// Unlike GetNpcsInAreas, this checks only the NPC's present area and ignores its current
        /// target.
        /// </summary>
        public static List<NpcBase> GetNpcsInDirectTargetAreas(params AreaManager.Areas[] areas)
        {
            if (AreaManager.areaZones.Keys.Count == 0)
            {
                AreaManager.GetZones();
            }
            List<NpcBase> npcsInAreas = (from npc in NpcController.GetNpcList()
                where areas.Contains(npc.GetArea())
                select npc).ToList<NpcBase>();
            return npcsInAreas;
        }

        /// <summary>
        /// Parses each tagged door's Tag as an Areas name, so a tag that is not an area name makes
        /// Enum.Parse throw. Only the first door found per area is kept.
        /// </summary>
        private static void GetPasses()
        {
            GameObject root = GameObject.Find("AssetRoot");
            GameObject level = GOManager.GetChildByName(root, "Level");
            GameObject uObjectsContainer = GOManager.GetChildByName(level, "UObjectsContainer");
            GameObject dynPasses = GOManager.GetChildByName(uObjectsContainer, "DynamicZ");
            List<GameObject> allPasses = GOManager.GetAllChilds(dynPasses);
            foreach (GameObject pass in allPasses)
            {
                UObjDoorsAi passScript = pass.GetComponent<UObjDoorsAi>();
                if (passScript != null && !string.IsNullOrEmpty(passScript.Tag))
                {
                    Areas area = (Areas)Enum.Parse(typeof(Areas), passScript.Tag);
                    if (!Passes.ContainsKey(area))
                    {
                        Passes.Add(area, passScript);
                    }
                }
            }
        }

        private static void LockPass(bool act = true, params AreaManager.Areas[] areas)
        {
        }

        public static void SetCallInAreas(params AreaManager.Areas[] area)
        {
            AreaManager._callInAreas = area;
        }

        public static AreaManager.Areas[] GetCallInAreas()
        {
            return AreaManager._callInAreas;
        }

        /// <summary>
        /// areas must hold at least one element, since the log line reads areas[0]. The call-in
        /// cases set isCorrectCount before CallInArea because that flag chooses between the
        /// per-target mode and the all-NPC mode.
        /// </summary>
        public static void AreaAction(AreaManager.AreaActions act, params AreaManager.Areas[] areas)
        {
            Debug.Log("AreaAction " + act + " " + areas[0]);
            switch (act)
            {
                case AreaManager.AreaActions.CastOut:
                    AreaManager.LeaveArea(false, areas);
                    break;
                case AreaManager.AreaActions.CastOutAndNoTargetIn:
                    TargetController.LockAreaNodes(areas);
                    AreaManager.LeaveArea(false, areas);                    
                    break;
                case AreaManager.AreaActions.CastOutAndDisableArea:
                    TargetController.LockAreaNodes(areas);
                    AreaManager.LeaveArea(false, areas);
                    TargetController.DisableAreaNodes(areas);
                    LockPass(true, areas);
                    break;
                case AreaManager.AreaActions.CastOutWithoutPlayer:
                    AreaManager.LeaveArea(true, areas);
                    break;
                case AreaManager.AreaActions.CastOutAndMaskedArea:
                    AreaManager.LeaveArea(false, areas);
                    TargetController.MaskedAreaNodes(areas);
                    break;
                case AreaManager.AreaActions.CallIn:
                    AreaManager.isCorrectCount = true;
                    AreaManager.CallInArea(areas);
                    break;
                case AreaManager.AreaActions.CallAllIn:
                    AreaManager.isCorrectCount = false;
                    AreaManager.UnlockAreas(true, areas);
                    AreaManager.CallInArea(areas);                    
                    break;
                case AreaManager.AreaActions.CallAllInAndLock:
                    AreaManager.isCorrectCount = false;
                    // AreasExpect returns every other area, including All unless All was passed,
                    // so every area outside the target set is locked.
                    AreaManager.LockAreas(AreaManager.AreasExpect(areas));
                    AreaManager.UnlockAreas(true, areas);
                    AreaManager.CallInArea(areas);
                    break;
                case AreaManager.AreaActions.Unlock:
                    AreaManager.UnlockAreas(false, areas);
                    break;
                case AreaManager.AreaActions.UnlockDisabled:
                    AreaManager.UnlockAreas(true, areas);
                    break;
            }
            // Resetting here makes clipNamePart and maxNpcCount last for a single AreaAction call
            // only.
            SetClipNamePart(null);
            SetMaxNpcCount(0);
        }

        /// <summary>
        /// Both branches drop cops, creatures, static, dead, drunk-asleep and special NPCs, NPCs
        /// calling cops, the player, and NPCs whose clip name does not start with clipNamePart. The
        /// result is then cut to the first maxNpcCount entries when that count is positive.
        /// Example: maxNpcCount 3 with 5 matches keeps the first 3, and 0 keeps all 5.
        /// </summary>
        private static List<NpcBase> FilterNpc(List<NpcBase> list, bool noPlayer = false)
        {
            var listNpc = new List<NpcBase>();
            List<NpcBase> npcs;
            if (noPlayer)
            {
                npcs = (from e in list where !e.StatusData.IsCop && !e.StatusData.IsCreature && !e.StatusData.IsStatic && !e.StatusData.IsDrunkSleep && !e.StatusData.IsDead && !e.StatusData.IsSpecial && !e.StatusData.IsCallingCops && e.ClipNameStartsWith(clipNamePart) where !e.StatusData.IsPlayer select e).ToList();
            }
            else
            {
                npcs = (from e in list where !e.StatusData.IsCop && !e.StatusData.IsCreature && !e.StatusData.IsDead && !e.StatusData.IsDrunkSleep && !e.StatusData.IsSpecial && !e.StatusData.IsPlayer && !e.StatusData.IsCallingCops && e.ClipNameStartsWith(clipNamePart) where !e.StatusData.IsStatic select e).ToList();
            }
            int count = 0;
            if (maxNpcCount > 0)
            {
                foreach (NpcBase npc in npcs)
                {
                    if (count < AreaManager.maxNpcCount)
                    {
                        listNpc.Add(npc);
                        count++;
                    }
                }
            }
            else
            {
                listNpc = npcs;
            }
            return listNpc;
        }

        private static AreaManager.Areas[] AreasExpect(params AreaManager.Areas[] areas)
        {
            AreaManager.Areas[] allAreas = (AreaManager.Areas[])Enum.GetValues(typeof(AreaManager.Areas));
            return allAreas.Except(areas).ToArray<AreaManager.Areas>();
        }

        /// <summary>
        /// NPCs in the areas or targeting them get the GoOutBeh tree. Only those that pass
        /// FilterNpc are affected.
        /// </summary>
        private static void LeaveArea(bool noPlayer = false, params AreaManager.Areas[] areas)
        {
            List<NpcBase> npcList = AreaManager.FilterNpc(AreaManager.GetNpcsInAreas(areas), noPlayer);
            if (npcList.Count == 0)
            {
                return;
            }
            npcList.ForEach(delegate(NpcBase e)
            {
                BehaviourController.LoadAndRunTree(e.BaseAiComp, AreaManager.GoOutBeh);
            });
        }

        /// <summary>
        /// Locks the nodes first, so NPCs sent out by the GoOutBeh tree can no longer pick targets
        /// inside the areas.
        /// </summary>
        public static void LockAreas(params AreaManager.Areas[] areas)
        {
            TargetController.LockAreaNodes(areas);
            List<NpcBase> npcList = AreaManager.FilterNpc(AreaManager.GetNpcsInAreas(areas), false);
            if (npcList.Count == 0)
            {
                return;
            }
            npcList.ForEach(delegate(NpcBase e)
            {
                BehaviourController.LoadAndRunTree(e.BaseAiComp, AreaManager.GoOutBeh);
            });
        }

        /// <summary>
        /// With isCorrectCount false, every filtered NPC outside the areas runs GoInBeh. With it
        /// true, one tree is started for each free target inside the areas, each on a randomly
        /// chosen NPC that is outside them. The same NPC can be picked more than once. Example: 2
        /// free targets and 5 candidates start 2 trees, each on an index from 0 to 4.
        /// </summary>
        private static void CallInArea(params AreaManager.Areas[] areas)
        {
            SetCallInAreas(areas);            
            if (!isCorrectCount)
            {
                List<NpcBase> npcList = FilterNpc(NpcController.GetNpcList(), true).Where((NpcBase e) => !areas.Contains(e.GetArea())).ToList();
                npcList.ForEach(delegate(NpcBase e)
                {
                    BehaviourController.LoadAndRunTree(e.BaseAiComp, AreaManager.GoInBeh);
                });
            }
            else
            {
                List<NpcBase> npcs = FilterNpc(NpcController.GetNpcList(), !isCorrectCount).Where((NpcBase e) => !areas.Contains(e.GetArea())).ToList();
                var freeTargets = TargetController.GetUnbusyTargetsList().Where((TargetMono e) => areas.Contains(e.Location));
                // Random.Range with int arguments excludes the upper bound, and this check keeps
                // it from being called on an empty list.
                if (npcs.Count > 0 && freeTargets.Count() > 0)
                {
                    freeTargets.ToList().ForEach(delegate(TargetMono e)
                    {
                        BehaviourController.LoadAndRunTree(npcs[Random.Range(0, npcs.Count)].BaseAiComp, AreaManager.GoInBeh);
                    });
                }
            }
        }

        /// <summary>
        /// areas must not be empty. If its first element is All, the whole list becomes every area
        /// value. The A* rescan runs last, so it sees the changed node states.
        /// </summary>
        public static void UnlockAreas(bool enableDisabled, params AreaManager.Areas[] areas)
        {
            if( areas[0] == Areas.All )
                areas = (AreaManager.Areas[])Enum.GetValues(typeof(AreaManager.Areas));
            AreaManager.LockPass(false, areas);
            TargetController.UnlockAreaNodes(areas);
            if (enableDisabled)
            {
                TargetController.EnableAreaNodes(areas);
            }
            TargetController.NeedRescanAstar();
        }

        /// <summary>
        /// Same effect as Destruct. With _host null, the next query that finds the cache empty runs
        /// Init again through GetZones.
        /// </summary>
        public void OnDestract()
        {
            AreaManager.areaZones.Clear();
            AreaManager._host = null;
        }

        internal static void Destruct()
        {
            AreaManager.areaZones.Clear();
            AreaManager._host = null;
        }

        public static void SetClipNamePart(string namePart)
        {
            clipNamePart = namePart;
        }

        public static void SetMaxNpcCount(int count)
        {
            AreaManager.maxNpcCount = count;
        }

        /// <summary>
        /// LeaveArea and LockAreas start this tree, so assigning another value changes what
        /// cast-out NPCs run.
        /// </summary>
        public static BehaviourController.TreeBehE GoOutBeh = BehaviourController.TreeBehE.GoOutRoomBeh;

        /// <summary>
        /// Tree started by CallInArea on NPCs that are sent into an area.
        /// </summary>
        public static BehaviourController.TreeBehE GoInBeh = BehaviourController.TreeBehE.GoInRoomBeh;

        /// <summary>
        /// Chooses the CallInArea mode. AreaAction sets it before each call-in action.
        /// </summary>
        public static bool isCorrectCount = false;

        private static Dictionary<AreaManager.Areas, Assets.Scripts.SceneObjects.UObjDoorsAi> Passes = new Dictionary<AreaManager.Areas, Assets.Scripts.SceneObjects.UObjDoorsAi>();

        /// <summary>
        /// Prefix passed to ClipNameStartsWith in FilterNpc. It is set through SetClipNamePart and
        /// reset to null after each AreaAction.
        /// </summary>
        private static string clipNamePart = null;
        
        /// <summary>
        /// When positive, this caps how many NPCs FilterNpc returns. Zero means no cap, and
        /// AreaAction resets it to zero.
        /// </summary>
        private static int maxNpcCount = 0;

        /// <summary>
        /// Only Roof_Pool, Sawmill_Water and Vegas_Pool count as water.
        /// </summary>
        public static bool IsWater(AreaManager.Areas areaThis)
        {
            AreaManager.Areas areas = areaThis;
            return areas == AreaManager.Areas.Roof_Pool || areas == AreaManager.Areas.Sawmill_Water || areas == AreaManager.Areas.Vegas_Pool;
        }
    }
}
