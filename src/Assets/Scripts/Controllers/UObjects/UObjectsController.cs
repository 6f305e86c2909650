/*
 * Keeps the scene's interactive objects in one static registry. CreateUObj loads a prefab,
 * attaches the behaviour component chosen by GetUObjByType, and files the result into
 * UObjectsList, _furnitureList and _decorList according to its aiType; the equipment, teleport and
 * hide-body lists are filled by separate calls. Init must find the
 * AssetRoot/Level/UObjectsContainer hierarchy before the containers are used, and CreateUObj runs
 * it lazily on first use. The static queries and bulk actions then walk those shared lists:
 * use-in-range, UI sign toggles, node locking for pathfinding, resupply, fun-power and electricity
 * totals. Decor objects are also grouped into connected stacks through DecorRelationController,
 * and DestroyAllUObject empties most lists for a fresh level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Objects;
using System.Linq;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Item;
using PixelCrushers.DialogueSystem;

namespace Assets.Scripts.Controllers.UObjects
{
    /// <summary>
    /// Singleton whose registries are instance fields behind a static facade. Every static member
    /// reads or writes _instance, so the lists keep their contents between calls until
    /// DestroyAllUObject or DestructUObject clears them.
    /// </summary>
    [ExecuteInEditMode]
    public class UObjectsController
    {
        #region Members
        public const int CHARS_FOR_FUN = 3;

        // -------- PRIVATE -----------
        private List<UObjectBase> UObjectsList = new List<UObjectBase>();

        /// <summary>
        /// Created eagerly when the type is first touched. The scene references stay null until
        /// Init runs.
        /// </summary>
        private static readonly UObjectsController _instance = new UObjectsController();
        /// <summary>
        /// Static list of pathfinding targets marked locked by LockFullCollidersNodes and
        /// LockBlockedNodes. Entries are only appended in this class, and the same target can
        /// appear several times.
        /// </summary>
        private static List<TargetMono> _blockedNoders = new List<TargetMono>();

        GameObject _assetRoot;
        GameObject _spawnersContainer;
        /// <summary>
        /// Parent found under AssetRoot/Level by Init. Its z is pinned at -10, and it holds the
        /// DynamicZ and StaticZ children.
        /// </summary>
        GameObject _uObjContainer;
        /// <summary>
        /// Returned by GetDynamicContainer and GetStaticContainer when the game is not in the
        /// workshop.
        /// </summary>
        GameObject _dynamicZContainer;
        GameObject _staticZContainer;

        /// <summary>
        /// Holds ConstructionWall, ConstructionFloor and AnimatedObject objects. They are kept
        /// apart from UObjectsList, so type and id lookups skip them, but GetList,
        /// LockAllBlockedNodes and DestroyAllUObject include them.
        /// </summary>
        private List<UObjectBase> _furnitureList = new List<UObjectBase>();
        /// <summary>
        /// Filled only in GetUObjByType, for HideBody objects, and read by ShowHideBodyTraps.
        /// </summary>
        private List<UObjectBase> HideBodyList = new List<UObjectBase>();
        /// <summary>
        /// Kept free of duplicate references by AddTeleportToLockList.
        /// </summary>
        private List<UObjectBase> _teleportsToLockList = new List<UObjectBase>();
        /// <summary>
        /// Holds Decor and Generator objects from CreateUObj; the same objects are also in
        /// UObjectsList. UpdateDecorStack and CalcEfficiencyAll cast each entry to UObjDecor.
        /// </summary>
        private List<UObjectBase> _decorList = new List<UObjectBase>();
        /// <summary>
        /// Filled only through AddEquipmentItem and RemoveEquipmentItem, not by CreateUObj.
        /// DestructUObject and DestroyAllUObject leave it untouched, so callers must remove entries
        /// themselves.
        /// </summary>
        private List<UObjectBase> _equipment = new List<UObjectBase>();
        
        /// <summary>
        /// Holds the stacks rebuilt by UpdateDecorStack and computes per-decor efficiency in
        /// CalcEfficiencyAll.
        /// </summary>
        public DecorRelationController _decorRelationController = new DecorRelationController();
        public Assets.Scripts.Core.TaskManager.TaskExecutor taskManager = new Assets.Scripts.Core.TaskManager.TaskExecutor();

        /// <summary>
        /// Initialised in Init. SupplyObject uses it to show the charged amount at the resupplied
        /// object.
        /// </summary>
        public UObjShowMoneyContainer showMoneyContainer = new UObjShowMoneyContainer();

        /// <summary>
        /// Set only by Init. CreateUObj checks it so the scene lookups happen once before the first
        /// object is created.
        /// </summary>
        private bool _isInited;

        /// <summary>
        /// Plain flags exposed through the IsElectricityShow, IsHypeShow and IsModShow properties.
        /// ShowElectricity, ShowHype and ShowMod do not read or write them.
        /// </summary>
        private bool _isElectricityShow;
        private bool _isHypeShow;
        private bool _isModShow;

        public static UObjectsController Instance
        {
            get { return _instance; }
        }
        #endregion

        public UObjectsController()
        {
        }

        /// <summary>
        /// Resolves the scene hierarchy by name, so the AssetRoot, Level, UObjectsContainer,
        /// DynamicZ and StaticZ objects must exist with exactly these names. Calling it again
        /// re-reads the hierarchy and re-initialises the money container.
        /// </summary>
        public static void Init()
        {
            _instance._assetRoot = GameObject.Find("AssetRoot");
            var level = GOManager.GetChildByName(_instance._assetRoot, "Level");
            _instance._uObjContainer = GOManager.GetChildByName(level, "UObjectsContainer");
            // Places the whole object container at z = -10 before its two children are looked up.
            GOManager.SetZ(_instance._uObjContainer, -10.0f, true);

            _instance._dynamicZContainer = GOManager.GetChildByName(_instance._uObjContainer, "DynamicZ");
            _instance._staticZContainer = GOManager.GetChildByName(_instance._uObjContainer, "StaticZ");
            _instance.showMoneyContainer.Init();
            _instance._isInited = true;
        }

        /// <summary>
        /// Loads a prefab, attaches the behaviour for uObjAiType, initialises it and registers it
        /// in the lists. Returns null when the resource cannot be loaded.
        /// </summary>
        public static UObjectBase CreateUObj(Vector2 position, string objPath, UObjectBase.ObjectAiTypeE uObjAiType,
            ItemTemplate.ItemTidE requiredTid, ItemTemplate.ItemTidE spawnedItem, bool dynamicContainer,
            float zCoord, ObjectLayout layout, string tag = "")
        {
            // Lazy initialisation means the first call needs the scene hierarchy already loaded.
            if (!_instance._isInited)
            {
                Init();
            }
            // Paths get the Objects/ prefix unless they already mention InGameItems. For example,
            // "Chair" is loaded as "Objects/Chair", while "InGameItems/Lamp" is loaded unchanged.
            var newFinalPath = "Objects/" + objPath;
            if (objPath.Contains("InGameItems"))
                newFinalPath = objPath;
            GameObject clip = GOManager.LoadFromResources(newFinalPath);
            if (clip == null)
            {
                // A missing resource only logs and returns null, so callers must check the result
                // before using it.
                Debug.Log("Clip is null: finalPath/" + newFinalPath);
                return null;
            }

            // The component is added to the loaded clip itself. aiType is assigned before Init, so
            // it is already set when Init runs.
            UObjectBase script = GetUObjByType(clip, uObjAiType);
            script.aiType = uObjAiType;
            script.Init(clip);
            // The object is renamed to the unprefixed objPath, not the final load path.
            script.Clip.name = objPath;
            script.AddTag(tag);
            script.SetSpawnedItem(spawnedItem);

            script.GetUObjAdditionalParams();

            // Position gets z = 90 and the scale is reset to one here. UpdateZCoord at the end
            // then receives the caller's dynamicContainer, zCoord and layout.
            GOManager.SetPosition(script.Clip, new Vector3(position.x, position.y, 90.0f), false);
            GOManager.SetScale(script.Clip, Vector3.one);
            // Outside play mode the object is parented under a TestRoot object, which is created
            // on first need, so objects created in the editor stay grouped in one place.
            if (!Application.isPlaying)
            {
                var rootGO = GameObject.Find("TestRoot");
                if (rootGO == null)
                {
                    rootGO = new GameObject("TestRoot");
                }
                GOManager.SetParent(rootGO, script.Clip, false);
            }
            // Registration rule: ConstructionWall, ConstructionFloor and AnimatedObject go to
            // _furnitureList and everything else to UObjectsList. Decor and Generator are then
            // also added to _decorList.
            if (IsTypeStatic(script.aiType) || script.aiType == UObjectBase.ObjectAiTypeE.AnimatedObject)
            {
                _instance._furnitureList.Add(script);
            }
            else
            {
                _instance.UObjectsList.Add(script);
            }
            if (script.aiType == UObjectBase.ObjectAiTypeE.Decor || script.aiType == UObjectBase.ObjectAiTypeE.Generator)
            {
                _instance._decorList.Add(script);
            }
            // Runs after registration, once the object is already in its lists.
            script.UpdateZCoord(dynamicContainer, zCoord, layout);
            return script;
        }

        public static bool IsElectricityShow
        {
            get
            {
                return Instance._isElectricityShow;
            }
            set
            {
                Instance._isElectricityShow = value;
            }
        }

        public static bool IsHypeShow
        {
            get
            {
                return Instance._isHypeShow;
            }
            set
            {
                Instance._isHypeShow = value;
            }
        }

        public static bool IsModShow
        {
            get
            {
                return Instance._isModShow;
            }
            set
            {
                Instance._isModShow = value;
            }
        }

        /// <summary>
        /// Toggles the fun indicator on every equipment item's UI. ShowMod and ShowElectricity do
        /// the same for their own indicators, and all three act only on _equipment.
        /// </summary>
        public static void ShowHype(bool value)
        {
            GetEquipmentItems().ForEach(obj => {
                obj.GetUobjectUIController().ShowItemFun(value);
            });
        }

        public static void ShowMod(bool value)
        {
            GetEquipmentItems().ForEach(obj => {
                obj.GetUobjectUIController().ShowItemMod(value);
            });
        }

        public static void ShowElectricity(bool value)
        {
            GetEquipmentItems().ForEach(obj => {
                obj.GetUobjectUIController().ShowItemElectricity(value);
            });
        }

        /// <summary>
        /// Only ConstructionWall and ConstructionFloor count as static. CreateUObj sends
        /// AnimatedObject to the furniture list by a separate check.
        /// </summary>
        public static bool IsTypeStatic(UObjectBase.ObjectAiTypeE type)
        {
            return (type == UObjectBase.ObjectAiTypeE.ConstructionWall || type == UObjectBase.ObjectAiTypeE.ConstructionFloor);
        }

        public static void AddEquipmentItem(UObjectBase uobj)
        {
            _instance._equipment.Add(uobj);
        }

        public static void RemoveEquipmentItem(UObjectBase uobj)
        {
            _instance._equipment.Remove(uobj);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by callers alter the registry
        /// itself.
        /// </summary>
        public static List<UObjectBase> GetEquipmentItems()
        {
            return _instance._equipment;
        }

        public static List<UObjectBase> GetTeleportsToLockList()
        {
            return _instance._teleportsToLockList;
        }

        /// <summary>
        /// Compares references and returns true only when the object was absent and has now been
        /// added. A second call with the same object returns false and leaves the list as it is.
        /// </summary>
        public static bool AddTeleportToLockList(UObjectBase uobj)
        {
            if (_instance._teleportsToLockList.All(e => e != uobj))
            {
                _instance._teleportsToLockList.Add(uobj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// In the workshop both container getters return the workshop's ObjectRoot. Otherwise they
        /// return the DynamicZ or StaticZ child found by Init, which is null until Init has run.
        /// </summary>
        public static GameObject GetDynamicContainer()
        {
            if (GameController.Instance.IsWorkshop)
            {
                return WorkshopController.Instance.ObjectRoot;
            }
            return _instance._dynamicZContainer;
        }

        public static GameObject GetStaticContainer()
        {
            if (GameController.Instance.IsWorkshop)
            {
                return WorkshopController.Instance.ObjectRoot;
            }
            return _instance._staticZContainer;
        }

        /// <summary>
        /// Maps an aiType to its behaviour class and adds that component to the clip. Several types
        /// share a class: AnimatedObject, ConstructionFloor and ConstructionWall all get
        /// UObjAnimatedObject. A newly added aiType needs its own case here.
        /// </summary>
        private static UObjectBase GetUObjByType(GameObject clip, UObjectBase.ObjectAiTypeE uObjAiType)
        {
            UObjectBase script = null;

            switch (uObjAiType)
            {
                case UObjectBase.ObjectAiTypeE.DoorsNormal:
                    {
                        script = clip.AddComponent<UObjDoorsAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.TreeTrap:
                    {
                        script = clip.AddComponent<UObjTreeAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.BedCover:
                    {
                        script = clip.AddComponent<UObjBedCoverAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Telephone:
                    {
                        script = clip.AddComponent<UObjTelephoneAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.PsychoTrigger:
                    {
                        script = clip.AddComponent<UObjPsychoAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.BookshelfTrap:
                    {
                        script = clip.AddComponent<UObjBookshelfAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.FireExTrap:
                    {
                        script = clip.AddComponent<UObjFireExAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.ElectricBoxTrap:
                    {
                        script = clip.AddComponent<UObjElectricBoxAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Window:
                    {
                        script = clip.AddComponent<UObjActiveWindowAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.ItemSpawner:
                    {
                        script = clip.AddComponent<UObjItemSpawnerAi>();
                    }
                    break;
                // Refrigerator uses UObjKillAndHideBodyAi rather than a class named after it.
                case UObjectBase.ObjectAiTypeE.Refrigerator:
                    {
                        script = clip.AddComponent<UObjKillAndHideBodyAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Hatchway:
                    {
                        script = clip.AddComponent<UObjHatchwayAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.HideBody:
                    {
                        script = clip.AddComponent<UObjHideBodyAi>();
                        // HideBody objects are also recorded for ShowHideBodyTraps. This happens
                        // here, before CreateUObj calls Init on them.
                        _instance.HideBodyList.Add(script);
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Blood:
                    {
                        script = clip.AddComponent<UObjBloodAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.FireBarrelTrap:
                    {
                        script = clip.AddComponent<UObjFireBarrelAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.CarHorisontal:
                    {
                        script = clip.AddComponent<CarHorisontalAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.CarVertical:
                    {
                        script = clip.AddComponent<CarVerticalAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.BombWithRemoteControll:
                    {
                        script = clip.AddComponent<UObjBombWithRemoteControlAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Summoner:
                    {
                        script = clip.AddComponent<UObjSummonerAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.InflictDamageTimer:
                    {
                        script = clip.AddComponent<UObjInflictDamageTimerAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.KillAndHideBodyAfterFall:
                    {
                        script = clip.AddComponent<UObjKillAndHideBodyAfterFallAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.DoorWithCollider:
                    {
                        script = clip.AddComponent<UObjDoorWithColiderAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.FireBBQ:
                    {
                        script = clip.AddComponent<UObjFireBBQAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.AnimatedObject:
                    {
                        script = clip.AddComponent<UObjAnimatedObject>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.InflictDamageInstant:
                    {
                        script = clip.AddComponent<UObjInflictDamageInstantAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RunRoofKonga:
                    {
                        script = clip.AddComponent<UObjRunRoofKongaAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SwimmingPoolEnter:
                    {
                        script = clip.AddComponent<UObjSwimmingPoolEnterAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RoofFan:
                    {
                        script = clip.AddComponent<UObjRoofFanAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RoofBreach:
                    {
                        script = clip.AddComponent<UObjRoofBreachAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RoofBungalow:
                    {
                        script = clip.AddComponent<UObjRoofBungalowAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RoofBreakRope:
                    {
                        script = clip.AddComponent<UObjRoofBreakRopeAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.HorseTrap:
                    {
                        script = clip.AddComponent<UObjHorseAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.ToiletTrap:
                    {
                        script = clip.AddComponent<UObjToiletTrapAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.LogsTrap:
                    {
                        script = clip.AddComponent<UObjLogsAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.PoisonedFood:
                    {
                        script = clip.AddComponent<UObjPoisonedFoodAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SawTrap:
                    {
                        script = clip.AddComponent<UObjSawAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.TowerTrap:
                    {
                        script = clip.AddComponent<UObjTowerAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.DoorWithColiderLocked:
                    {
                        script = clip.AddComponent<UObjDoorWithColiderLockedAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.FireTent:
                    {
                        script = clip.AddComponent<UObjFireTentAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Campfire:
                    {
                        script = clip.AddComponent<UObjCampfireAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Motorcycle:
                    {
                        script = clip.AddComponent<UObjMotorcycleAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.VegasLamborgini:
                    {
                        script = clip.AddComponent<UObjVegasCarAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.VegasLamborginiBow:
                    {
                        script = clip.AddComponent<UObjVegasCarBow>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.VegasWindow:
                    {
                        script = clip.AddComponent<UObjVegasWindow>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.FrightenFire:
                    {
                        script = clip.AddComponent<UObjFrightenFireAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SmokeGranade:
                    {
                        script = clip.AddComponent<UObjSmokeTrapAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.StrunningBomb:
                    {
                        script = clip.AddComponent<UObjStunningBombTimerAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.LawnMower:
                    {
                        script = clip.AddComponent<UObjLawnMowerAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Wire:
                    {
                        script = clip.AddComponent<UObjWireAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Panda:
                    {
                        script = clip.AddComponent<UObjPandaAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Bull:
                    {
                        script = clip.AddComponent<UObjBullAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Water:
                    {
                        script = clip.AddComponent<UObjWaterAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.BortBreach:
                    {
                        script = clip.AddComponent<UObjBortBreachAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SwimmingPoolPipeEnter:
                    {
                        script = clip.AddComponent<UObjSwimmingPoolPipeEnterAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.NeonFloor:
                    {
                        script = clip.AddComponent<UObjNeonFloorAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Trap:
                    {
                        script = clip.AddComponent<UObjTrapAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.PoisonInjection:
                    {
                        script = clip.AddComponent<UObjPoisonInjectionAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SharkAttack:
                    {
                        script = clip.AddComponent<UObjSharkAttack>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.TutorialArrow:
                    {
                        script = clip.AddComponent<UObjTutorialArrowAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SpotLightLeft:
                    {
                        script = clip.AddComponent<SpotLightLeftAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.SpotLightRight:
                    {
                        script = clip.AddComponent<SpotLightRightAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.OutsideVehicleLeftToRight:
                    {
                        script = clip.AddComponent<UObjOutsideVehicleLeftToRight>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.OutsideVehicleRightToLeft:
                    {
                        script = clip.AddComponent<UObjOutsideVehicleRightToLeft>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.RoomFire:
                    {
                        script = clip.AddComponent<UObjRoomFireAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Tornado:
                    {
                        script = clip.AddComponent<UObjTornadoAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Sharknado:
                    {
                        script = clip.AddComponent<UObjSharknado>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Shotgun:
                    {
                        script = clip.AddComponent<UObjShotgun>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.AcidSmokeTrap:
                    {
                        script = clip.AddComponent<UObjAcidSmokeTrapAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.HalloweenTorture:
                    {
                        script = clip.AddComponent<UObjTorture>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.DoorBus:
                    {
                        script = clip.AddComponent<UObjDoorBusAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.NinjaSmokeGrenade:
                    {
                        script = clip.AddComponent<UObjNinjaSmokeGrenadeAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.WoodmanSaw:
                    {
                        script = clip.AddComponent<UObjWoodmanSawAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BillBoard:
                    {
                        script = clip.AddComponent<UObjBillboardAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Fume:
                    {
                        script = clip.AddComponent<UObjFumeAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Escalator:
                    {
                        script = clip.AddComponent<UObjEscalatorAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Knight:
                    {
                        script = clip.AddComponent<UObjKnightAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.YachtWindowsLights:
                    {
                        script = clip.AddComponent<UObjYachtWindowsLights>();
                    } break;
                case UObjectBase.ObjectAiTypeE.PartyBusEnvironment:
                    {
                        script = clip.AddComponent<UObjPartyBusEnvironment>();
                    } break;
                case UObjectBase.ObjectAiTypeE.OutsideVehicleLeftToRightFast:
                    {
                        script = clip.AddComponent<UObjOutsideVehicleLeftToRightFast>();
                    } break;
                case UObjectBase.ObjectAiTypeE.ElectricGate:
                    {
                        script = clip.AddComponent<UObjElectricGateAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.RobotTrap:
                    {
                        script = clip.AddComponent<UObjRobotTrapAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.GreenLight:
                    {
                        script = clip.AddComponent<UObjGreenLight>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Hydrant:
                    {
                        script = clip.AddComponent<UObjHydrantAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.UObjOutsideFlyRightToLeft:
                    {
                        script = clip.AddComponent<UObjOutsideFlyRightToLeft>();
                    } break;
                case UObjectBase.ObjectAiTypeE.ZombieTrap:
                    {
                        script = clip.AddComponent<UObjTrapZombieAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.AnimatedObjectRandomTime:
                    {
                        script = clip.AddComponent<UObjAnimatedObjectRandomTime>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BusExplosion:
                    {
                        script = clip.AddComponent<UObjBusExplosionAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.HippyBus:
                    {
                        script = clip.AddComponent<UObjHippyBusAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Tentacle:
                    {
                        script = clip.AddComponent<UObjTentacleAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Eye:
                    {
                        script = clip.AddComponent<UObjEyeAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.YachtSmoke:
                    {
                        script = clip.AddComponent<UObjYachtSmoke>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Tank:
                    {
                        script = clip.AddComponent<UObjTankAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.DestructableBarrier:
                    {
                        script = clip.AddComponent<UObjDestructableBarrier>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Hologram:
                    {
                        script = clip.AddComponent<UObjHologramAi>();
                    } break;

                case UObjectBase.ObjectAiTypeE.SwampMan:
                    {
                        script = clip.AddComponent<UObjSwampManAi>();
                    } break;

                case UObjectBase.ObjectAiTypeE.ConstructionFloor:
                    {
                        script = clip.AddComponent<UObjAnimatedObject>();
                    } break;
                case UObjectBase.ObjectAiTypeE.ConstructionWall:
                    {
                        script = clip.AddComponent<UObjAnimatedObject>();
                    } break;

                case UObjectBase.ObjectAiTypeE.Decor:
                    {
                        script = clip.AddComponent<UObjDecor>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Toilet:
                    {
                        script = clip.AddComponent<UObjToilet>();
                    } break;

                case UObjectBase.ObjectAiTypeE.KnightTrap:
                    {
                        script = clip.AddComponent<UObjKnightTrapAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.SawTrap2:
                    {
                        script = clip.AddComponent<UObjSaw2Ai>();
                    } break;
                case UObjectBase.ObjectAiTypeE.LampOil:
                    {
                        script = clip.AddComponent<UObjLampOilAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Tractor:
                    {
                        script = clip.AddComponent<UObjTractorAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.ToxicBarrel:
                    {
                        script = clip.AddComponent<UObjToxicBarrelAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BarrelBear:
                    {
                        script = clip.AddComponent<UObjBarrelBearAi>();
                    } break;

                case UObjectBase.ObjectAiTypeE.TV:
                    {
                        script = clip.AddComponent<UObjTVAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.TrapActive:
                    {
                        script = clip.AddComponent<UObjTrapActiveAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BillBoardActive:
                    {
                        script = clip.AddComponent<UObjBillboardActiveAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.GasActive:
                    {
                        script = clip.AddComponent<UObjGasActiveAi>();
                    } break;

                case UObjectBase.ObjectAiTypeE.ItemRandomSpawner:
                    {

                        script = clip.AddComponent<UObjItemRandomSpawnerAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Speaker:
                    {
                        script = clip.AddComponent<UObjSpeaker>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Table:
                    {
                        UObjTable uObjTable = clip.AddComponent<UObjTable>();
                        script = uObjTable;
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Light:
                    {
                        script = clip.AddComponent<UobjLightAi>();
                    }
                    break;
                case UObjectBase.ObjectAiTypeE.Enterteinment:
                    {
                        script = clip.AddComponent<UObjEnterteinment>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BigLight:
                    {
                        script = clip.AddComponent<UobjBigLightAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Stage1:
                    {
                        script = clip.AddComponent<UobjStage1Ai>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Stage2:
                    {
                        script = clip.AddComponent<UobjStage2Ai>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Stage3:
                    {
                        script = clip.AddComponent<UobjStage3Ai>();
                    } break;
                case UObjectBase.ObjectAiTypeE.AirHockey:
                    {
                        script = clip.AddComponent<UobjAirHockey>();
                    } break;
                case UObjectBase.ObjectAiTypeE.GlassDoor:
                    {
                        script = clip.AddComponent<UObjGlassDoor>();
                    } break;
                case UObjectBase.ObjectAiTypeE.DjConsole:
                    {
                        script = clip.AddComponent<UObjDjConsole>();
                    } break;
                case UObjectBase.ObjectAiTypeE.BillboardParty:
                    {
                        script = clip.AddComponent<UObjBillboardPartyAi>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Generator:
                    {
                        script = clip.AddComponent<UObjGenerator>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Garbage:
                    {
                        script = clip.AddComponent<UObjGarbage>();
                    } break;
                case UObjectBase.ObjectAiTypeE.Pee:
                    {
                        script = clip.AddComponent<UObjPee>();
                    } break;
                case UObjectBase.ObjectAiTypeE.GasTrap:
                    {
                        script = clip.AddComponent<UObjGasAi>();
                    } break;
                default:
                    break;
            }
            return script;
        }

        /// <summary>
        /// Locks pathfinding nodes covered by any active BoxCollider of every registered object.
        /// Decor and Generator objects sit in both _decorList and UObjectsList, so they are scanned
        /// twice. Each object's pass also requests an A* rescan and re-routes NPCs.
        /// </summary>
        public static void LockAllBlockedNodes()
        {
            Instance._decorList.ForEach(LockFullCollidersNodes);
            Instance._furnitureList.ForEach(LockFullCollidersNodes);
            Instance.UObjectsList.ForEach(LockFullCollidersNodes);
        }

        public static void LockFullCollidersNodes(UObjectBase obj)
        {
            // Passing false excludes inactive children, so colliders under disabled parts do not
            // block nodes.
            var boxes = obj.Clip.GetComponentsInChildren<BoxCollider>(false);
            foreach (var node in boxes)
            {
                foreach (var trg in TargetController.GetAllTargets())
                {
                    // A node counts as blocked when its position lies inside the collider's
                    // world-space bounds. The instance-id check skips a collider that sits on the
                    // node's own GameObject.
                    if (node.bounds.Contains(trg.transform.position) &&
                        node.gameObject.GetInstanceID() != trg.gameObject.GetInstanceID())
                    {
                        _blockedNoders.Add(trg);
                        // Each hit is appended to _blockedNoders even if already present, then
                        // masked and locked.
                        trg.Masked(true);
                        trg.Locked = true;
                    }
                }
            }
            // After locking, the A* graph is flagged for rescan, and NPCs standing on any recorded
            // blocked node restart their default behaviour.
            TargetController.NeedRescanAstar();
            ChangePathIfNodeBlocked();
        }

        /// <summary>
        /// Locks only the nodes under the object's "Used" child, not the whole object. The search
        /// radius is twice ActivationRadius, so an ActivationRadius of 40 searches within 80. If
        /// that finds no nodes, a fixed radius of 150 is tried.
        /// </summary>
        public static void LockBlockedNodes(UObjectBase obj)
        {
            var trgList = GetNodesInRange(obj, 2 * obj.ActivationRadius);
            if (trgList.Count == 0)
                trgList = GetNodesInRange(obj, 150.0f);

            // The Used child is activated here, and only BoxColliders on that child itself are
            // read; colliders on its own children are not included.
            var used = GOManager.GetChildByName(obj.Clip, "Used");
            used.SetActive(true);

            var boxes = used.GetComponents<BoxCollider>();
            foreach (var node in boxes)
            {
                foreach (var trg in trgList)
                {
                    // Bounds are three-dimensional, so a node's z must also fall inside the box
                    // even though the range search ignored z.
                    if (node.bounds.Contains(trg.transform.position))
                    {
                        _blockedNoders.Add(trg);
                        trg.Masked(true);
                        trg.Locked = true;
                    }
                }
            }
            TargetController.NeedRescanAstar();
            ChangePathIfNodeBlocked();
        }

        /// <summary>
        /// Filters all targets by 2D distance from the object's raycast position. Converting to
        /// Vector2 drops z, and the comparison is strict, so a node at exactly the radius is
        /// excluded.
        /// </summary>
        private static List<TargetMono> GetNodesInRange(UObjectBase center, float radius)
        {
            var cntr = center.GetRaycastPosition();
            var trgList = TargetController.GetAllTargets()
                .Where(n => Vector2.Distance(cntr, n.transform.position) < radius).ToList();
            return trgList;
        }

        /// <summary>
        /// Visits every node ever added to _blockedNoders, not only those from the latest call. It
        /// restarts the default behaviour of each living NPC recorded on such a node. Destroyed
        /// targets compare equal to null in Unity and are skipped.
        /// </summary>
        private static void ChangePathIfNodeBlocked()
        {
            if (_blockedNoders == null)
            {
                return;
            }
            foreach (var trg in _blockedNoders)
            {
                if (trg == null)
                {
                    continue;
                }
                if (trg.CurrentNpc != null && !trg.CurrentNpc.StatusData.IsDead)
                {
                    trg.CurrentNpc.BaseAiComp.LaunchDefaultBeh();
                }
            }
        }

        /// <summary>
        /// Calls ForceRecastZones on every object from GetList whose aiType is not Decor, covering
        /// UObjectsList and furniture alike.
        /// </summary>
        public static void ForceRecastSpeakers()
        {
            var uobjects = GetList();
            var speakers = uobjects.Where(e => e.aiType != UObjectBase.ObjectAiTypeE.Decor).ToList();
            if (speakers.Count > 0)
            {
                speakers.ForEach(e => e.ForceRecastZones());
            }
        }

        /// <summary>
        /// Linear search of UObjectsList by cached instance id. Furniture and equipment-only
        /// entries are never found, and a result of null means no match.
        /// </summary>
        public static UObjectBase GetUObjFromObject(GameObject uObj)
        {
            var id = uObj.GetInstanceID();
            foreach (var uObjectBase in _instance.UObjectsList)
            {
                if (uObjectBase.CashedInstanceID == id)
                {
                    return uObjectBase;
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup restricted to _decorList.
        /// </summary>
        public static UObjectBase GetUobjFromDecorList(GameObject uObj)
        {
            var id = uObj.GetInstanceID();
            foreach (var uObjectBase in _instance._decorList)
            {
                if (uObjectBase.CashedInstanceID == id)
                {
                    return uObjectBase;
                }
            }
            return null;
        }

        public static List<UObjectBase> GetDecorList()
        {
            return _instance._decorList;
        }

        /// <summary>
        /// Returns true only when UObjectsList holds at least one Speaker and at least one Light.
        /// Furniture is not checked.
        /// </summary>
        public static bool IsSpeakerAndLight()
        {
            var speaker = false;
            var light = false;
            foreach (var uObjectBase in _instance.UObjectsList)
            {
                if (uObjectBase.aiType == UObjectBase.ObjectAiTypeE.Speaker)
                {
                    speaker = true;
                }
                if (uObjectBase.aiType == UObjectBase.ObjectAiTypeE.Light)
                {
                    light = true;
                }
            }
            return speaker && light;
        }

        /// <summary>
        /// Builds a new list from UObjectsList only. Types routed to _furnitureList
        /// (AnimatedObject, ConstructionWall, ConstructionFloor) therefore always give an empty
        /// result.
        /// </summary>
        public static List<UObjectBase> GetUObjFromListByType(UObjectBase.ObjectAiTypeE UObjType)
        {
            List<UObjectBase> list = new List<UObjectBase>();
            foreach (var uObjectBase in _instance.UObjectsList)
            {
                if (uObjectBase.aiType == UObjType)
                {
                    list.Add(uObjectBase);
                }
            }
            return list;
        }

        /// <summary>
        /// Same filter applied to _equipment; the fun-power totals below build on it.
        /// </summary>
        public static List<UObjectBase> GetEquipmentListByType(UObjectBase.ObjectAiTypeE UObjType)
        {
            List<UObjectBase> list = new List<UObjectBase>();
            foreach (var uObjectBase in _instance._equipment)
            {
                if (uObjectBase.aiType == UObjType)
                {
                    list.Add(uObjectBase);
                }
            }
            return list;
        }

        public static void TrySupplyAllTables()
        {
            // Selects only enabled Table and AirHockey equipment. ToList takes a snapshot of the
            // matches before TryAddTableToSupply runs on each one.
            Instance._equipment
                .Where(e => (e.aiType == UObjectBase.ObjectAiTypeE.Table || e.aiType == UObjectBase.ObjectAiTypeE.AirHockey) && e.CheckItemEnable())
                    .ToList()
                    .ForEach(e =>
                    {
                        e.TryAddTableToSupply();
                    });
        }

        /// <summary>
        /// Clears the in-range flag on UObjectsList entries only; furniture objects keep theirs.
        /// </summary>
        public static void ResetPlayerInRangeForAll()
        {
            foreach (var uObjectBase in _instance.UObjectsList)
            {
                uObjectBase.IsPlayerInRange = false;
            }
        }

        /// <summary>
        /// Uses every object that can be used, has the player in range and has its required item,
        /// and returns how many were used. The index loop re-reads Count on each pass, so objects
        /// appended to UObjectsList during Use are visited too.
        /// </summary>
        public static int UseAllInRange()
        {
            int result = 0;

            for (int i = 0; i < _instance.UObjectsList.Count; i++)
            {
                UObjectBase uObjectBase = _instance.UObjectsList[i];
                if (uObjectBase == null)
                {
                    continue;
                }
                // All three checks must pass. An object whose required item is missing is skipped
                // and is not counted.
                if (uObjectBase.CanBeUsed() && uObjectBase.IsPlayerInRange && uObjectBase.RequiredItemStatus())
                {
                    uObjectBase.Use();
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Same as UseAllInRange with an added aiType filter; 0 means nothing of that type was
        /// usable in range.
        /// </summary>
        public static int UseInRangeWithAiType(UObjectBase.ObjectAiTypeE aiType)
        {
            int result = 0;

            for (int i = 0; i < _instance.UObjectsList.Count; i++)
            {
                UObjectBase uObjectBase = _instance.UObjectsList[i];
                if (uObjectBase == null)
                {
                    continue;
                }
                if (uObjectBase.CanBeUsed() && uObjectBase.IsPlayerInRange && uObjectBase.RequiredItemStatus() && uObjectBase.aiType == aiType)
                {
                    uObjectBase.Use();
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the first object of the given type near an NPC. It collects colliders in a sphere
        /// of radius 50 using layer mask 256, then accepts a hit that passes either a 20-unit 2D
        /// distance test or a raycast. Returns null for a null NPC, no colliders, or no matching
        /// object.
        /// </summary>
        public static UObjectBase GetUObjectByTypeInRange(NpcBase npc, UObjectBase.ObjectAiTypeE type)
        {
            if (npc == null)
            {
                return null;
            }
            var center = npc.GetReyCastPosition();

            var cols = Physics.OverlapSphere(center, 50.0f, 256);
            if (cols == null || cols.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < cols.Length; i++)
            {
                // Only colliders whose own GameObject is a registered UObjectsList object are
                // considered; colliders on child objects do not resolve.
                var obj = GetUObjFromObject(cols[i].gameObject);
                if (obj == null)
                {
                    continue;
                }
                //distance
                var dist = Vector2.Distance(obj.GetReyCastPosition(), npc.GetReyCastPosition()) < 20.0f;

                //raycast
                var torso = Assets.Scripts.Core.RayCaster.RaycastHelper.RaycastPingOneObject(center, obj.GetReyCastPosition(), cols[i].transform,
                    2304);


                // Either test is enough. An object at (10, 5) seen from an NPC at (0, 0) is about
                // 11.2 away, under 20, so it is returned whatever the raycast gives. Both tests
                // run before the type check, and the order of the overlap results decides which
                // match wins.
                if (obj.aiType == type)
                {
                    if (dist || torso)
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a fresh list: UObjectsList followed by _furnitureList. Decor is already in
        /// UObjectsList, so each created object appears once, and changing the result does not
        /// touch the registry.
        /// </summary>
        public static List<UObjectBase> GetList()
        {
            List<UObjectBase> result = new List<UObjectBase>(_instance.UObjectsList);
            result.AddRange(_instance._furnitureList);
            return result;
        }

        /// <summary>
        /// Removes the object from UObjectsList, _furnitureList and _decorList before calling
        /// Destruct. The equipment, teleport and hide-body lists are left as they are. Null is
        /// ignored.
        /// </summary>
        public static void DestructUObject(UObjectBase uobj)
        {
            if (uobj == null)
            {
                return;
            }
            _instance.UObjectsList.Remove(uobj);
            _instance._furnitureList.Remove(uobj);
            _instance._decorList.Remove(uobj);
            uobj.Destruct();
        }

        /// <summary>
        /// Destructs the objects in UObjectsList and furniture, which covers decor too, then clears
        /// every registry except _equipment and _blockedNoders.
        /// </summary>
        public static void DestroyAllUObject()
        {
            _instance.UObjectsList.ForEach(e => e.Destruct());
            _instance._furnitureList.ForEach(e => e.Destruct());
            _instance.UObjectsList.Clear();
            _instance._decorList.Clear();
            _instance._furnitureList.Clear();
            _instance._teleportsToLockList.Clear();
            _instance.HideBodyList.Clear();
        }

        /// <summary>
        /// Locked objects get no sign, while HideAllTypeSign below hides signs on every entry
        /// regardless of lock state.
        /// </summary>
        public static void ShowAllTypeSign()
        {
            _instance.UObjectsList.ForEach(e =>
            {
                if (!e.GetLocked())
                {
                    e.GetUobjectUIController().ShowUObjTypeSign();
                }
            });
        }

        public static void HideAllTypeSign()
        {
            _instance.UObjectsList.ForEach(e =>
            {
                e.GetUobjectUIController().HideUObjTypeSign();
            });
        }

        /// <summary>
        /// Acts only on HideBody objects recorded by GetUObjByType. Showing passes the
        /// UObjTrashSign enum member's name as the animation name; hiding also removes the type
        /// sign.
        /// </summary>
        public static void ShowHideBodyTraps(bool show)
        {
            if (show)
            {
                _instance.HideBodyList.ForEach(trap =>
                {
                    trap.ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTrashSign.ToString());
                });
            }
            else
            {
                _instance.HideBodyList.ForEach(trap =>
                {
                    trap.HideForcedUObjTypeAnimation();
                    trap.GetUobjectUIController().HideUObjTypeSign();
                });
            }
        }

        /// <summary>
        /// Like UseAllInRange, but only objects whose weapon type is
        /// KillAndHideBodyAfterFallAndCarriedBody or HideBody are used. GetWeapon is called on
        /// every usable in-range object, so each one must have a weapon.
        /// </summary>
        public static int UseAllKillAndHideBodyInRange()
        {
            int result = 0;

            for (int i = 0; i < _instance.UObjectsList.Count; i++)
            {
                UObjectBase uObjectBase = _instance.UObjectsList[i];
                if (uObjectBase == null)
                {
                    continue;
                }
                if (uObjectBase.CanBeUsed() && uObjectBase.IsPlayerInRange && uObjectBase.RequiredItemStatus())
                {
                    if (uObjectBase.GetWeapon().WeaponType.Equals(Weapons.Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody)
                        || uObjectBase.GetWeapon().WeaponType.Equals(Weapons.Weapon.WeaponTypeE.HideBody))
                    {
                        uObjectBase.Use();
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Categories tested by CompareToStatus. The value no never matches.
        /// </summary>
        public enum UObjStatus
        {
            no,
            door,
            newspaper
        }

        /// <summary>
        /// Counts items carrying the Firealert mod in _decorList plus those in _equipment. An
        /// object listed in both is counted twice.
        /// </summary>
        public static int GetFireEmergencyItems()
        {
            return Instance._decorList.Count(e => e.GetModTemplateList(true).Contains(NpcStatusDataController.StatusModE.Firealert)) +
                Instance._equipment.Count(e => e.GetModTemplateList(true).Contains(NpcStatusDataController.StatusModE.Firealert));
        }

        /// <summary>
        /// Matches runtime class names as strings, so renaming one of these classes changes the
        /// result without a compile error. door covers the active window and both swimming-pool
        /// entry classes, newspaper covers UObjNewsPaperAi, and null or no gives false.
        /// </summary>
        public static bool CompareToStatus(UObjectBase uObj, UObjStatus status)
        {
            if (uObj == null)
            {
                return false;
            }

            if (status.Equals(UObjStatus.door))
            {
                return uObj.GetType().Name.Equals("UObjActiveWindowAi") ||
                       uObj.GetType().Name.Equals("UObjSwimmingPoolEnterAi") ||
                       uObj.GetType().Name.Equals("UObjSwimmingPoolPipeEnterAi");
            }
            return status.Equals(UObjStatus.newspaper) && uObj.GetType().Name.Equals("UObjNewsPaperAi");
        }

        /// <summary>
        /// Charges the resupply price, then refills the item, feeds quest counters and reactivates
        /// the object. If the cash change is refused, the method returns before anything else
        /// happens.
        /// </summary>
        public static void SupplyObject(UObjectBase uObj)
        {
            var resupplyPrice = PlayerItemDataController.GetResupplyPrice(uObj.playerItemId);

            // The price is negated before the day modifier, so ChangeCashCnt receives a debit. For
            // example, a resupply price of 40 enters the modifier as -40.
            int finalPrice = DayEventsController.ProcessValueByDay(resupplyPrice * -1,
                DayEventsController.DayEventType.ResupplyCost);

            var priceChanged = PlayerDataController.ChangeCashCnt(finalPrice);

            if (!priceChanged)
            {
                return;
            }

            // The signed amount is shown at the object's sign anchor, while the supply-cost total
            // receives its absolute value.
            _instance.showMoneyContainer.ShowMoneyContainer(finalPrice, uObj.GetSignAnchor().transform.position);
            CalculationController.UpdateSupplyCost(Mathf.Abs(finalPrice));

            PlayerItemDataController.ResupplyItem(uObj.playerItemId);

            var itemId = uObj.GetPlayerItemData().id_item;
            // Items with any of these ids count toward the RessuplyCount quest trigger.
            if (itemId == 1 || itemId == 2 || itemId == 3 || itemId == 4 || itemId == 5 ||
                itemId == 6 || itemId == 9 || itemId == 10 || itemId == 11 || itemId == 15 ||
                itemId == 16 || itemId == 20 || itemId == 21 || itemId == 30 || itemId == 31 ||
                itemId == 32 || itemId == 36 || itemId == 46 || itemId == 47 || itemId == 48 ||
                itemId == 49 || itemId == 50)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RessuplyCount, 1);
            }

            // These ids feed RessuplyAlcoCount and set the dialogue Lua variable HalfPriceBar to
            // half the item's price. The two id sets do not overlap, so each resupply feeds at
            // most one of the two triggers.
            switch (uObj.GetPlayerItemData().id_item)
            {
                case 7:
                case 17:
                case 18:
                case 19:
                case 25:
                case 29:
                case 35:
                case 41:
                case 42:
                case 51:
                case 52:
                case 53:
                case 54:
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RessuplyAlcoCount, 1);
                    PixelCrushers.DialogueSystem.DialogueLua.SetVariable("HalfPriceBar", uObj.GetPlayerItemData().price / 2);
                    break;
                default:
                    break;
            }

            // Item data is refreshed and the object reactivated only after payment and the quest
            // updates. When the Food tool slot is open, the supply button state is checked again.
            uObj.UpdatePlayerItemDataSPL();
            uObj.Reactivate();

            if (WindowsController.Instance.ToolWindow.GetCurrentSlotType() == SlotButton.SlotTypeE.Food)
            {
                uObj.GetUobjectUIController().CheckAiTypeAndEnableSupplyBtn();
            }
        }

        //Если соответствует, то зажигаем
        public static void ShowControllerToToolType(SlotButton.SlotTypeE toolType)
        {
            // Disables every object's buttons first, so switching tools clears the old highlights.
            // It then re-enables the control button only for a Table with the Food tool and a
            // Light with the Electricity tool.
            for (int i = 0; i < _instance.UObjectsList.Count; i++)
            {
                UObjectBase uObjectBase = _instance.UObjectsList[i];
                if (uObjectBase == null)
                {
                    continue;
                }
                uObjectBase.GetUobjectUIController().DisableButtons();
                if (uObjectBase.aiType == UObjectBase.ObjectAiTypeE.Table && toolType == SlotButton.SlotTypeE.Food)
                {
                    uObjectBase.GetUobjectUIController().EnableControllButton();
                }
                if (uObjectBase.aiType == UObjectBase.ObjectAiTypeE.Light && toolType == SlotButton.SlotTypeE.Electricity)
                {
                    uObjectBase.GetUobjectUIController().EnableControllButton();
                }
            }
        }

        /// <summary>
        /// Disables buttons on all UObjectsList entries and skips nulls; nothing is re-enabled.
        /// </summary>
        public static void HideControllerToToolType()
        {
            for (int i = 0; i < _instance.UObjectsList.Count; i++)
            {
                UObjectBase uObjectBase = _instance.UObjectsList[i];
                if (uObjectBase == null)
                {
                    continue;
                }
                uObjectBase.GetUobjectUIController().DisableButtons();
            }
        }

        /// <summary>
        /// Returns the highest funPower among enabled Default-subtype equipment of the given types,
        /// or 0 when none qualify. For example, Default items with 3 and 7 and a Bonus item with 10
        /// give 7. Passing a type twice only duplicates entries, which does not change the maximum.
        /// </summary>
        public static float GetMaxFunPowerByType(params UObjectBase.ObjectAiTypeE[] type)
        {
            float result = 0;
            List<UObjectBase> list = new List<UObjectBase>();
            for (int i = 0; i < type.Length; i++)
            {
                list = list.Concat(GetEquipmentListByType(type[i])).ToList();
            }
            foreach (var uObjectBase in list)
            {
                // A missing item record, another subtype or a disabled item all exclude the
                // object.
                if (uObjectBase.GetPlayerItemData() == null ||
                    uObjectBase.GetPlayerItemData().subType != PlayerItemDataController.ItemSubTypeE.Default.ToString() ||
                    !uObjectBase.CheckItemEnable())
                {
                    continue;
                }
                if (uObjectBase.funPower > result)
                {
                    result = uObjectBase.funPower;
                }
            }
            return result;
        }

        /// <summary>
        /// Sums funPower over enabled Bonus-subtype equipment of one type. Bonus items of 2 and 5
        /// give 7, and no matches give 0.
        /// </summary>
        public static float GetAllFunPowerByType(UObjectBase.ObjectAiTypeE type)
        {
            float result = 0;
            List<UObjectBase> list = GetEquipmentListByType(type);
            foreach (var uObjectBase in list)
            {
                if (uObjectBase.GetPlayerItemData() == null ||
                    uObjectBase.GetPlayerItemData().subType != PlayerItemDataController.ItemSubTypeE.Bonus.ToString() ||
                    !uObjectBase.CheckItemEnable())
                {
                    continue;
                }
                result += uObjectBase.funPower;
            }
            return result;
        }

        /// <summary>
        /// Sums funPower of Percentage-subtype objects supplied by the workshop and returns the
        /// result as a fraction. For example, 10 and 15 give 0.25.
        /// </summary>
        public static float GetAllPercentage()
        {
            float allPerc = 0;
            var types = new List<PlayerItemDataController.ItemSubTypeE>();
            types.Add(PlayerItemDataController.ItemSubTypeE.Percentage);
            var percs = WorkshopController.GetUObjBySubType( types);
            foreach (var uObjectBase in percs)
            { allPerc += uObjectBase.funPower; }
            return allPerc / 100;
        }

        public static DecorRelationController GetDecorRelationController()
        {
            return UObjectsController.Instance._decorRelationController;
        }

        /// <summary>
        /// Rebuilds the decor stacks. Every decor is flagged and cast, then each decor still
        /// flagged starts a stack and pulls in its linked decor recursively. A linked to B, B
        /// linked to C, and D alone give the stacks {A, B, C} and {D}. OnComplete runs
        /// synchronously at the end.
        /// </summary>
        public void UpdateDecorStack(Action OnComplete, UObjDecor ignoreObj = null)
        {
            _decorRelationController.ClearStack();
            var decorList = new List<UObjectBase>();
            // Works on a copy, so ignoreObj can be dropped by id without changing _decorList.
            decorList.AddRange(this._decorList);

            //исключаем заранее удаляемый объект чтобы он не учитывался при дальнейших расчётах
            if (ignoreObj != null)
            {
                decorList.RemoveAll(e => e.CashedInstanceID == ignoreObj.CashedInstanceID);
            }

            for (int i = 0; i < decorList.Count; i++)
            {
                // The cast requires each entry to be a UObjDecor. All DecorCast calls finish
                // before any stack is built, so grouping sees the state after every decor has
                // cast.
                UObjDecor uObjDecor = (UObjDecor)decorList[i];
                uObjDecor.needUpdate = true;
                uObjDecor.DecorCast();
            }
            foreach (var u in decorList)
            {
                UObjDecor uObjDecor = (UObjDecor)u;
                if (!uObjDecor.needUpdate)
                {
                    continue;
                }
                // A decor already claimed by an earlier stack has needUpdate false and is skipped,
                // so each decor in the copy ends up in exactly one stack.
                int stackID = _decorRelationController.AddNewStack(uObjDecor).id;
                uObjDecor.needUpdate = false;
                uObjDecor.stackID = stackID;
                uObjDecor.GetDecorList().ForEach(e => AddChildToStack(e, stackID));
            }
            if (OnComplete != null)
            {
                OnComplete();
            }
        }

        /// <summary>
        /// Depth-first walk. The needUpdate check returns at once on decor that is already claimed,
        /// which also ends cycles such as A linked to B and B linked back to A.
        /// </summary>
        private void AddChildToStack(UObjDecor uobjDecor, int stackID)
        {
            if (!uobjDecor.needUpdate)
            {
                return;
            }

            // The child is added and cleared before its own links are walked, so a link that leads
            // back to it stops immediately.
            _decorRelationController.AddObjectToStack(uobjDecor, stackID);
            uobjDecor.stackID = stackID;
            uobjDecor.needUpdate = false;
            List<UObjDecor> usedDecorList = uobjDecor.GetDecorList();
            if (usedDecorList.Count > 0)
            {
                foreach (var d in usedDecorList)
                {
                    AddChildToStack(d, stackID);
                }
            }
        }

        /// <summary>
        /// Generators raise the bar's maximum by their useElectricity, and every other equipment
        /// item lowers the bar value by its own. A generator of 100 and two items of 10 give a
        /// maximum of +100 and a value of -20. The else applies to the statement after the blank
        /// line.
        /// </summary>
        public static void ReserveElectricity()
        {
            var list = UObjectsController.Instance._equipment;
            foreach (var uObjectBase in list)
            {
                if (uObjectBase.aiType == UObjectBase.ObjectAiTypeE.Generator)
                {
                    WindowsController.Instance.ElectricityBarWindow.ChangeMaxElectricity(uObjectBase.GetPlayerItemData().useElectricity);
                }
                else

                WindowsController.Instance.ElectricityBarWindow.ChangeBarVal(-1 * uObjectBase.GetPlayerItemData().useElectricity);
            }
        }

        /// <summary>
        /// When NeedCast is set, CreateLineInit runs on every decor before any efficiency is
        /// computed. CalcEfficiency then runs for each decor in _decorList order.
        /// </summary>
        public static void CalcEfficiencyAll(bool NeedCast = false)
        {
            List<UObjectBase> list = Instance._decorList;
            if (NeedCast)
            {
                foreach (var uObjectBase in list)
                {
                    UObjDecor uObjDecor = (UObjDecor)uObjectBase;
                    uObjDecor.CreateLineInit();
                }
            }

            foreach (var uObjectBase in list)
            {
                UObjDecor uObjDecor = (UObjDecor)uObjectBase;
                GetDecorRelationController().CalcEfficiency(uObjDecor);
            }
        }
        
        /// <summary>
        /// Asks each decor in _decorList to refresh its available targets; objects only in
        /// UObjectsList or furniture are not touched.
        /// </summary>
        public static void UpdateAvalibleTargets()
        {
            foreach (UObjectBase obj in Instance._decorList)
            {
                obj.UpdateAvalibleTargets();
            }
        }
    }
}
