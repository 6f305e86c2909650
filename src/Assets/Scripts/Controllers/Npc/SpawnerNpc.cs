/*
 * Configures and runs an NPC spawner placed in a scene. Start caches the NPC paths through
 * NpcController before any spawn, and each spawn method makes sure Start has run first.
 * ActivateSpawn, ActivateSpawnOne and ActivateSpecialSpawn pick indexes into Pathes and hand off
 * to CreateNpc. CreateNpc looks up the cached face, picks behaviours, creates the NPC at a random
 * point around the spawner, and copies track, angle, grade and depth settings onto it.
 * SetCustomFace and SetCustomGrade set one-shot values that the next CreateNpc uses and resets.
 * The track setters keep TrackIdList and the saved NpcSpawnerData in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using static Assets.Scripts.Workshop.WorkshopEditItemData;
using BehaviorDesigner.Runtime;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerNpc : MonoBehaviour
    {
        #region Name

        public string Name = "Spawner";

        #endregion Name

        #region SpawnCycles

        /// <summary>
        /// Number of full passes over Pathes per ActivateSpawn or ActivateSpecialSpawn call; each
        /// pass tries one NPC per path.
        /// </summary>
        public int SpawnCycles = 1;

        #endregion SpawnCycles

        #region MaxNpcCount
        /// <summary>
        /// Angle value handed to SetNpcFixedAngle, together with the ObjFixedAngle flag, for every
        /// created NPC.
        /// </summary>
        [HideInInspector]
        public int ObjFixedAngleVal;
        public GameEventE EventType;
        /// <summary>
        /// Upper bound on spawn attempts, counted across all ActivateSpawn calls; zero or less
        /// means no limit. ActivateSpecialSpawn ignores it but still adds to the same count.
        /// </summary>
        public int MaxNpcCount;

        #endregion MaxNpcCount

        #region SpawnArea

        /// <summary>
        /// Half-size of the rectangle in which NPCs appear. The x and y offsets are drawn
        /// separately from -value to +value, and z stays at the spawner's z.
        /// </summary>
        public Vector2 SpawnArea = Vector2.one * 25;

        #endregion SpawnArea

        #region Pathes

        /// <summary>
        /// Keys into the NPC cache dictionary; the index of an entry selects the face CreateNpc
        /// uses. Start can replace the whole array when RewritePersonsData is set.
        /// </summary>
        public string[] Pathes = new string[1];

        #endregion Pathes

        #region ObjFixedAngle

        public bool ObjFixedAngle = true;

        #endregion ObjFixedAngle

        #region ClipArg
        public OnCompleteTracksE OnCompleteTracks;
        #endregion ClipArg

        #region NpcAiType

        /// <summary>
        /// Security, SpecialAgent and SWAT get the patrol track behaviour when tracks exist, and
        /// any type other than Normal registers the created NPC as a person.
        /// </summary>
        public NpcAiController.NpcAiTypeE NpcAiType = NpcAiController.NpcAiTypeE.Normal;

        #endregion NpcAiType

        #region TrackIdList

        /// <summary>
        /// A non-empty list makes CreateNpc switch both behaviours to a track script.
        /// </summary>
        public List<int> TrackIdList = new List<int>();

        #endregion TrackIdList

        #region SpawnNpcWithDepthMod

        /// <summary>
        /// Added to the z of each created NPC's face; zero leaves the depth untouched.
        /// </summary>
        public float DepthMod;

        #endregion SpawnNpcWithDepthMod

        #region DefaultBehaviour

        /// <summary>
        /// Passed to NpcController.CreateNpc. CreateNpc overwrites both fields when tracks exist or
        /// Name is "Persons", and the overwrite stays for later spawns from this component.
        /// </summary>
        public ExternalBehavior StartBehaviour;
        public ExternalBehavior DefaultBehaviour;

        #endregion DefaultBehaviour

        #region RespawnOnAwake

        public bool RewriteWithData = false;
        public bool RewriteEnterteinmentData = false;
        /// <summary>
        /// When set, Start rebuilds Pathes from the win screen's person list, and CreateNpc
        /// registers every NPC as a person owned by the controller's person spawner.
        /// </summary>
        public bool RewritePersonsData = false;
        private bool _spawnEnterteinment = false;
        public bool IsSpecial = false;
        public bool RespawnOnAwake = true;

        #endregion RespawnOnAwake

        /// <summary>
        /// Persisted spawner description; the track setters write into it.
        /// </summary>
        private NpcSpawnerData _npcSpawnerData = new NpcSpawnerData();
        private WorkshopNpcLayer _wsLayer = new WorkshopNpcLayer();
        private int _spawnTypeCount = 0;
        public WorkshopNpcLayer WsLayer
        {
            // Initialises the workshop layer against this GameObject on first access, so callers
            // never see an uninitialised layer.
            get
            {
                if (!_wsLayer.IsInit())
                {
                    _wsLayer.Init(gameObject);
                }

                return _wsLayer;
            }
        }

        /// <summary>
        /// One-shot grade for the next NPC. It is reset to Common after every creation attempt that
        /// gets past the face lookup, whether it succeeds or fails.
        /// </summary>
        private PeopleGradeE grade = PeopleGradeE.Common;
        /// <summary>
        /// Counts attempts, not successes, for the MaxNpcCount check. It is never reset, so the cap
        /// spans repeated calls.
        /// </summary>
        private int spawnedNpcCount = 0;
        public NpcSpawnerData GetSpawnerData()
        {
            return _npcSpawnerData;
        }
        public void SetSpawnerData(NpcSpawnerData spawnData)
        {
            _npcSpawnerData = spawnData;
        }
        /// <summary>
        /// Lets Start run only once, whether Unity or a spawn method calls it first.
        /// </summary>
        private bool _isInited = false;

        private void Start()
        {
            if (_isInited)
            {
                return;
            }

            if (RewriteWithData)
            {
                var themeindex = PlayerDataController.GetTestData().DefaultPickedTheme;
                if (PartyData.WinScreenData != null)
                {
                    themeindex = (int)PartyData.WinScreenData.ThemeType;
                }
            }
            if (RewritePersonsData)
            {
                if (PartyData.WinScreenData != null)
                {
                    // Zero person types are dropped before mapping to paths; for example, types
                    // [0, 3, 0, 5] pass on [3, 5].
                    Pathes = PartyData.GetPersonsList(PartyData.WinScreenData.PersonTypeList.ConvertAll(e => (int)e).Where(e => e != 0).ToList());
                }
            }

            // When RewriteEnterteinmentData is set and _spawnEnterteinment is not, paths are not
            // cached here.
            if (!RewriteEnterteinmentData || _spawnEnterteinment)
            {
                for (int i = 0; i < Pathes.Count(); i++)
                {
                    NpcController.AddToNpcCacheDict(Pathes[i]);
                }
            }

            _isInited = true;
        }
        #region spawn

        private int _itteration = 0;
        /// <summary>
        /// Creates one NPC from the path at the given index. -1, or an index above Pathes.Length,
        /// picks a random path. Other values wrap with Mathf.Repeat: with three paths, 3 maps to 0
        /// and -2 maps to 1. Returns null when Pathes is empty or creation fails.
        /// </summary>
        public NpcBase ActivateSpawnOne(int iterration)
        {

            if (!_isInited)
            {
                Start();
            }

            NpcBase spawnObj = null;
            if (iterration == -1 || iterration > Pathes.Length)
            {
                iterration = UnityEngine.Random.Range(0, Pathes.Length);
            }
            _spawnTypeCount = (int)Mathf.Repeat(iterration, Pathes.Length);
            if (Pathes != null
                && Pathes.Length > 0)
            {
                if (_spawnTypeCount >= Pathes.Length)
                {
                    _spawnTypeCount = 0;
                }
                spawnObj = CreateNpc();
            }

            return spawnObj;
        }

        /// <summary>
        /// Runs SpawnCycles passes of one attempt per path, in Pathes order. With two paths, three
        /// cycles and MaxNpcCount 5, it makes five attempts, using paths 0,1,0,1,0. Failed attempts
        /// leave no entry in the list but still count.
        /// </summary>
        public List<NpcBase> ActivateSpawn()
        {
            if (!_isInited)
            {
                Start();
            }

            List<NpcBase> list = new List<NpcBase>();
            // Seeding from the game seed makes the random offsets in CreateNpc repeat for the same
            // game seed.
            UnityEngine.Random.seed = GameController.Instance.GetCurrentGameSeed();
            if (Pathes != null
                && Pathes.Length > 0)
            {
                for (int i = 0; i < SpawnCycles; i++)
                {
                    // Each pass restarts at the first path; CreateNpc reads this index.
                    _spawnTypeCount = 0;
                    for (int j = 0; j < Pathes.Length; j++)
                    {
                        if (MaxNpcCount > 0
                            && spawnedNpcCount >= MaxNpcCount)
                        {
                            // Leaves only the current pass; later passes reach the same check and
                            // also end at once.
                            break;
                        }
                        NpcBase spawnObj = CreateNpc();
                        if (spawnObj != null)
                        {
                            list.Add(spawnObj);
                        }

                        _spawnTypeCount++;
                        spawnedNpcCount++;
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Makes the same passes as ActivateSpawn, but first recaches the paths. It does not reseed
        /// Random and ignores MaxNpcCount, yet still raises spawnedNpcCount for later ActivateSpawn
        /// calls.
        /// </summary>
        public List<NpcBase> ActivateSpecialSpawn()
        {
            if (!_isInited)
            {
                Start();
            }
            UpdateNpcCacheDataFromPath();
            List<NpcBase> list = new List<NpcBase>();
            if (Pathes != null
                && Pathes.Length > 0)
            {
                for (int i = 0; i < SpawnCycles; i++)
                {
                    _spawnTypeCount = 0;
                    for (int j = 0; j < Pathes.Length; j++)
                    {
                        NpcBase spawnObj = CreateNpc();
                        if (spawnObj != null)
                        {
                            list.Add(spawnObj);
                        }

                        _spawnTypeCount++;
                        spawnedNpcCount++;
                    }
                }
            }

            return list;
        }
        private void UpdateNpcCacheDataFromPath()
        {
            for (int i = 0; i < Pathes.Count(); i++)
            {
                NpcController.AddToNpcCacheDict(Pathes[i]);
            }
        }
        /// <summary>
        /// Builds one NPC from a pending custom face or from Pathes[_spawnTypeCount]. Returns null
        /// when the in-game editor skips entertainment spawners, when the face is not cached, or
        /// when NpcController.CreateNpc fails.
        /// </summary>
        private NpcBase CreateNpc()
        {
            if (RewriteEnterteinmentData && !_spawnEnterteinment && BrisazoWorkshop.IsIngameEditor)
            {
                return null;
            }

            GameObject face = null;

            // A custom face serves this one call and is then cleared, so the next spawn goes back
            // to Pathes.
            if (customFace != null)
            {
                NpcController.GetNpcCacheDict().TryGetValue(customFace, out face);
                customFace = null;
            }
            else
            {
                NpcController.GetNpcCacheDict().TryGetValue(Pathes[_spawnTypeCount], out face);
            }

            if (face == null)
            {
                return null;
            }

            if (TrackIdList.Count > 0)
            {
                // Security-like types get the patrol script and all other types the default track
                // script; StartBehaviour then matches DefaultBehaviour.
                if (NpcAiType == NpcAiController.NpcAiTypeE.Security || NpcAiType == NpcAiController.NpcAiTypeE.SpecialAgent || NpcAiType == NpcAiController.NpcAiTypeE.SWAT)
                {
                    DefaultBehaviour = (ExternalBehavior)Resources.Load("BehaviorScripts/SecurityTrackPatrul");
                }
                else
                {
                    DefaultBehaviour = (ExternalBehavior)Resources.Load("BehaviorScripts/TrackDefault");
                }

                StartBehaviour = DefaultBehaviour;
            }

            // Checked after the track branch, so a spawner named Persons always ends up with the
            // person behaviour.
            if (Name == "Persons")
            {
                DefaultBehaviour = (ExternalBehavior)Resources.Load("BehaviorScripts/DefaultForPersonBeh");
                StartBehaviour = DefaultBehaviour;
            }

            // Picks a random point within SpawnArea around the spawner on x and y, and keeps the
            // spawner's z.
            var npc = NpcController.CreateNpc(new Vector3(transform.position.x + UnityEngine.Random.Range(-SpawnArea.x, SpawnArea.x), transform.position.y + UnityEngine.Random.Range(-SpawnArea.y, SpawnArea.y), transform.position.z), face, NpcAiType, StartBehaviour, DefaultBehaviour);
            if (npc == null)
            {
                grade = PeopleGradeE.Common;
                return null;
            }
            npc.TrackIdList = TrackIdList;
            npc.OnCompleteTracks = OnCompleteTracks;
            npc.CurrTrack = 0;
            npc.CurrNodeInTrack = 0;
            npc.UpdateCurrentGrade(grade);
            grade = PeopleGradeE.Common; //We need to reset param to not affect spawners after current
            npc.SpawnedSource = this.gameObject;
            npc.SetNpcFixedAngle(ObjFixedAngleVal, ObjFixedAngle);
            npc.StatusData.IsSpecial = IsSpecial;
            // Appends the path index to the clip name; for example, a clip named Guard from index
            // 2 becomes Guard2.
            npc.GetNpcCompsData().Clip.name += _spawnTypeCount;
            if (DepthMod != 0)
            {
                GOManager.SetZ(npc.Face.gameObject, npc.Face.gameObject.transform.localPosition.z + DepthMod, true);
            }
            if (RewritePersonsData)
            {
                // Overrides the SpawnedSource set above, so person NPCs point at the controller's
                // person spawner instead of this GameObject.
                npc.SpawnedSource = NpcController.Instance.personSpawner;
            }
            if (RewritePersonsData || NpcAiType != NpcAiController.NpcAiTypeE.Normal)
            {
                // Registers under the path key even when a custom face was used, and forces
                // IsSpecial on whatever the field says.
                NpcController.AddPersonToDic(Pathes[_spawnTypeCount], npc);
                npc.StatusData.IsSpecial = true;
            }

            return npc;
        }

        #endregion spawn

        public void ShowWsLayer(bool state)
        {
            WsLayer.SetActive(state);
        }

        public void AddNewTrack(int trackId)
        {
            // Reassigning after each change keeps the saved data pointing at TrackIdList.
            TrackIdList.Add(trackId);
            _npcSpawnerData.TrackIdList = TrackIdList;
        }

        public void RemoveTrackId(int id)
        {
            TrackIdList.RemoveAll(e => e == id);
            _npcSpawnerData.TrackIdList = TrackIdList;
        }

        public bool IsExistsTrackId(int id)
        {
            return TrackIdList.Exists(e => e == id);
        }

        public void SetOncompleteTrack(OnCompleteTracksE onCompleteTracks)
        {
            OnCompleteTracks = onCompleteTracks;
            _npcSpawnerData.OnCompleteTracks = onCompleteTracks.ToString();
        }

        public void SetTrackIdList(List<int> idList)
        {
            // Fills the existing list rather than replacing it, so the list object stays the same.
            TrackIdList.Clear();
            TrackIdList.AddRange(idList);
            _npcSpawnerData.TrackIdList = TrackIdList;
        }

        public void RemoveAllTracks()
        {
            // Unlike the other track setters, this does not reassign _npcSpawnerData.TrackIdList.
            TrackIdList.Clear();
        }

        public List<int> GetTrackIdList()
        {
            return TrackIdList;
        }
        /// <summary>
        /// This will setup unity spawner entity
        /// </summary>
        /// <param name="label">This is used if we have multiple spawner at the same point to distinguish them,
        /// multiple spawners problem is related to WS only</param>
        public void SetLabel(string label)
        {
            this.gameObject.name = label;
            Name = label;
            // Only the workshop editor, outside play mode, shows the label, and a count suffix is
            // added for several paths: with three paths, Guards shows as "Guards x3". Name keeps
            // the plain label, and the name "Persons" changes the behaviour in CreateNpc.
            if (GameController.Instance.IsWorkshop && !GameController.Instance.IsWorkshopPlayMode)
            {
                if (Pathes.Count() > 1)
                {
                    label = $"{label} x{Pathes.Count()}";
                }
                WsLayer.SetLabel(label);
            }
        }

        public void SetColor(Color color)
        {
            WsLayer.SetColor(color);
        }
        public GameObject GetRendererObject()
        {
            return WsLayer.GetRendererObject();
        }

        string customFace = null;
        public void SetCustomFace(string face)
        {
            // The face is cached at once so CreateNpc can find it; passing null cancels a pending
            // custom face.
            customFace = face;

            if (face != null)
            {
                NpcController.AddToNpcCacheDict(face);
            }

        }

        public void SetCustomGrade(PeopleGradeE gr)
        {
            // Applies to the next created NPC only, since CreateNpc resets it.
            grade = gr;
        }
    }
}
