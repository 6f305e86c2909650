/*
 * Loads one level prefab from Resources into the scene's AssetRoot and builds workshop items from
 * saved XML level data. LoadLevel resolves the static Level, swaps out the previous clip and
 * normalises the new one. It records the level height and parents a room-outline prefab inside it.
 * The XML loaders fill the shared static LastLoadedData, which LoadRoomObjects extends and
 * GeneretaWsItems later turns into targets, spawners, tracks and edit items. Those steps need a
 * successful XML load first. CompareToStatus maps a level number to feature flags without touching
 * any state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Windows.ThemeSelectionWindow;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Every member is static, so the class is used through static calls. The MonoBehaviour base
    /// supplies the Destroy and DestroyImmediate calls used on the previous level clip.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Feature questions answered by CompareToStatus for a given level number.
        /// </summary>
        public enum LevelStatusE
        {
            CanBePlayer,
            ShowCredits,
            ZoomFactor2x,
            TwitchIntegration,
            CanBeCompletedIn3Min,
            CanProcessFinishLevelAchievements
        }

        /// <summary>
        /// Level identifiers with explicit values. Random (0) is not a real level: SetLevel
        /// replaces it with a random pick. Enum.GetNames orders names by value, so source order
        /// here does not matter; LevelYachtWorkshopOld still sorts between 527 and 600.
        /// </summary>
        public enum Levels
        {
            Random = 0,
            Lvl01 = 10,
            DevLvl01Dirt = 11,
            Lvl01Bonus = 12,

            Lvl02Roof = 20,
            Lvl02Neon = 21,

            Lvl02RoofBonus = 22,
            Lvl02NeonBonus = 23,

            Lvl03Rancho = 30,
            DevLvl03Rancho2 = 31,
            Lvl03RanchoBonus = 32,

            Lvl04SawmillP = 41,
            Lvl04SawmillBonus = 42,

            Lvl05Vegas = 50,            
            Lvl05VegasBonus = 51,

            DevLvl06Yacht = 60,
            DevLvl06YachtBonus = 61,

            DevLvl07Miami = 70,
            DevLvl07MiamiBonus = 71,

            DevLv08Tutorial = 80,

            DevLv09Halloween = 90,
            DevLv09HalloweenBonus = 91,

            DevLv010Bus = 100,
            DevLv010BusBonus = 101,

            DevLv011Campus = 110,
            DevLv011CampusBonus = 111,

            DevLv012Metro = 120,
            DevLv012MetroBonus = 121,

            DevLv013CyberPunk = 130,
            DevLv014Hippy = 140,
            LevelAirPort = 150,

            Desert1WorkShop = 160,
            RanchoWorkShop = 170,
            VegasWorkShop = 180,
            RoofWorkShop = 190,
            MetroWorkShop = 200,
            HalloweenWorkShop = 210,
            RoofNeonBonusWorkShop = 220,
            CampusWorkShop = 230,
            CyberPunkWorkShop = 240,

            MiamiWorkshop = 500,
            OpenAirWorkshop = 501,
            WinterWorkshop = 502,
            DesertWorkshop = 503,
            IslandWorkshop = 504,
            StonesWorkshop = 505,
            BasicWorkshop = 506,
            YachtWorkshop = 507,
            HippyWorkshop = 508,

            BasicEmptyWorkshop = 509,
            MiamiEmptyWorkShop = 510,
            VIPClubWorkShop = 511,

            FarmWorkshop = 512,
            SquatWorkshop = 513,
            City2Workshop = 514,
            CountryHouseWorkshop = 515,
            DarkPlaceWorkshop = 516,
            RanchoEmpty = 517,
            Desert1 = 518,
            DesertDarkWorkShop = 519,

            Stones1WorkShop = 520,
            MetroEmptyWorkShop = 521,

            Club1WorkShop = 522,
            Club2WorkShop = 523,
            Club3WorkShop = 524,

            LevelDarkCastleWorkshop = 525,
            YachtRichWorkshop = 526,
            YachtBonusWorkshop = 527,            

            CustomLevel = 600
            ,
            LevelYachtWorkshopOld = 528
        }

        /// <summary>
        /// Full height in whole units of the last loaded level's sprite bounds, set by LoadLevel
        /// through GetLevelHight.
        /// </summary>
        public static int LevelHeigh;
        /// <summary>
        /// Level currently loaded. Init reads it, and LoadLevel overwrites it with the resolved
        /// value, so Random is never stored here after a load.
        /// </summary>
        public static Levels Level;
        /// <summary>
        /// Result of the last XML load, shared by LoadRoomObjects and GeneretaWsItems. It stays
        /// from the previous load when a new load yields nothing.
        /// </summary>
        public static WorkshopLevelData LastLoadedData;
        
        /// <summary>
        /// Clip created by the previous LoadLevel call, kept so the next call can destroy it before
        /// loading a replacement.
        /// </summary>
        private static GameObject _levelClip;

        public static void InitLevelList()
        {
        }

        /// <summary>
        /// Level must already hold the wanted value; this only logs it and loads it.
        /// </summary>
        public static void Init()
        {
            UnityEngine.Debug.Log(Level);            
            LoadLevel(Level);
        }

        /// <summary>
        /// Returns level unchanged unless it is Random. In that case it picks uniformly among enum
        /// names that do not contain "Dev".
        /// </summary>
        public static Levels SetLevel(Levels level)
        {
            if (level == Levels.Random)
            {
                // GetNames is sorted by value, so "Random" (0) is always first in this list and
                // stays first after the filter.
                var enumsList = Enum.GetNames(typeof (Levels)).ToList();
                var headsList =
                    enumsList.Where(
                        s => !s.Contains("Dev")).ToList();
                var random = new System.Random();
                // Next(Count - 1) yields 0..Count-2, and adding 1 gives indices 1..Count-1, which
                // skips "Random". For example, with 10 remaining names, Next(9) returns 0..8 and
                // the index falls in 1..9. Workshop entries and CustomLevel contain no "Dev", so
                // they are candidates too.
                level = (Levels)Enum.Parse(typeof(Levels), headsList[1 + random.Next(headsList.Count - 1)], true);
            }
            return level;
        }

        /// <summary>
        /// Resolves the level and hides the scene's base Level object. It then replaces any earlier
        /// clip with the matching prefab, resets its transforms and adds the room outline for the
        /// current room type.
        /// </summary>
        public static void LoadLevel(Levels level)
        {
            Level = SetLevel(level);
            var root = GameObject.Find("AssetRoot");
            var levelBase = root.GetChildByName("Level") ?? GameObject.Find("Level");
            if (levelBase != null)
            {
                // Renaming the base object frees the name "Level" for the new clip. Path lookups
                // such as "AssetRoot/Level/Spawners/Player" then resolve to the loaded prefab
                // rather than the base.
                levelBase.SetActive(false);
                levelBase.name = "Level (Base)";
            }
            var astarBase = levelBase.GetChildByName("Astar");
            astarBase.Destroy();
            // Destroy is deferred until after the current frame's update, so the old clip would
            // linger for the rest of this frame. The workshop modes use DestroyImmediate so it is
            // gone at once.
            if (_levelClip != null)
            {
                if (GameController.Instance.IsWorkshop || GameController.Instance.IsWorkshopPlayMode)
                    DestroyImmediate(_levelClip);
                else
                    Destroy(_levelClip);
            }
            var path = "Levels/";
            GameObject levelClip;
            // Each case maps a level to a prefab name under Resources/Levels. Values without a
            // case, such as Lvl02RoofBonus, Lvl03RanchoBonus, the Miami, Bus and Campus bonus
            // levels and CustomLevel, fall to the default Level1 prefab. Lvl04SawmillBonus and
            // DevLv014Hippy share LevelHippy, and DevLv012MetroBonus and DevLv013CyberPunk share
            // LevelCyberPunk.
            switch (Level)
            {
                default:
                    levelClip = GOManager.LoadFromResources(path + "Level1", root);
                    break;
                case Levels.Lvl01:
                    levelClip = GOManager.LoadFromResources(path + "Level1", root);
                    break;
                case Levels.Lvl01Bonus:
                    levelClip = GOManager.LoadFromResources(path + "Level1_DirtBonus", root);
                    break;
                case Levels.DevLvl01Dirt:
                    levelClip = GOManager.LoadFromResources(path + "Level1_Dirt", root);
                    break;
                case Levels.Lvl02Roof:
                    levelClip = GOManager.LoadFromResources(path + "LevelRoof", root);
                    break;
                case Levels.Lvl02Neon:
                    levelClip = GOManager.LoadFromResources(path + "LevelRoof_Neon", root);
                    break;
                case Levels.Lvl02NeonBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelRoof_NeonBonus", root);
                    break;
                case Levels.Lvl03Rancho:
                    levelClip = GOManager.LoadFromResources(path + "LevelRancho", root);
                    break;
                case Levels.DevLvl03Rancho2:
                    levelClip = GOManager.LoadFromResources(path + "LevelRancho_new", root);
                    break;
                case Levels.Lvl04SawmillP:
                    levelClip = GOManager.LoadFromResources(path + "LevelSawmillP", root);
                    break;
                case Levels.Lvl04SawmillBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelHippy", root);
                    break;
                case Levels.Lvl05Vegas:
                    levelClip = GOManager.LoadFromResources(path + "LevelVegas", root);
                    break;                
                case Levels.Lvl05VegasBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelVegasBonus", root);
                    break; 
                case Levels.DevLvl06Yacht:
                    levelClip = GOManager.LoadFromResources(path + "LevelYacht", root);
                    break;
                case Levels.DevLvl06YachtBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelYachtBonus", root);
                    break;
                case Levels.DevLvl07Miami:
                    levelClip = GOManager.LoadFromResources(path + "LevelMiami", root);
                    break;
                case Levels.DevLv08Tutorial:
                    levelClip = GOManager.LoadFromResources(path + "LevelTutorial", root);
                    break;
                case Levels.DevLv09Halloween:
                    levelClip = GOManager.LoadFromResources(path + "LevelHalloween", root);
                    break;
                case Levels.DevLv09HalloweenBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelHalloweenBonus", root);
                    break;
                case Levels.DevLv010Bus:
                    levelClip = GOManager.LoadFromResources(path + "LevelBus", root);
                    break;
                case Levels.DevLv011Campus:
                    levelClip = GOManager.LoadFromResources(path + "LevelCampus", root);
                    break;
                case Levels.DevLv012Metro:
                    levelClip = GOManager.LoadFromResources(path + "LevelMetro", root);
                    break;
                case Levels.DevLv012MetroBonus:
                    levelClip = GOManager.LoadFromResources(path + "LevelCyberPunk", root);
                    break;
                case Levels.DevLv013CyberPunk:
                    levelClip = GOManager.LoadFromResources(path + "LevelCyberPunk", root);
                    break;
                case Levels.DevLv014Hippy:
                    levelClip = GOManager.LoadFromResources(path + "LevelHippy", root);
                    break;
                case Levels.LevelAirPort:
                    levelClip = GOManager.LoadFromResources(path + "LevelAirPort", root);
                    break;
                case Levels.Desert1WorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelDesert", root);
                    break;
                case Levels.DesertDarkWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelDesertDarkWorkShop", root);
                    break;
                case Levels.Stones1WorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelStoneskWorkShop1", root);
                    break;
                case Levels.MetroEmptyWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelMetroEmptyWorkShop", root);
                    break;
                case Levels.MiamiWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelMiamiWorkshop", root);
                    break;
                case Levels.MiamiEmptyWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelMiamiEmptyWorkshop", root);
                    break;
                case Levels.VIPClubWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelVipClubWorkshop", root);
                    break;
                case Levels.City2Workshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelCity2Workshop", root);
                    break;
                case Levels.CountryHouseWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelCountryHouseWorkshop", root);
                    break;
                case Levels.DarkPlaceWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelDarkPlaceWorkshop", root);
                    break;
                case Levels.FarmWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelFarmWorkshop", root);
                    break;
                case Levels.SquatWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelSquatWorkshop", root);
                    break;
                case Levels.RanchoEmpty:
                    levelClip = GOManager.LoadFromResources(path + "LevelRanchoEmptyWorkshop", root);
                    break;
                case Levels.Desert1:
                    levelClip = GOManager.LoadFromResources(path + "LevelDesert1", root);
                    break;
                case Levels.OpenAirWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelOpenAirWorkshop", root);
                    break;
                case Levels.WinterWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelWinterWorkshop", root);
                    break;
                case Levels.DesertWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelDesertWorkshop", root);
                    break;
                case Levels.IslandWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelIslandWorkshop", root);
                    break;
                case Levels.StonesWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelStonesWorkshop", root);
                    break;
                case Levels.BasicWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelBasicWorkshop", root);
                    break;
                case Levels.BasicEmptyWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelBasicEmptyWorkshop", root);
                    break;
                case Levels.YachtWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelYachtWorkshop", root);
                    break;
                case Levels.LevelYachtWorkshopOld:
                    levelClip = GOManager.LoadFromResources(path + "LevelYachtOldWorkshop", root);
                    break;
                case Levels.HippyWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelHippyWorkshop", root);
                    break;
                case Levels.Club1WorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelClub1Workshop", root);
                    break;
                case Levels.Club2WorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelClub2Workshop", root);
                    break;
                case Levels.Club3WorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelClub3Workshop", root);
                    break;
                case Levels.YachtRichWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelYachtRichWorkshop", root);
                    break;
                case Levels.YachtBonusWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelYachtBonusWorkshop", root);
                    break;
                case Levels.LevelDarkCastleWorkshop:
                    levelClip = GOManager.LoadFromResources(path + "LevelDarkCastleWorkshop", root);
                    break;
                case Levels.RanchoWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelRanchoWorkshop", root);
                    break;
                case Levels.VegasWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelVegasWorkshop", root);
                    break;
                case Levels.RoofWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelRoofWorkshop", root);
                    break;
                case Levels.MetroWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelMetroWorkshop", root);
                    break;
                case Levels.HalloweenWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelHalloweenWorkshop", root);
                    break;
                case Levels.RoofNeonBonusWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelRoofNeonBonusWorkshop", root);
                    break;
                case Levels.CampusWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelCampusWorkshop", root);
                    break;
                case Levels.CyberPunkWorkShop:
                    levelClip = GOManager.LoadFromResources(path + "LevelCyberPunkWorkshop", root);
                    break;
            }
            // The fixed name "Level" is what the path lookups in SetMoveBehOnplayerSpawner and
            // elsewhere rely on.
            levelClip.name = "Level";
            levelClip.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            levelClip.SetZ(0, true);
            // Measured after the scale is forced to 1, so the height reflects the prefab at unit
            // scale.
            LevelHeigh = GetLevelHight(levelClip);
            
            // The pathfinding child and its RoomNodesParent are reset to the origin and unit
            // scale, so node positions are not offset or scaled by whatever the prefab stored.
            var astarClip = levelClip.GetChildByName("Astar");
            var roomNodesParent = astarClip.GetChildByName("RoomNodesParent");
            astarClip.SetPosition(Vector3.zero);
            astarClip.SetScale(Vector3.one);
            roomNodesParent.SetPosition(Vector3.zero);
            roomNodesParent.SetScale(Vector3.one);

            // A level without an Aligner is still kept and used; the missing component is only
            // reported in the log.
            var aligner = levelClip.GetComponent<Aligner>();
            if (aligner != null)
                aligner.UpdatePosition(1.0, 1.0);
            else
                UnityEngine.Debug.LogError("No aligner on the level");
            // Stored before the spawner setup, so the next LoadLevel destroys this clip.
            _levelClip = levelClip;
            // The player spawner's movement behaviour is only swapped when the touch GUI has been
            // initialised.
            if (TouchGuiController.IsInited)
                SetMoveBehOnplayerSpawner();
            var outline = levelClip.GetChildByName("OutlineZone");
            // The outline prefab is chosen by the name of CalculationController.CurrentRoomType
            // and is created with no parent.
            var second =
                GOManager.LoadFromResources(
                    "Levels/" + "stuff/RoomOutline/PrefabsLevels/" + CalculationController.CurrentRoomType.ToString(),
                    null);
            // Setting transform.parent keeps world position and scale by rewriting the local
            // values. Saving them first and reassigning them afterwards keeps the prefab's own
            // local offset and scale relative to OutlineZone.
            var scale = second.transform.localScale;
            var pos = second.transform.localPosition;
            second.transform.parent = outline.transform;
            second.transform.localScale = scale;
            second.transform.localPosition = pos;
        }

        /// <summary>
        /// Gives the player spawner the same external behaviour tree for both its default and start
        /// behaviour. It relies on the new clip being the object named "Level" under AssetRoot.
        /// </summary>
        private static void SetMoveBehOnplayerSpawner()
        {
            var moveBeh =
                (BehaviorDesigner.Runtime.ExternalBehavior)
                    Resources.Load("BehaviorScripts/KillerTargetMoveBeh");
            var spawner = GameObject.Find("AssetRoot/Level/Spawners/Player").GetComponent<SpawnerNpc>();
            spawner.DefaultBehaviour = moveBeh;
            spawner.StartBehaviour = moveBeh;
        }

        /// <summary>
        /// Loads workshop data from a file path, with no text asset.
        /// </summary>
        public static void LoadWorkshopXmlObjects(string path)
        {
            LoadWorkshopXmlObjectsP(path, null);
        }
        /// <summary>
        /// Loads workshop data from a TextAsset, with no path.
        /// </summary>
        public static void LoadWorkshopXmlObjects(TextAsset textAsset)
        {
            LoadWorkshopXmlObjectsP(null, textAsset);
        }
         
        /// <summary>
        /// Appends the spawners from a room file in the current save slot to the already loaded
        /// LastLoadedData. It expects an earlier XML load. For example, with SlotId 2 and path
        /// "room.xml" it reads persistentDataPath + "/workshop/slot_2/room.xml". Nothing is added
        /// when the file gives no data or no spawner list.
        /// </summary>
        public static void LoadRoomObjects(string path)
        {
            var levelData =
                WorkshopFileController.LoadXmlLevel(Application.persistentDataPath + "/workshop/slot_"
                                                    + PlayerDataController.GetPlayerData().SlotId + "/" + path);
            if (levelData != null && levelData.UobjSpawnerList != null)
                LastLoadedData.UobjSpawnerList.AddRange(levelData.UobjSpawnerList);
        }

        /// <summary>
        /// Loads level data from a path, a text asset or both. It rebuilds the workshop node cache
        /// and sets BrisazoWorkshop.Level from the data's background name.
        /// </summary>
        public static void LoadWorkshopXmlObjectsP(string path, TextAsset textAsset)
        {
            if (path != null && path.Length > 0)
                LastLoadedData = WorkshopFileController.LoadXmlLevel(path);
            // When both sources are given, the text asset is loaded second and its result replaces
            // the path result.
            if (textAsset != null && textAsset.text.Length > 0)
            {
                LastLoadedData = WorkshopFileController.LoadXmlLevelFromTextAsset(textAsset);
            }
            // With no usable source, LastLoadedData keeps its previous value and the rest of the
            // method runs on that older data. It returns early only when there has never been data
            // or the last load produced null.
            if (LastLoadedData == null) return;
       
            // The cache is cleared before refilling, so it holds only the node entries of the
            // current data.
            WorkshopController.Instance.NodeCacheDict.Clear();
            foreach (var data in LastLoadedData.NodesIdDict)
            {
                WorkshopController.Instance.NodeCacheDict.Add(data.NameTid, data.LastVal);
            }
            // Enum.Parse here is case-sensitive and throws when BackGroundName is not a Levels
            // name. This sets BrisazoWorkshop.Level, not this class's Level.
            BrisazoWorkshop.Level = (Levels) Enum.Parse(typeof (Levels), LastLoadedData.BackGroundName);
        }

        /// <summary>
        /// Creates the scene objects described by LastLoadedData. In workshop or workshop play mode
        /// it also wraps them as editable items. It does nothing when no data has been loaded.
        /// </summary>
        public static void GeneretaWsItems()
        {
            if (LastLoadedData == null) { return; }
            // Collects targets and NPC spawners for edit-item wrapping. UObject spawners are
            // created without being collected here; in workshop modes their generated objects join
            // later through WorkshopGenerateUobjects.
            var listEditGo = new List<GameObject>();
            foreach (var targetSpawnerData in LastLoadedData.TargetsList)
            {
                listEditGo.Add(TargetController.CreateTarget(targetSpawnerData).gameObject);
            }
            foreach (var uobjSpawner in LastLoadedData.UobjSpawnerList)
            {
                SpawnerController.CreateUObjectSpawner(uobjSpawner);
            }
            foreach (var npcSpawnerData in LastLoadedData.NpcSpawnerList)
            {
                var spawner = SpawnerController.CreateNpcSpawner(npcSpawnerData);
                listEditGo.Add(spawner.gameObject);
                // NPC spawners show their workshop layer only in edit mode, not in workshop play
                // mode.
                spawner.ShowWsLayer(GameController.Instance.IsWorkshop);
            }
            TrackController.SetTrackList(LastLoadedData.TrackList);

            if (GameController.Instance.IsWorkshop || GameController.Instance.IsWorkshopPlayMode)
            {
                if (WindowsController.Instance.TrackCreatorWindow != null)
                    WindowsController.Instance.TrackCreatorWindow.LoadTracks();

                listEditGo.AddRange(SpawnerController.Instance.WorkshopGenerateUobjects());
                // Each object becomes an edit item unless it refers to a player item that no
                // longer resolves.
                foreach (var go in listEditGo)
                {
                    var isDestroyInitGO = false;
                    var editItem = new WorkshopEditItem(go);
                    // Only objects backed by a player item (playerItemId > 0) are marked as
                    // in-game items and have their player data refreshed.
                    if (editItem.GetData().UobjRef != null && editItem.GetData().UobjRef.playerItemId > 0)
                    {
                        editItem.GetData().IsIngameItem = true;
                        editItem.GetData().UpdatePlayerItemID(editItem.GetData().UobjRef.playerItemId);
                        editItem.GetData().UobjRef.UpdatePlayerItemData();
                        // An id of 0 after the refresh means the player item data was not found.
                        // The object is then removed from equipment, destroyed and never
                        // registered as an edit item.
                        if (editItem.GetData().UobjRef.GetPlayerItemData().id == 0)
                        {
                            isDestroyInitGO = true;
                            UnityEngine.Debug.Log(
                                "need remove item " + editItem.GetData().UobjRef.playerItemId);
                            UObjectsController.RemoveEquipmentItem(editItem.GetData().UobjRef);
                            UObjectsController.DestructUObject(editItem.GetData().UobjRef);
                        }
                    }
                    if (isDestroyInitGO == false)
                        WorkshopController.AddNewEditItem(editItem);
                }
            }
        }

        /// <summary>
        /// Returns the full height of the level sprite: bounds extents are half sizes, so the y
        /// extent is doubled and truncated to int. For example, an extent of 540.7 gives 1081. A
        /// null level logs an error and returns 0.
        /// </summary>
        public static int GetLevelHight(GameObject lvl)
        {
            if (lvl == null)
            {
                UnityEngine.Debug.LogError("Level is null");
                return 0;
            }
            var levelBounds = lvl.GetComponent<tk2dSprite>().GetBounds();
            var lvlHeigh = (int) (2*levelBounds.extents.y);
            return lvlHeigh;
        }

        /// <summary>
        /// Answers a feature question for a numeric level. Level 7 is the only one with 2x zoom and
        /// level 13 the only one with credits. Levels 0, 7 and 13 are excluded from Twitch
        /// integration and the three-minute completion. In C# the literal 07 is plain decimal 7.
        /// </summary>
        public static bool CompareToStatus(int levelNum, LevelStatusE stat)
        {
            if (stat == LevelStatusE.CanBePlayer)
                return true;
            if (stat == LevelStatusE.ShowCredits)
                return levelNum == 13;
            if (stat == LevelStatusE.ZoomFactor2x)
                return levelNum == 07;
            if (stat == LevelStatusE.TwitchIntegration)
                return levelNum != 0 && levelNum != 07 && levelNum != 13;
            if (stat == LevelStatusE.CanBeCompletedIn3Min)
                return levelNum != 0 && levelNum != 07 && levelNum != 13;
            // The achievement check also rejects any number from 600 upward. For example, 12 gives
            // true while 7, 13 and 600 give false.
            if (stat == LevelStatusE.CanProcessFinishLevelAchievements)
                return levelNum != 0 && levelNum != 7 && levelNum != 13 && levelNum < 600;
            // Reached only for a stat value outside the declared members, such as an integer cast
            // to LevelStatusE.
            return false;
        }
    }
}
