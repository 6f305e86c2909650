/*
 * Spawns scene objects from a list of paths around the spawner's position and applies the
 * spawner's settings to each one. ActivateSpawnCycle runs the passes and counts spawns against
 * SpawnLimit. CreateGameObject makes each object through UObjectsController and applies wall
 * construction data to static types or flipping to the rest. It also attaches spawner data
 * converted from this component and sets directions. When the GameObject is destroyed, OnDestroy
 * removes the spawner from SpawnerController's list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.ThemeSelectionWindow;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerObject : MonoBehaviour
    {
        #region Name

        public string Name = "SampleObject";

        #endregion Name

        #region SpawnCycles

        public int SpawnCycles = 1;

        #endregion SpawnCycles
        public int ObjAngle = 0;
        public float StaticZCoord = 0;
        /// <summary>
        /// Cap on created objects, counted across all ActivateSpawnCycle calls; zero or less means
        /// no limit.
        /// </summary>
        public int SpawnLimit = 0;

        #region SpawnArea

        /// <summary>
        /// Half-size of the area around the spawner; the x and y offsets are drawn separately from
        /// -value to +value.
        /// </summary>
        public Vector2 SpawnArea = Vector2.one * 10;

        #endregion SpawnArea

        #region Pathes

        public string[] Pathes = new string[1];

        #endregion Pathes
        public Vector2 TileDimensions = new Vector2();

        public WallItemData WallData = new WallItemData();

        #region RespawnOnAwake

        public bool RespawnOnAwake = true;
        public Vector2 DepthLimits = new Vector2(-50, 50);
        public bool DynamicZ = false;
        public UObjectRayConstructor.DirectionE RayDirection = UObjectRayConstructor.DirectionE.Down;
        public bool IsFlipped = false;
        /// <summary>
        /// Passed to SetZDepthMod only when the spawner has no ObjectLayout and the value is
        /// nonzero.
        /// </summary>
        public int Depth = 0;
        public UObjTable.TableDirectionE TableDirection = UObjTable.TableDirectionE.Horizontal;
        public UobjAirHockey.TableDirectionE AirHockeyDirection = UobjAirHockey.TableDirectionE.Horizontal;
        public UObjectBase.ObjectAiTypeE AiType = UObjectBase.ObjectAiTypeE.Disable;
        public ItemTemplate.ItemTidE RequiredItem;
        public ItemTemplate.ItemTidE SpawnedItem;
        public UObjectContructorData ConstructorData = new UObjectContructorData();
        /// <summary>
        /// Is for spawn enterteinment only
        /// </summary>
        public bool RewriteEnterteinmentData = false;
        private bool _spawnEnterteinment = false;
        private int _spawnTypeCount = 0;
        private int curSpawnCount = 0;
        /// <summary>
        /// Copied onto every created object.
        /// </summary>
        public int playerItemId = -1;
        #endregion RespawnOnAwake

        private bool _isInited = false;

        private void Start()
        {
            if (_isInited)
            {
                return;
            }

            _isInited = true;
        }

        #region spawn

        /// <summary>
        /// Returns one entry per attempt, and an entry can be null when creation is skipped or
        /// fails; tag is passed through to CreateUObj. With SpawnLimit 4, two paths and three
        /// cycles, it creates paths 0,1,0,1.
        /// </summary>
        public List<UObjectBase> ActivateSpawnCycle(string tag = "")
        {
            if (!_isInited)
            {
                Start();
            }
            List<UObjectBase> list = new List<UObjectBase>();
            if (Pathes != null
              && Pathes.Length > 0)
            {
                for (int i = 0; i < SpawnCycles; i++)
                {
                    // _spawnTypeCount follows j, so each iteration creates Pathes[j].
                    for (int j = 0; j < Pathes.Length; j++)
                    {
                        if (SpawnLimit > 0
                            && curSpawnCount >= SpawnLimit)
                        {
                            // Leaves only the current pass; later passes reach the same check and
                            // also end at once.
                            break;
                        }

                        _spawnTypeCount = j;
                        list.Add(CreateGameObject(tag));
                        curSpawnCount++;
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Returns null in the in-game editor for entertainment spawners that are not flagged to
        /// spawn; otherwise returns whatever CreateUObj produced, with settings applied when it is
        /// not null.
        /// </summary>
        private UObjectBase CreateGameObject(string tag = "")
        {
            if (RewriteEnterteinmentData && !_spawnEnterteinment && BrisazoWorkshop.IsIngameEditor)
            {
                return null;
            }
            string path = Pathes[_spawnTypeCount];
            ObjectLayout objectLayout = gameObject.GetComponent<ObjectLayout>();
            var uobj = UObjectsController.CreateUObj(new Vector2(transform.position.x + UnityEngine.Random.Range(-SpawnArea.x, SpawnArea.x), transform.position.y + UnityEngine.Random.Range(-SpawnArea.y, SpawnArea.y)), path, AiType, RequiredItem, SpawnedItem, DynamicZ, StaticZCoord, objectLayout, tag);
            if (uobj != null)
            {
                // Static types get wall construction data, while other types only get the
                // horizontal flip.
                if (UObjectsController.IsTypeStatic(uobj.aiType))
                {
                    CreateConstruction(uobj);
                }
                else
                {
                    if (IsFlipped)
                    {
                        uobj.FlipX(false);
                    }
                }
                uobj.playerItemId = this.playerItemId;
                uobj.SetSpawnerData(SpawnerConverterController.ConvertSpawnerObject(this));
                // An ObjectLayout on the spawner takes over depth, so Depth is applied only
                // without one.
                if (objectLayout == null && Depth != 0)
                {
                    uobj.SetZDepthMod(Depth, StaticZCoord);
                }
                #region Direction setter
                // These setters run for every created object, whatever its type.
                uobj.SpeakerSetDir(RayDirection);
                uobj.TableSetDir(TableDirection);
                uobj.AirHockeySetDir(AirHockeyDirection);
                uobj.LightSetDir();
                uobj.EnabledNodeIcon(false);
                #endregion Direction setter
            }
            return uobj;
        }


        public void Destruct()
        {
            // Unity then calls OnDestroy, which takes the spawner out of SpawnerController's list.
            UnityEngine.Object.Destroy(gameObject);
        }

        public void OnDestroy()
        {
            SpawnerController.RemoveFromSpawnerList(this);
        }
        #endregion spawn
        /// <summary>
        /// Function to construct walls
        /// </summary>
        private void CreateConstruction(UObjectBase uobj)
        {
            // Only objects of a static type reach here; ConstructorData is applied to their clip.
            ConstructorController.ApplyData(uobj.Clip, ConstructorData);
        }

    }
}
