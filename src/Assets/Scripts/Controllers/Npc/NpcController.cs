/*
 * Keeps one shared registry of spawned NPCs and answers queries about them for the rest of the
 * game. Init must run first. It finds the scene containers, loads the NPC resources and sets a
 * zero counter for every status mod. CreateNpc builds an NpcBase, parents it under the NPC
 * container, sets up its AI and stores it in a dictionary keyed by instance id. Later lookups,
 * such as GetNpcFromObject and the physics-based nearby searches, resolve colliders back to NPCs
 * through that dictionary. Separate lists track cops, doctors, SWAT and Mario NPCs, a map keyed by
 * prefab name tracks party persons, and the target helpers pick TargetMono destinations through
 * TargetController and FilterNpcTarget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Npc;
using System.Diagnostics;
using Assets.Scripts.Windows;
using BehaviorDesigner.Runtime;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// Every static member works through the single _instance, so all callers share one set of
    /// dictionaries, lists and counters.
    /// </summary>
    public class NpcController
    {
        /// <summary>
        /// Created the first time the type is used, but its container fields stay null until Init
        /// assigns them.
        /// </summary>
        private static readonly NpcController _instance = new NpcController();
        /// <summary>
        /// Holds the last result of GetOutVisitorsCount, GetNpcCountFeePayed or
        /// GetNpcCountNotPerson. Each of the three overwrites it, so GetVarNotPerson returns
        /// whichever of them ran last.
        /// </summary>
        private static int _varNpcCountNotPerson = 0;

        GameObject _assetRoot;
        GameObject _spawnersContainer;
        GameObject _npcContainer;
        public GameObject personSpawner;
        public static UnityEngine.Object[] ResourceNPC;
        NpcBase _playerNpc;
        /// <summary>
        /// Registry of live NPCs keyed by GetinstId. A collider lookup finds an NPC only when that
        /// key equals the collider GameObject's GetInstanceID.
        /// </summary>
        Dictionary<int, NpcBase> _npcDictionary = new Dictionary<int, NpcBase>();
        List<NpcBase> _copNpcList = new List<NpcBase>();
        List<NpcBase> _doctorsNpcList = new List<NpcBase>();
        List<NpcBase> _swatNpcList = new List<NpcBase>();
        List<NpcBase> _marioNpcList = new List<NpcBase>();
        /// <summary>
        /// Party persons keyed by prefab name, one NPC per name. GetPersonNpc reaches it through
        /// the prefab stored in PartyData.
        /// </summary>
        Dictionary<string, NpcBase> _personsNpcDic = new Dictionary<string, NpcBase>();
        /// <summary>
        /// Public so other code can change it. Init resets it to 0, and GetLiveKillableNpcCount
        /// returns it as it stands.
        /// </summary>
        public int NpcCount;
        /// <summary>
        /// One counter per status mod value, created by InitNpcStatusModDic and changed by
        /// AddStatusMod and RemoveStatusMod.
        /// </summary>
        Dictionary<NpcStatusDataController.StatusModE, int> _npcStatusModDic = new Dictionary<NpcStatusDataController.StatusModE, int>();
        Dictionary<string, GameObject> _npcPreloadDict = new Dictionary<string, GameObject>();
        /// <summary>
        /// Frame number of the last dialog that passed the frame gate. It is shared by every NPC,
        /// so filterDelay throttles dialogs across all NPCs, not per NPC.
        /// </summary>
        float _dialogFilter;
        DialogRepeatController _dialogRepeatController = new DialogRepeatController();
        static string _npcStartMessage;
        public static NpcController Instance
        {
            get { return NpcController._instance; }
        }

        /// <summary>
        /// Walks AssetRoot, then Level, then NpcContainer, then Persons by name. It also caches the
        /// localized start message, loads every asset under Resources/Npc/ into ResourceNPC and
        /// resets the status mod counters, so it has to run before spawning or counting.
        /// </summary>
        public static void Init()
        {
            BehaviourFarm.Init();
            NpcController._instance._assetRoot = GameObject.Find("AssetRoot");
            GameObject Level = GOManager.GetChildByName(NpcController._instance._assetRoot, "Level");
            NpcController._instance._npcContainer = GOManager.GetChildByName(Level, "NpcContainer");
            NpcController._instance.personSpawner = GOManager.GetChildByName(NpcController._instance._npcContainer, "Persons");
            NpcController._instance.NpcCount = 0;
            NpcController._npcStartMessage = Lang.Transl("Officer, you need to see this!");
            ResourceNPC =  Resources.LoadAll("Npc/");
            NpcController._instance.InitNpcStatusModDic();
        }

        private void InitNpcStatusModDic()
        {
            // Clearing first lets Init run again and reset every counter to 0 without Add failing
            // on keys that already exist.
            _npcStatusModDic.Clear();
            string[] names = Enum.GetNames(typeof(NpcStatusDataController.StatusModE));
            for (int i = 0; i < names.Length; i++)
            {
                // Each enum name is parsed back to its value, so every named member starts with a
                // count of 0 and the indexers in AddStatusMod and RemoveStatusMod find their key.
                _npcStatusModDic.Add((NpcStatusDataController.StatusModE)Enum.Parse(typeof(NpcStatusDataController.StatusModE), names[i]), 0);
            }
        }

        /// <summary>
        /// None is never counted. For any other mod the count goes up by one and the mod status bar
        /// window is asked to refresh its display.
        /// </summary>
        public static void AddStatusMod(NpcStatusDataController.StatusModE status)
        {
            if (status == NpcStatusDataController.StatusModE.None)
            {
                return;
            }
            _instance._npcStatusModDic[status]++;
            WindowsController.Instance.ModStatusBarWindow.UpdateModStatusCount();
        }

        /// <summary>
        /// Mirror of AddStatusMod. No floor is applied here, so the count follows the balance of
        /// adds and removes.
        /// </summary>
        public static void RemoveStatusMod(NpcStatusDataController.StatusModE status)
        {
            if (status == NpcStatusDataController.StatusModE.None)
            {
                return;
            }
            _instance._npcStatusModDic[status]--;
            WindowsController.Instance.ModStatusBarWindow.UpdateModStatusCount();
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see later changes and their own
        /// changes reach the controller.
        /// </summary>
        public static Dictionary<NpcStatusDataController.StatusModE, int> GetNpcStatusModDic()
        {
            return _instance._npcStatusModDic;
        }

        /// <summary>
        /// Loads Npc/&lt;key&gt; from Resources only the first time a key is seen and ignores
        /// repeats. Resources.Load returns null when nothing matches, so an unknown key is stored
        /// with a null value and is not retried.
        /// </summary>
        public static void AddToNpcCacheDict(string key)
        {
            if (!NpcController._instance._npcPreloadDict.ContainsKey(key))
            {
                NpcController._instance._npcPreloadDict.Add(key, Resources.Load<GameObject>("Npc/" + key));
            }
        }

        /// <summary>
        /// Stores the NPC for a person prefab. A second call with the same prefab name replaces the
        /// first, so the last call wins.
        /// </summary>
        public static void AddPersonToDic(string prefabName, NpcBase npc)
        {
            if (!_instance._personsNpcDic.ContainsKey(prefabName))
            {
                _instance._personsNpcDic.Add(prefabName, npc);
            }
            else
            {
                _instance._personsNpcDic[prefabName] = npc; // обновляем запись
            }
        }

        public static Dictionary<string, GameObject> GetNpcCacheDict()
        {
            return NpcController._instance._npcPreloadDict;
        }

        public static bool InArea(NpcBase npc, AreaManager.Areas area)
        {
            return npc.GetArea() == area;
        }

        public static string GetNpcStartMessage()
        {
            return NpcController._npcStartMessage;
        }

        /// <summary>
        /// Adds 150 to the shared chase limit, clamps it to 300..1200 and pushes the result to
        /// every registered cop. Example: 1150 plus 150 is 1300, clamped to 1200; a value of 100
        /// becomes 250, clamped up to 300.
        /// </summary>
        public static void IncreaseCopChaseDifficulty()
        {
            GameController.Instance.CopMaxChaseTimer += 150;
            GameController.Instance.CopMaxChaseTimer = Mathf.Clamp(GameController.Instance.CopMaxChaseTimer, 300, 1200);
            foreach (NpcBase cop in _instance._copNpcList)
            {
                cop.ParamsData.SetChaseTimer(GameController.Instance.CopMaxChaseTimer);
            }
        }

        /// <summary>
        /// Files the NPC into the list that matches its AI type. GetSpecList returns null for other
        /// types, so those are skipped, and an NPC already in the list is not added twice.
        /// </summary>
        public static void AddToSpecList(NpcBase npc)
        {
            List<NpcBase> list = GetSpecList(npc.StatusData.NpcAiType);
            if (list == null)
            {
                return;
            }
            if (!list.Contains(npc))
            {
                list.Add(npc);
            }
        }

        /// <summary>
        /// Returns the stored list itself, so adding or removing through it changes the
        /// controller's state. Any type other than Cop, Doctor, SWAT or Mario gives null.
        /// </summary>
        public static List<NpcBase> GetSpecList(NpcAiController.NpcAiTypeE type)
        {
            List<NpcBase> list = null;
            if (type == NpcAiController.NpcAiTypeE.Cop)
            {
                list = _instance._copNpcList;
            }
            else
            if (type == NpcAiController.NpcAiTypeE.Doctor)
            {
                list = _instance._doctorsNpcList;
            }
            else
            if (type == NpcAiController.NpcAiTypeE.SWAT)
            {
                list = _instance._swatNpcList;
            }
            else
            if (type == NpcAiController.NpcAiTypeE.Mario)
            {
                list = _instance._marioNpcList;
            }
            return list;
        }

        /// <summary>
        /// Builds a new combined list in the order cops, doctors, SWAT, Mario. Changing it leaves
        /// the stored lists alone.
        /// </summary>
        public static List<NpcBase> GetSpecList()
        {
            List<NpcBase> list = new List<NpcBase>();
            list.AddRange(_instance._copNpcList);
            list.AddRange(_instance._doctorsNpcList);
            list.AddRange(_instance._swatNpcList);
            list.AddRange(_instance._marioNpcList);
            return list;
        }

        public static void RemoveFromSpecList(NpcBase npc)
        {
            // The list is chosen by the NPC's AI type at the moment of removal, and RemoveAll then
            // drops every reference to that NPC from it.
            List<NpcBase> list = GetSpecList(npc.StatusData.NpcAiType);
            if (list == null)
            {
                return;
            }
            list.RemoveAll(e => e == npc);
        }

        public static void SetPlayer(NpcBase playerNpc)
        {
            _instance._playerNpc = playerNpc;
        }

        /// <summary>
        /// False moves the player's controller to its zero position and true restores its default
        /// position. Nothing happens while no player is set.
        /// </summary>
        public static void CanPlayerControll(bool state)
        {
            if (GetPlayer() != null)
            {
                if (!state)
                {
                    GetPlayer().ResetControllerToZeroPos();
                }
                else
                {
                    GetPlayer().ResetControllerToDefaultPos();
                }
            }
        }

        public static bool IsPerson(NpcBase target)
        {
            // Matches on NameCache rather than by reference, so any NPC that shares its cached
            // name with a stored person counts as a person.
            return _instance._personsNpcDic.Values.Count(npc => npc.NameCache == target.NameCache) > 0;
        }
        public static bool HasPerson()
        {
            return _instance._personsNpcDic.Count > 0;
        }

        /// <summary>
        /// Returns null and destructs the half-built NPC when Init leaves it without a Clip. Order
        /// matters after that. The clip is parented at unit scale and placed with a fixed z of 90.
        /// The AI type is applied before the AI component is initialised and given its start and
        /// default behaviours. Only then is the NPC registered.
        /// </summary>
        public static NpcBase CreateNpc(Vector2 position, GameObject npObj, NpcAiController.NpcAiTypeE npcAiType, ExternalBehavior startBeh, ExternalBehavior defaultBeh)
        {
            NpcBase npc = new NpcBase();
            npc.Init(npObj);
            if (npc.GetNpcCompsData().Clip == null)
            {
                npc.Destruct();
                return null;
            }
            GOManager.SetParent(_instance._npcContainer, npc.GetNpcCompsData().Clip, false);
            npc.GetNpcCompsData().Clip.transform.localScale = Vector3.one;
            npc.SetPostion(new Vector3(position.x, position.y, 90f));
            NpcAiController.UpdateAiToType(npc, npcAiType);
            npc.BaseAiComp.Init(npc);
            npc.BaseAiComp.SetupBehaviours(startBeh, defaultBeh);
            // Only ordinary killable NPCs, meaning not the player, creatures or specials, get
            // AggressiveToDance and the counter flag. Integer Random.Range(0, 2) returns 0 or 1,
            // so the chance is one in two.
            if (npc.StatusData.IsKillable && !npc.StatusData.IsPlayer && !npc.StatusData.IsCreature && !npc.StatusData.IsSpecial)
            {
                npc.StatusData.AggressiveToDance = UnityEngine.Random.Range(0, 2) > 0;
                npc.ParamsData.SetAffectedOnCounter(true);
            }
            Instance.AddToNpcTodict(npc);
            return npc;
        }

        /// <summary>
        /// Skips null NPCs, NPCs without a clip and ids already in the registry. A second
        /// registration of the same id keeps the first entry.
        /// </summary>
        private void AddToNpcTodict(NpcBase newNpc)
        {
            if (newNpc != null && newNpc.GetNpcCompsData().Clip != null)
            {
                NpcBase fromDict = null;
                _instance._npcDictionary.TryGetValue(newNpc.GetinstId(), out fromDict);
                if (fromDict == null)
                {
                    _instance._npcDictionary.Add(newNpc.GetinstId(), newNpc);
                }
            }
        }

        /// <summary>
        /// Picks a random target whose Location is one of the given areas. With ignoreLoked true
        /// the pool is the unbusy targets; with false it is all targets. When the pool is empty,
        /// the current target is saved as the previous one and false comes back.
        /// </summary>
        public static bool SetNpcAreaTarget(NpcBase npc, bool ignoreLoked = false, params AreaManager.Areas[] areas)
        {
            List<TargetMono> list;
            if (ignoreLoked)
            {
                list = TargetController.GetUnbusyTargetsList().Where(mono => areas.Contains(mono.Location)).ToList();
            }
            else
            {
                list = TargetController.GetAllTargets().Where(mono => areas.Contains(mono.Location)).ToList();
            }

            if (list.Count > 0)
            {
                TargetMono target = list[UnityEngine.Random.Range(0, list.Count)];

                // True is returned once the pool is non-empty, even when this check fails and no
                // assignment is made.
                if (target.gameObject != null)
                {
                    TargetController.SetTargetNpc(target, npc);
                }

                return true;
            }
            else
            {
                npc.SetPrevTarget(npc.GetCurrentTarget());
            }
            return false;
        }

        /// <summary>
        /// The dictionary is created with the instance, so this normally returns the number of
        /// registered NPCs.
        /// </summary>
        public static int GetNpcCount()
        {
            if (_instance._npcDictionary != null)
            {
                return _instance._npcDictionary.Count;
            }
            return 0;
        }
        public static int GetVarNotPerson()
        {
            return _varNpcCountNotPerson;
        }
        /// <summary>
        /// Counts registered visitors that are neither party persons, compared by reference, nor
        /// special, and caches the count in _varNpcCountNotPerson.
        /// </summary>
        public static int GetOutVisitorsCount()
        {
            if (_instance._npcDictionary != null)
            {
                var npcList = _instance._npcDictionary.Values.ToList();
                var personNpc = _instance._personsNpcDic.Values.ToList();
                var npcExceptCops = npcList.Where(e => personNpc.Contains(e) == false);
                List<NpcBase> list = npcExceptCops.Where(e => e.StatusData.IsVisitor && !e.StatusData.IsSpecial).ToList();
                _varNpcCountNotPerson = list.Count;
                return _varNpcCountNotPerson;
            }
            return 0;

        }
        /// <summary>
        /// Same exclusions as GetOutVisitorsCount, but it counts NPCs whose fee is paid and
        /// overwrites the same cached count.
        /// </summary>
        public static int GetNpcCountFeePayed()
        {
            if (_instance._npcDictionary != null)
            {
                var npcList = _instance._npcDictionary.Values.ToList();
                var personNpc = _instance._personsNpcDic.Values.ToList();
                var npcExceptCops = npcList.Where(e => personNpc.Contains(e) == false);
                List<NpcBase> list = npcExceptCops.Where(e => e.StatusData.isFeePayed && !e.StatusData.IsSpecial).ToList();
                _varNpcCountNotPerson = list.Count;
                return _varNpcCountNotPerson;
            }
            return 0;

        }
        /// <summary>
        /// Counts every registered NPC that is neither a party person nor special, and caches the
        /// count.
        /// </summary>
        public static int GetNpcCountNotPerson()
        {
            if (_instance._npcDictionary != null)
            {
                var npcList = _instance._npcDictionary.Values.ToList();
                var personNpc = _instance._personsNpcDic.Values.ToList();

                var npcExceptCops = npcList.Where(e => personNpc.Contains(e) == false);
                List<NpcBase> list = npcExceptCops.Where(e => !e.StatusData.IsSpecial).ToList();
                _varNpcCountNotPerson = list.Count;
                return _varNpcCountNotPerson;
            }
            return 0;
        }
        public static int GetLiveKillableNpcCount()
        {
            return Instance.NpcCount;
        }

        /// <summary>
        /// Returns a snapshot copy, so callers can loop over it while NPCs are created or
        /// destructed.
        /// </summary>
        public static List<NpcBase> GetNpcList()
        {
            return new List<NpcBase>(_instance._npcDictionary.Values);
        }
        /// <summary>
        /// Runs the tree named by the person's stored behaviour string. Enum.Parse throws when that
        /// string is not a TreeBehE name. Nothing runs when the person has no spawned NPC.
        /// </summary>
        public static void SetPersonNpcBehavior(int id)
        {
            NpcBase personNpc = GetPersonNpc(id);
            PersonData personData = PartyData.GetPersonData(id);
            if (personNpc != null)
            {
                BehaviourController.TreeBehE behaviour = (BehaviourController.TreeBehE)Enum.Parse(typeof(BehaviourController.TreeBehE), personData.behaviour);
                BehaviourController.LoadAndRunTree(personNpc.BaseAiComp, behaviour);
            }
        }
        /// <summary>
        /// Same lookup as the overload above, but the tree to run is passed in.
        /// </summary>
        public static void SetPersonNpcBehavior(int id, BehaviourController.TreeBehE behaviour)
        {
            NpcBase personNpc = GetPersonNpc(id);
            PersonData personData = PartyData.GetPersonData(id);
            if (personNpc != null)
            {
                BehaviourController.TreeBehE behaviourSwitch = behaviour;
                BehaviourController.LoadAndRunTree(personNpc.BaseAiComp, behaviourSwitch);
            }
        }
        /// <summary>
        /// Turns the id into a prefab name through PartyData, then looks that name up in the person
        /// map. The result is null when no NPC is stored for that prefab.
        /// </summary>
        public static NpcBase GetPersonNpc(int id)
        {
            NpcBase returnNpc = null;
            PersonData currentPersonData = PartyData.GetPersonData(id);
            string personKey = currentPersonData.prefab;
            _instance._personsNpcDic.TryGetValue(personKey, out returnNpc);
            return returnNpc;
        }

        /// <summary>
        /// Sets a bool on the person's NpcStatusData by reflection, using the StatusE member name
        /// as the field name. This works only when NpcStatusData has a public field with exactly
        /// that name that accepts a bool; otherwise GetField returns null or SetValue throws.
        /// </summary>
        public static void SetPersonStatus(int id, NpcStatusDataController.StatusE status, bool value)
        {
            NpcBase personNpc = GetPersonNpc(id);
            if (personNpc == null)
                return;

            var type = typeof(NpcStatusData);
            FieldInfo TroubleInfo = type.GetField(status.ToString());

            TroubleInfo.SetValue(personNpc.StatusData, value);
        }
        /// <summary>
        /// Reverse lookup by reference. It finds the prefab key that holds this exact NPC and lets
        /// PartyData turn that key into a person id.
        /// </summary>
        public static int GetPersonId(NpcBase npc)
        {
            string personKey = string.Empty;
            foreach (var p in _instance._personsNpcDic)
            {
                if (p.Value == npc)
                {
                    personKey = p.Key;
                    break;
                }
            }
            return PartyData.GetPersonID(personKey);
        }

        /// <summary>
        /// Marks every dead body that is not yet reported as both reported and covered, and turns
        /// off its colliders. SetAllNpcUnreported skips covered bodies, so it does not undo reports
        /// made here.
        /// </summary>
        public static void SpotAllNpc()
        {
            foreach (NpcBase _npc in _instance._npcDictionary.Values)
            {
                if (_npc.StatusData.IsDead && !_npc.StatusData.IsReportedToCops)
                {
                    _npc.StatusData.IsReportedToCops = true;
                    _npc.StatusData.IsCovered = true;
                    SetCollidersActive(_npc, false);
                }
            }
        }

        /// <summary>
        /// Applies the change only when the target passes CanAddSuspicion, and the return value
        /// says whether it did. A rise that crosses 80 from below stops at 80. Example: 70 plus 30
        /// gives 100, which is capped to 80. The next plus 30 starts at 80, gives 110, and is
        /// clamped to 100 with panic.
        /// </summary>
        public static bool ChangeSuspicionVal(NpcBase target, int value)
        {
            if (NpcStatusDataController.CompareToStatus(target, NpcStatusDataController.StatusE.CanAddSuspicion))
            {
                int tempSuspVal = target.StatusData.SuspVal;
                target.StatusData.SuspVal += value;
                if (tempSuspVal < 80 && target.StatusData.SuspVal > 80)
                {
                    target.StatusData.SuspVal = 80;
                }

                // Reaching 100 from below adds the max-suspicion effect and runs the panic tree
                // once. Later calls that stay at 100 only keep IsPanic set. Any value under 100
                // removes the effect and clears panic.
                if (target.StatusData.SuspVal >= 100)
                {
                    target.StatusData.SuspVal = 100;
                    target.StatusData.IsPanic = true;
                    if (tempSuspVal < 100)
                    {
                        StatusEffectController.AddUnique(target, StatusEffectData.EffectTidE.MaxSuspicious);
                        BehaviourController.LoadAndRunTree(target.BaseAiComp, BehaviourController.TreeBehE.SuspiciousPanicBeh);
                    }
                }
                else
                {
                    StatusEffectController.RemoveInTurn(target, StatusEffectData.EffectTidE.MaxSuspicious);
                    target.StatusData.IsPanic = false;
                }
                // The floor is clamped last, so a large negative change ends at 0 after the panic
                // branch has already cleared IsPanic.
                if (target.StatusData.SuspVal < 0)
                {
                    target.StatusData.SuspVal = 0;
                }

                return true;
            }
            return false;
        }

        public static List<NpcBase> GetSuspListNearPlayer()
        {
            // Uses the player's body-spotting radius, with line-of-sight and the spot checks
            // switched on.
            return GetNearbyNpcList(GetPlayer(), GetPlayer().ParamsData.GetSpotBodiesRadius(), NpcStatusDataController.StatusE.CanAddSuspicion, true, true, 512);
        }

        public static void PointFingerToKiller(NpcBase target, NpcBase killer)
        {
            // Nothing happens when either NPC is null or when the target is a cop.
            if (target == null || killer == null || target.StatusData.IsCop)
            {
                return;
            }
            target.BaseAiComp.StartPointingTask(killer);
        }

        /// <summary>
        /// Looks up by the GameObject's instance id. The result is null for any object whose id is
        /// not a registry key.
        /// </summary>
        public static NpcBase GetNpcFromObject(GameObject npcObj)
        {
            NpcBase fromDict = null;
            _instance._npcDictionary.TryGetValue(npcObj.GetInstanceID(), out fromDict);
            return fromDict;
        }

        /// <summary>
        /// Acts only when the NPC can be arrested, and arresting the player raises chase difficulty
        /// first. Unless the player is already the arrest target, the first living cop runs its
        /// arrest tree. Handcuffs are cleared on every NPC so that only this one carries them, and
        /// the game controller records it as the arrest target.
        /// </summary>
        public void ChangeCopCurrTarget(NpcBase npc)
        {
            if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeArrested))
            {
                if (npc.StatusData.IsPlayer)
                {
                    IncreaseCopChaseDifficulty();
                }
                if (GameController.Instance.PoliceArrestNpc != GetPlayer())
                {
                    if (GetCop() != null)
                    {
                        BehaviourController.LoadAndRunTree(GetCop().BaseAiComp, BehaviourController.TreeBehE.ArrestTargetBeh);
                    }
                    foreach (NpcBase _npc in _instance._npcDictionary.Values)
                    {
                        _npc.StatusData.IsHandcuffs = false;
                    }
                    npc.StatusData.IsHandcuffs = true;
                    GameController.Instance.SetPoliceArrestNpc(npc);
                }
            }
        }

        public static void KillNpc(NpcBase targetNpc)
        {
            if (targetNpc != null)
            {
                targetNpc.Kill();
            }
        }

        /// <summary>
        /// Forces the player's animator into the Stand clip when both the player and the animator
        /// exist.
        /// </summary>
        public static void SwitchPlayerControll(bool state)
        {
            NpcBase player = GetPlayer();
            if (player != null && player.GetNpcCompsData().AnimatorComp != null)
            {
                player.GetNpcCompsData().AnimatorComp.Play(NpcBase.AnimationTypeE.Stand.ToString());
            }
        }

        /// <summary>
        /// Stops at the first NPC whose status matches IsCallingCops.
        /// </summary>
        public static bool IsSomeoneCallingCops()
        {
            bool result = false;
            foreach (NpcBase _npc in _instance._npcDictionary.Values)
            {
                if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.IsCallingCops))
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// True when the position lies on the side the NPC faces: to the right when not flipped, to
        /// the left when flipped. A point at exactly the same x counts as neither side.
        /// </summary>
        public static bool PropperDirection(NpcBase npc, Vector2 position)
        {
            return (position.x > npc.GetNpcCompsData().Clip.transform.position.x && !npc.StatusData.IsFlipped) || (position.x < npc.GetNpcCompsData().Clip.transform.position.x && npc.StatusData.IsFlipped);
        }

        public static void SetNpcAnyTarget(NpcBase npc)
        {
            // Needs at least one target, since the index comes from Random.Range(0, count) and is
            // used directly on the list.
            int targetIndex = UnityEngine.Random.Range(0, TargetController.GetAllTargetsCount());
            TargetMono target = TargetController.GetAllTargets()[targetIndex];
            TargetController.SetTargetNpc(target, npc);
        }

        /// <summary>
        /// The Vector2 cast gives the new target a z of 0. A fresh target is created for every
        /// call.
        /// </summary>
        public static void SetNpcTarget(NpcBase npc, Vector2 postion)
        {
            TargetSpawnerData data = new TargetSpawnerData();
            data.Position = (Vector3)postion;
            TargetMono target = TargetController.CreateTarget(data, false);
            UnityEngine.Debug.Log("create npc target: " + target.gameObject.name);
            TargetController.SetTargetNpc(target, npc);
        }

        /// <summary>
        /// Prefers a random unbusy target. If none is free, it picks a random existing target,
        /// offsets a point from it by 0 to 9 units on x and y (integer Range excludes 10), creates
        /// an event target there, assigns it and forces the speakers to recast. Both paths return
        /// true.
        /// </summary>
        public static bool SetNpcRandomTarget(NpcBase npc)
        {
            List<TargetMono> list = TargetController.GetUnbusyTargetsList();
            if (list.Count > 0)
            {
                TargetMono target1 = list[UnityEngine.Random.Range(0, list.Count)];
                if (target1.gameObject != null)
                {
                    TargetController.SetTargetNpc(target1, npc);
                }
                return true;
            }

            List<TargetMono> list2 = TargetController.GetAllTargets();
            TargetMono target2 = list2[UnityEngine.Random.Range(0, list2.Count)];

            Vector3 spawnPos = new Vector3(target2.transform.position.x + UnityEngine.Random.Range(0, 10), target2.transform.position.y + UnityEngine.Random.Range(0, 10), target2.transform.position.z);
            target2 = TargetController.CreateNewTargetForEvent(spawnPos);
            TargetController.SetTargetNpc(target2, npc);
            UObjectsController.ForceRecastSpeakers();
            return true;
        }

        /// <summary>
        /// Like SetNpcAreaTarget, but the pool holds targets outside the area the NPC is in now.
        /// </summary>
        public static bool SetNpcAnotherAreaTarget(NpcBase npc, bool ignoreLoked = false)
        {
            var area = npc.GetArea();

            List<TargetMono> list;
            if (ignoreLoked)
            {
                list = TargetController.GetUnbusyTargetsList().Where(e => e.Location != area).ToList();
            }
            else
            {
                list = TargetController.GetAllTargets().Where(e => e.Location != area).ToList();
            }

            if (list.Count > 0)
            {
                TargetMono target = list[UnityEngine.Random.Range(0, list.Count)];

                if (target.gameObject != null)
                {
                    TargetController.SetTargetNpc(target, npc);
                }

                return true;
            }
            npc.SetPrevTarget(npc.GetCurrentTarget());
            return false;
        }

        /// <summary>
        /// Two gates apply. With isFlood set, an NPC more than 100 units from the player stays
        /// silent. The frame gate then passes only after filterDelay frames since the last passing
        /// dialog of any NPC. Example: a dialog at frame 500 with filterDelay 30 lets frame 530
        /// through but not 529.
        /// </summary>
        public static void PlayCharDialog(NpcBase npc, string text, bool isFlood, int filterDelay = 0)
        {
            if (npc == null)
            {
                return;
            }
            if (isFlood && GetPlayer() != null && Vector3.Distance(npc.GetReyCastPosition(), GetPlayer().GetReyCastPosition()) > 100)
            {
                return;
            }
            if (Time.frameCount - _instance._dialogFilter >= filterDelay)
            {
                // The frame is stamped before the repeat check, so text that
                // DialogRepeatController rejects still restarts the shared delay.
                _instance._dialogFilter = Time.frameCount;
                if (_instance._dialogRepeatController.MessageCheckDelay(text))
                {
                    npc.GetDialogController().ShowDialogTextAndRemoveOnTimer(text, 60);
                }
            }
        }
        /// <summary>
        /// Applies the same distance and frame gates as PlayCharDialog. Passing only stamps the
        /// shared frame, which also holds back the next PlayCharDialog.
        /// </summary>
        public static void PlaySoundDialog(NpcBase npc, string[] sounds, bool isFlood, int filterDelay = 0, bool loop = false)
        {
            if (npc == null)
            {
                return;
            }
            if (isFlood && GetPlayer() != null && Vector3.Distance(npc.GetReyCastPosition(), GetPlayer().GetReyCastPosition()) > 100)
            {
                return;
            }
            if (Time.frameCount - _instance._dialogFilter >= filterDelay)
            {
                _instance._dialogFilter = Time.frameCount;
            }
        }

        public static bool SetNpcTarget(NpcBase npc, GameObject target, bool ignoreBusy = false, bool ignoreLocked = true, AreaManager.Areas area = AreaManager.Areas.All, int maskRadius = 0)
        {
            // An object that is not a known target gives null, which FilterNpcTarget rejects, so
            // the call returns false.
            TargetMono tar = TargetController.GetTargetFromObject(target);

            if (FilterNpcTarget(tar, npc, ignoreBusy, ignoreLocked, area, maskRadius))
            {
                TargetController.SetTargetNpc(tar, npc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// If the current target passes the filter and carries itemMod, it is kept and true comes
        /// back without a reassignment. Otherwise every labelled target that passes the filter, and
        /// that carries itemMod when one is set, joins the pool, and one is assigned at random.
        /// </summary>
        public static bool SetNpcTarget(NpcBase npc, string label, bool ignoreBusy = false, bool ignoreLocked = true, AreaManager.Areas area = AreaManager.Areas.All, int maskRadius = 0, bool ChekCost = false, NpcStatusDataController.StatusModE itemMod = NpcStatusDataController.StatusModE.None)
        {
            List<TargetMono> list = TargetController.GetTargetListByLabel(label);
            List<TargetMono> pickedTargets = new List<TargetMono>();
            TargetMono currentTarget = npc.GetCurrentTarget();
            // With itemMod None the current target is never kept, so a new random pick is always
            // made from the label list.
            if (FilterNpcTarget(currentTarget, npc, ignoreBusy, ignoreLocked, area, maskRadius))
            {
                if (itemMod != NpcStatusDataController.StatusModE.None && currentTarget.GetItemModList().Contains(itemMod))
                {
                    if (currentTarget.GetItemModList().Contains(NpcStatusDataController.StatusModE.WC))
                    {
                        UnityEngine.Debug.Log("tar.name: " + currentTarget.name + " ignoreBusy: " + ignoreBusy + " isBusy: " + currentTarget.IsBusy);
                    }
                    return true;
                }
            }

            if (list != null)
            {
                foreach (TargetMono tar in list)
                {
                    if (FilterNpcTarget(tar, npc, ignoreBusy, ignoreLocked, area, maskRadius))
                    {
                        bool flag = true;
                        if (itemMod != NpcStatusDataController.StatusModE.None)
                        {
                            if (!tar.GetItemModList().Contains(itemMod))
                            {
                                flag = false;
                            }
                        }
                        if (flag)
                        {
                            pickedTargets.Add(tar);
                        }
                    }
                }
            }
            // False comes back when the label is unknown or no labelled target passes, and the
            // NPC's target is then left unchanged.
            if (pickedTargets.Count > 0)
            {
                TargetController.SetTargetNpc(pickedTargets[UnityEngine.Random.Range(0, pickedTargets.Count)], npc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The pool holds every target that carries the mod, whatever its busy, locked or enabled
        /// state.
        /// </summary>
        public static bool SetNpcTarget(NpcBase npc, NpcStatusDataController.StatusModE mod)
        {
            List<TargetMono> list = new List<TargetMono>();
            foreach (TargetMono tar in TargetController.GetAllTargets())
            {
                if (tar.GetItemModList().Contains(mod))
                {
                    list.Add(tar);
                }
            }

            if (list.Count > 0)
            {
                TargetController.SetTargetNpc(list[UnityEngine.Random.Range(0, list.Count)], npc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in this order: target exists, lies within maskRadius of the NPC when
        /// maskRadius is above 0, is enabled, is not locked unless ignoreLocked, is not busy unless
        /// ignoreBusy, and is in the area unless area is All. Example: maskRadius 20 rejects a free
        /// target 25 units away. ignoreLocked defaults to true.
        /// </summary>
        static bool FilterNpcTarget(TargetMono tar, NpcBase npc, bool ignoreBusy = false, bool ignoreLocked = true, AreaManager.Areas area = AreaManager.Areas.All, int maskRadius = 0)
        {
            if (tar == null)
            {
                return false;
            }
            // The distance uses only the x and y of the two positions.
            if (maskRadius > 0 && Mathf.Abs(Vector2.Distance(npc.GetNpcCompsData().Clip.transform.position, tar.transform.position)) > maskRadius)
            {
                return false;
            }
            if (!tar.isEnabled)
            {
                return false;
            }
            if (tar.Locked && !ignoreLocked)
            {
                return false;
            }
            if (tar.IsBusy && !ignoreBusy)
            {
                return false;
            }
            if (area != AreaManager.Areas.All && tar.Location != area)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches the character controller and the box colliders on or off, each only when it is
        /// present.
        /// </summary>
        public static void SetCollidersActive(NpcBase npc, bool active)
        {
            if (npc != null)
            {
                if (npc.GetNpcCompsData().CharController != null)
                {
                    npc.GetNpcCompsData().CharController.enabled = active;
                }
                if (npc.GetNpcCompsData().BoxColliders != null)
                {
                    npc.GetNpcCompsData().BoxColliders.enabled = active;
                }
            }
        }

        public static NpcBase GetCop()
        {
            // Returns the first cop in list order that is not dead, or null.
            return _instance._copNpcList.FirstOrDefault(e => !NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.IsDead));
        }

        public static NpcBase GetPlayer()
        {
            return _instance._playerNpc;
        }

        /// <summary>
        /// Returns the instance id of the player's clip, or 0 when there is no player or no clip.
        /// </summary>
        public static int GetPlayerId()
        {
            NpcBase player = GetPlayer();
            if (player != null && player.GetNpcCompsData().Clip != null)
            {
                return player.GetNpcCompsData().Clip.GetInstanceID();
            }
            return 0;
        }

        /// <summary>
        /// A negative active status mod comes off the global counters first. Next, NPCs whose AI
        /// sits under this NPC's Face are cleaned up recursively, and the NPC leaves the registry.
        /// AI children under its Clip are then destructed directly. A paid price adds an enjoy
        /// entry; otherwise a mod returned by GetMinLog(-70) records a mood disappointment at the
        /// NPC's grade. The NPC itself is destructed last.
        /// </summary>
        public static void DestructNpc(NpcBase npc)
        {
            if (npc == null)
            {
                return;
            }
            if (npc.StatusData.IsStatusModNegative())
            {
                RemoveStatusMod(npc.StatusData.GetCurrentStatusMod());
            }
            List<NpcBaseAi> listComps = new List<NpcBaseAi>();
            listComps.AddRange(npc.Face.GetComponentsInChildren<NpcBaseAi>());
            // Each nested NPC goes through this same cleanup, including registry removal and
            // status-mod bookkeeping, before its parent is removed.
            listComps.ForEach(e => NpcController.DestructNpc(e.Npc));
            _instance._npcDictionary.Remove(npc.GetinstId());

            NpcBaseAi[] components = npc.GetNpcCompsData().Clip.GetComponentsInChildren<NpcBaseAi>();

            for (int j = 0; j < components.Length; j++)
            {
                if (components[j] != null && components[j].Npc != null)
                {
                    components[j].Npc.Destruct();
                }
            }
            NpcStatusDataController.StatusModE itemMod = npc.StatusData.GetMinLog(-70);
            if (npc.ParamsData.PricePayed > 0)
            {
                CalculationController.incEnjoyList();
            }
            else if (itemMod != NpcStatusDataController.StatusModE.None)
            {
                CalculationController.UpdateDisappointmentList(CalculationController.DisappointmentReasonsE.Mood, npc.ParamsData.CurrentGrade, 1, itemMod);
            }
            npc.Destruct();
        }

        /// <summary>
        /// Destructs every registered NPC, then empties the registry and the person map.
        /// </summary>
        public static void DestroyAllNpc()
        {
            foreach (var n in Instance._npcDictionary)
            {
                n.Value.Destruct();
            }
            _instance._npcDictionary.Clear();

            _instance._personsNpcDic.Clear();
        }

        /// <summary>
        /// Returns the first NPC in dictionary order that the player can pick up and that shows the
        /// pick sign, or null.
        /// </summary>
        public static NpcBase GetBodytoPick()
        {
            NpcBase bodyNpc = null;
            foreach (NpcBase _npc in _instance._npcDictionary.Values)
            {
                if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanBePickedByPlayer) && _npc.StatusData.ShowPickSign)
                {
                    bodyNpc = _npc;
                    break;
                }
            }
            return bodyNpc;
        }

        /// <summary>
        /// Searches a sphere around a point with the 512 layer mask. It keeps non-player NPCs that
        /// match compareStatus and, when asked, have a clear ray (mask 6656) and lie under 15 units
        /// away in x and y. Unlike GetNearbyNpcList, a far NPC has no facing fallback here.
        /// </summary>
        public static List<NpcBase> GetNearList(Vector3 target, float radius, NpcStatusDataController.StatusE compareStatus, bool rayCast, bool processSpot)
        {
            List<NpcBase> nearNpc = new List<NpcBase>();
            Collider[] nearObj = Physics.OverlapSphere(target, radius, 512);
            bool ping = true;
            bool plain = true;
            for (int i = 0; i < nearObj.Length; i++)
            {
                NpcBase npc = GetNpcFromObject(nearObj[i].gameObject);
                if (NpcStatusDataController.CompareToStatus(npc, compareStatus) && !npc.StatusData.IsPlayer)
                {
                    if (rayCast)
                    {
                        ping = RaycastHelper.RaycastPingOneObject(target, npc.GetReyCastPosition(), nearObj[i].transform, 6656);
                    }
                    if (processSpot)
                    {
                        plain = Vector2.Distance(target, npc.GetReyCastPosition()) < 15f;
                    }
                    if (plain)
                    {
                        if (ping)
                        {
                            nearNpc.Add(npc);
                        }
                    }
                }
            }
            return nearNpc;
        }
        /// <summary>
        /// Centred on an NPC, with its own clip skipped, a caller-chosen layer mask and no player
        /// exclusion. It returns an empty list for a null fromNpc.
        /// </summary>
        public static List<NpcBase> GetNearbyNpcList(NpcBase fromNpc, float radius, NpcStatusDataController.StatusE compareStatus, bool rayCast, bool processSpot, int layerIndexData = 512)
        {
            List<NpcBase> nearNpc = new List<NpcBase>();
            if (fromNpc == null)
            {
                return nearNpc;
            }
            Collider[] nearObj = Physics.OverlapSphere(fromNpc.GetNpcCompsData().Clip.transform.position, radius, layerIndexData);
            bool ping = true;
            bool plain = true;
            for (int i = 0; i < nearObj.Length; i++)
            {
                if (GOManager.Equals(fromNpc.GetNpcCompsData().Clip.gameObject, nearObj[i].gameObject))
                {
                    continue;
                }
                NpcBase npc = GetNpcFromObject(nearObj[i].gameObject);
                if (NpcStatusDataController.CompareToStatus(npc, compareStatus))
                {
                    if (rayCast)
                    {
                        ping = RaycastHelper.RaycastPingOneObject(fromNpc.GetReyCastPosition(), npc.GetReyCastPosition(), nearObj[i].transform, 6656);
                    }
                    // With processSpot, an NPC beyond 15 units is still kept when fromNpc is
                    // standing or walking and faces it. In any other clip, or with no current
                    // clip, it is kept outright. Example: an NPC 20 units behind a walking fromNpc
                    // is dropped, but kept while fromNpc plays some other clip.
                    if (processSpot)
                    {
                        plain = Vector2.Distance(fromNpc.GetReyCastPosition(), npc.GetReyCastPosition()) < 15f;
                        if (!plain)
                        {
                            plain = true;
                            if (fromNpc.GetNpcCompsData().AnimatorComp.CurrentClip != null)
                            {
                                if (fromNpc.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Stand.ToString() || fromNpc.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Walk.ToString())
                                {
                                    plain = PropperDirection(fromNpc, npc.GetReyCastPosition());
                                }
                            }
                        }
                    }
                    if (plain)
                    {
                        if (ping)
                        {
                            nearNpc.Add(npc);
                        }
                    }
                }
            }
            return nearNpc;
        }

        /// <summary>
        /// Only bodies that are not covered are reset, so the ones SpotAllNpc marked stay reported.
        /// </summary>
        public void SetAllNpcUnreported()
        {
            foreach (NpcBase _npc in _instance._npcDictionary.Values)
            {
                if (_npc.StatusData.IsDead && _npc.StatusData.IsReportedToCops && !_npc.StatusData.IsCovered)
                {
                    _npc.StatusData.IsReportedToCops = false;
                }
            }
        }

        /// <summary>
        /// Sends every living, non-static, non-stunned merchant to the ItemMerchantFinish tree.
        /// </summary>
        public void TakeItemFromMerchant()
        {
            foreach (NpcBase npc in _instance._npcDictionary.Values)
            {
                if (!npc.StatusData.IsDead && !npc.StatusData.IsStatic && !npc.StatusData.IsStuned && npc.BaseAiComp.IsMerchant())
                {
                    BehaviourController.LoadAndRunTree(npc.BaseAiComp, BehaviourController.TreeBehE.ItemMerchantFinish);
                }
            }
        }

        /// <summary>
        /// max 0 means no limit. Otherwise it takes the first max NPCs in dictionary order that can
        /// see others. A negative max matches neither branch and gives an empty list.
        /// </summary>
        public static List<NpcBase> GetRandomNpcList(int max = 0)
        {
            List<NpcBase> npcs = new List<NpcBase>();
            foreach (NpcBase npc in _instance._npcDictionary.Values)
            {
                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanSeeOtherNpc))
                {
                    if ((max > 0 && npcs.Count < max) || max == 0)
                    {
                        npcs.Add(npc);
                    }
                }
            }
            return npcs;
        }

        /// <summary>
        /// Keeps NPCs that can see others and whose clip name starts with namePart.
        /// </summary>
        public static List<NpcBase> GetNpcListByNamePart(string namePart)
        {
            List<NpcBase> npcs = new List<NpcBase>();
            foreach (NpcBase npc in _instance._npcDictionary.Values)
            {
                bool see = NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanSeeOtherNpc);
                if (see && npc.ClipNameStartsWith(namePart))
                {
                    npcs.Add(npc);
                }
            }
            return npcs;
        }


        /// <summary>
        /// Only fee-paying NPCs react. Uobjects on the 256 layer mask within radius are recorded
        /// with their active mods, keyed by clip instance id.
        /// </summary>
        public static void ReactToUobjectsStats(NpcBase npc, float radius)
        {
            if (!npc.StatusData.isFeePayed)
            {
                return;
            }

            Collider[] colliders = Physics.OverlapSphere(npc.GetReyCastPosition(), radius, 256);
            for (int i = 0; i < colliders.Length; i++)
            {
                UObjectBase uObjectFromObject = UObjectsController.GetUObjFromObject(colliders[i].gameObject);
                if (uObjectFromObject == null)
                {
                    continue;
                }
                // The cutoff counts collider indexes, not recorded uobjects, so only colliders at
                // indexes 0 to 14 can be recorded even when earlier ones were not uobjects.
                if (i >= 15)
                {
                    break;
                }
                npc.StatusData.AddSpotedUobjStatusDict(uObjectFromObject.Clip.GetInstanceID(), uObjectFromObject.GetAllModActiveList());
            }
        }

        /// <summary>
        /// Moves the NPC to whichever of Teleport1 and Teleport2 is farther from it, and to
        /// Teleport1 on a tie. Example: 5 units from Teleport1 and 30 from Teleport2 sends it to
        /// Teleport2.
        /// </summary>
        public static void TeleportNpc(NpcBaseAi ai)
        {
            TargetMono teleA = TargetController.GetTargetByLabel("Teleport1");
            TargetMono teleB = TargetController.GetTargetByLabel("Teleport2");

            float distA = Vector2.Distance(ai.Npc.GetNpcCompsData().Clip.transform.position, teleA.transform.position);
            float distB = Vector2.Distance(ai.Npc.GetNpcCompsData().Clip.transform.position, teleB.transform.position);

            if (distB > distA)
            {
                ai.Npc.GetNpcCompsData().Clip.transform.position = teleB.transform.position;
            }
            else
            {
                ai.Npc.GetNpcCompsData().Clip.transform.position = teleA.transform.position;
            }
        }
        /// <summary>
        /// Counts NPCs whose joyfulness is strictly above fulness, so an NPC equal to it is not
        /// counted.
        /// </summary>
        public static int GetJoyFulnessCount(int fulness)
        {
            int joyCount = 0;
            foreach (var npc in _instance._npcDictionary)
            {
                if (fulness < npc.Value.GetNpcMoodDataController().GetJoyfulness())
                {
                    joyCount++;
                }
            }
            return joyCount;
        }
    }
}
