/*
 * Keeps one registry of the level's target nodes, which live under the A* object's room-node
 * container, and answers queries about them for NPCs. Init must run first: it resolves the
 * container and the AstarPath component, loads the list from the container's children and
 * registers RescanAstarHandler with the frame creator. Creating, removing, enabling, disabling and
 * masking targets edit the list or the node state. Several of these set the static needRescanAstar
 * flag instead of scanning at once, so a batch of changes costs one Scan when the handler next
 * runs. Queries filter the same list by name, area, and busy, locked and enabled state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static Assets.Scripts.Controllers.Game.AreaManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Pathfinding;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Controllers.Npc
{
    public class TargetController
    {
        /// <summary>
        /// Created eagerly, and every public member is static and works through this one instance;
        /// the container and A* fields stay null until Init runs.
        /// </summary>
        private readonly static TargetController _instance = new TargetController();
        private List<TargetMono> _targetsList = new List<TargetMono>();
        private GameObject _targetsContainer;
        private AstarPath _astarPath;
        /// <summary>
        /// Pending-rescan flag, set by the change methods and cleared by RescanAstarHandler just
        /// before it scans, so many changes between handler calls lead to a single Scan.
        /// </summary>
        private static bool needRescanAstar;
        private TargetMono _targetSample;

        public static TargetController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Needs the hierarchy AssetRoot &gt; Level &gt; Astar, with a RoomNodesParent child and an
        /// AstarPath component on Astar; the members that touch the container or the path depend on
        /// this having run.
        /// </summary>
        public static void Init()
        {
            GameObject assetRoot = GameObject.Find("AssetRoot");
            GameObject level = GameObjectManager.GOManager.GetChildByName(assetRoot, "Level");
            GameObject astar = GameObjectManager.GOManager.GetChildByName(level, "Astar");

            _instance._targetsContainer = GameObjectManager.GOManager.GetChildByName(astar, "RoomNodesParent");
            _instance._astarPath = astar.GetComponent<AstarPath>();

            // Loads the list before the rescan handler is registered, so queries made right after
            // Init already see the scene's targets.
            RefreshTargets();
            // The handler is registered whether or not a rescan is pending at this moment.
            FrameManager.FrameCreator.AddNormal(RescanAstarHandler, 0f, false);
        }

        /// <summary>
        /// Scans at once and leaves the pending flag as it is; NeedRescanAstar defers the scan to
        /// the handler instead.
        /// </summary>
        public static void RescanAstar()
        {
            _instance._astarPath.Scan(null);
        }

        /// <summary>
        /// No duplicate check, so adding a target twice lists it twice and GetTargetByLabel becomes
        /// twice as likely to pick it.
        /// </summary>
        public static void AddTarget(TargetMono target)
        {
            if (target == null)
            {
                return;
            }
            _instance._targetsList.Add(target);
        }

        /// <summary>
        /// Loads the prefab at "Targets/" + data.Path, lists it, applies the spawner data, then
        /// optionally renames it. With processName the per-NameType counter in the workshop cache
        /// advances: the first target of a type stores 1 and keeps data.Name, the next becomes
        /// "&lt;NameType&gt; 2", then "&lt;NameType&gt; 3". FrameCreated is stamped with the
        /// current frame, and no rescan is requested.
        /// </summary>
        public static TargetMono CreateTarget(TargetSpawnerData data, bool processName = false)
        {
            TargetMono target = GameObjectManager.GOManager.LoadFromResources("Targets/" + data.Path).GetComponent<TargetMono>();
            _instance._targetsList.Add(target);
            SpawnerConverterController.ApplyTargetSpawnerData(data, target);

            string label = data.Name;
            if (processName)
            {
                if (WorkshopController.Instance.NodeCacheDict.ContainsKey(data.NameType))
                {
                    WorkshopController.Instance.NodeCacheDict[data.NameType]++;
                    label = data.NameType + " " + WorkshopController.Instance.NodeCacheDict[data.NameType];
                }
                else
                {
                    WorkshopController.Instance.NodeCacheDict.Add(data.NameType, 1);
                }
                target.GetTargetSpawnerData().Name = label;
                target.SetLabel(label);
            }
            target.GetTargetSpawnerData().FrameCreated = Time.frameCount;

            // The data's position is a world one, so the target keeps it under the container.
            GameObjectManager.GOManager.SetParent(_instance._targetsContainer, target.gameObject, false);
            
            return target;
        }

        /// <summary>
        /// Frees the NPC's current target before binding both sides, so the NPC holds one target at
        /// a time; a null target leaves its current target untouched.
        /// </summary>
        public static void SetTargetNpc(TargetMono target, NpcBase npc)
        {
            if (target != null)
            {
                ReleaseTarget(npc, npc.GetCurrentTarget());
                npc.SetPathTarget(target);
                target.SetNpc(npc);
            }
        }

        /// <summary>
        /// Yields null when the object carries no TargetMono component.
        /// </summary>
        public static TargetMono GetTargetFromObject(GameObject obj)
        {
            TargetMono target = obj.GetComponent<TargetMono>();
            return target;
        }

        /// <summary>
        /// Получение одной цели по название
        /// </summary>
        /// <param name="label">Название созданной цели</param>
        /// <returns>Возвращает цель по названию</returns>
        public static TargetMono GetTargetByLabel(string label)
        {
            // Matches the GameObject name exactly, then picks one match at random. Random.Range
            // with int bounds excludes the maximum, so with 3 matches the index is 0, 1 or 2; with
            // none the result is null.
            List<TargetMono> targets = new List<TargetMono>();
            foreach (TargetMono target in _instance._targetsList)
            {
                if (target.name == label)
                {
                    targets.Add(target);
                }
            }

            if (targets.Count == 0)
            {
                return null;
            }
            return targets[UnityEngine.Random.Range(0, targets.Count)];
        }

        /// <summary>
        /// Получение цеелй по назнаию
        /// </summary>
        /// <param name="label"></param>
        /// <returns>Цели с назвадием label</returns>
        public static List<TargetMono> GetTargetListByLabel(string label)
        {
            List<TargetMono> targets = new List<TargetMono>();
            foreach (TargetMono target in _instance._targetsList)
            {
                if (target != null)
                {
                    // Substring match on the object name or on the behaviour tree's string form,
                    // so "Bar" also matches "Bar 2" and "Bartender".
                    if (target.name.Contains(label) || (target.BehTree != null && target.BehTree.ToString().Contains(label)))
                    {
                        targets.Add(target);
                    }
                }
            }

            // Gives null rather than an empty list when nothing matches, so callers must check
            // before iterating.
            return targets.Count == 0 ? null : targets;
        }

        public static void RemoveTarget(TargetMono target, bool needRescan = true)
        {
            // target == null uses Unity's equality, which also treats a destroyed component as
            // null.
            if (target == null || !target.gameObject)
            {
                return;
            }
            RemoveTarget(target.gameObject, needRescan);
        }

        public static void RemoveTarget(GameObject obj, bool needRescan = true)
        {
            if (obj == null || _instance == null || _instance._targetsList.Count == 0)
            {
                return;
            }

            // Matches by instance ID and removes only the first matching entry; for an object that
            // is not listed, nothing is destructed and no rescan is requested.
            TargetMono target = _instance._targetsList.FirstOrDefault(tar => tar.gameObject.GetInstanceID() == obj.GetInstanceID());

            if (target != null)
            {
                _instance._targetsList.Remove(target);
                target.Destruct();
                // ORs rather than assigns, so a removal with needRescan false keeps a rescan that
                // was already pending.
                needRescanAstar |= needRescan;
            }
        }

        public static void ReleaseTarget(NpcBase npc, TargetMono target)
        {
            if (target != null && npc != null)
            {
                target.ReleaseNpc(npc);
            }
        }

        /// <summary>
        /// Удаление всех ацелей с опредлённым названием
        /// </summary>
        /// <param name="label"></param>
        public static void RemoveTarget(string label)
        {
            // Iterates a copy because removing from the list while enumerating it would throw
            // InvalidOperationException. Removes every exact name match and requests a rescan even
            // when nothing matched.
            foreach (TargetMono target in _instance._targetsList.ToList())
            {
                if (target.name == label)
                {
                    _instance._targetsList.Remove(target);
                    target.Destruct();
                }
            }
            needRescanAstar = true;
        }

        public static void RefreshTargets()
        {
            // Clearing before reassigning empties the old list object too, so a list taken earlier
            // from GetAllTargets becomes empty. GetComponentsInChildren without includeInactive
            // skips inactive objects.
            _instance._targetsList.Clear();
            _instance._targetsList = _instance._targetsContainer.GetComponentsInChildren<TargetMono>().ToList();
        }

        #region Getter

        public static int GetAllTargetsCount()
        {
            return _instance._targetsList.Count;
        }

        public static int GetOpenTargetsCount()
        {
            int count = 0;
            foreach (TargetMono target in _instance._targetsList)
            {
                // Open means not busy, not locked and enabled; GetUnbusyTargetsList applies the
                // same test.
                if (!target.IsBusy && !target.Locked && target.isEnabled)
                {
                    count++;
                }
            }
            return count;
        }

        public static List<TargetMono> GetAllTargets()
        {
            // Returns the live list rather than a copy, so edits by the caller change the
            // registry; after RefreshTargets the old reference is empty.
            return _instance._targetsList;
        }
        
        /// <summary>
        /// место активации телепорта, назначением из areaID
        /// </summary>
        /// <param name="teleportDestination"></param>
        /// <returns></returns>
        public static TargetMono GetTeleportFromThisArea(Areas teleportDestination)
        {
            // Compares the string forms of the node's Location and the given area, and takes the
            // first such node that has a TeleportDestination; null when none qualifies.
            return _instance._targetsList.FirstOrDefault(node => node.TeleportDestination != null && node.Location.ToString() == teleportDestination.ToString());
        }
        #endregion
        #region Lock/Unlock
        /// <summary>
        /// Lock and unlock change only Locked, which the open and unbusy queries filter on; neither
        /// requests a rescan, unlike the enable, disable and mask methods.
        /// </summary>
        public static void LockAreaNodes(params Areas[] loc)
        {
            foreach (TargetMono node in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                node.Locked = true;
            }
        }

        public static void UnlockAreaNodes(params Areas[] loc)
        {
            foreach (TargetMono node in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                node.Locked = false;
            }
        }

        public static void DisableTargets(params TargetMono[] targets)
        {
            // Acts on the given targets whether or not they are in the list, and requests one
            // rescan for the whole batch.
            List<TargetMono> elements = targets.ToList();
            elements.ForEach(e => e.SetActive(false));
            needRescanAstar = true;
        }

        public static void EnableTargets(params TargetMono[] targets)
        {
            List<TargetMono> elements = targets.ToList();
            elements.ForEach(e => e.SetActive(true));
            needRescanAstar = true;
        }

        public static void DisableAreaNodes(params Areas[] loc)
        {
            // Area matching checks the params array, so a call with no areas changes no node but
            // still requests a rescan.
            foreach (TargetMono node in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                node.SetActive(false);
            }
            needRescanAstar = true;
        }

        public static void EnableAreaNodes(params Areas[] loc)
        {
            foreach (TargetMono node in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                node.SetActive(true);
            }
            needRescanAstar = true;
        }

        public static void MaskedAreaNodes(params Areas[] loc)
        {
            foreach (TargetMono node in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                node.Masked(true);
            }
            needRescanAstar = true;
        }
        #endregion

        /// <summary>
        /// Unlike RemoveTarget, this removes the given reference directly and requests no rescan.
        /// </summary>
        public static void DestructTarget(TargetMono target)
        {
            if (target == null)
            {
                return;
            }
            _instance._targetsList.Remove(target);
            target.Destruct();
        }

        public static void DestroyAllTarget()
        {
            // Destructs every listed target and then empties the list, without requesting a
            // rescan.
            _instance._targetsList.ForEach(e => e.Destruct());
            _instance._targetsList.Clear();
        }

        public static List<TargetMono> GetUnbusyTargetsList()
        {
            List<TargetMono> targets = new List<TargetMono>();
            foreach (TargetMono target in _instance._targetsList)
            {
                if (!target.IsBusy && !target.Locked && target.isEnabled)
                {
                    targets.Add(target);
                }
            }
            return targets;
        }

        /// <summary>
        /// Возвращает не занятые точки из определённых (указаных) списков локаций, например: Lab-Lat-Hall
        /// </summary>
        /// <param name="areas"></param>
        /// <returns></returns>
        public static List<TargetMono> GetUnbusyTargetsList(params Areas[] areas)
        {
            // Same open test as GetOpenTargetsCount, then keeps only targets whose Location is
            // among areas; with no areas the result is empty.
            return _instance._targetsList.Where(target => !target.IsBusy && !target.Locked && target.isEnabled).Where(target => areas.Contains(target.Location)).ToList();
        }

        public static void RescanAstarHandler()
        {
            if (needRescanAstar)
            {
                // The flag is cleared before scanning, so one pending request leads to exactly one
                // Scan.
                needRescanAstar = false;
                RescanAstar();
            }
        }

        public static void NeedRescanAstar()
        {
            needRescanAstar = true;
        }

        /// <summary>
        /// Возвращает список целей с правильными рэйкаст линиями из определённой точки в определённом радиусе.
        /// </summary>
        /// <param name="target">Положение разменителя цели</param>
        /// <param name="radius">Радиус разменителя цели</param>
        /// <returns></returns>
        public static List<TargetMono> GetNodesListNearTargetPoint(Vector3 target, float radius)
        {
            List<TargetMono> result = new List<TargetMono>();
            // Gathers colliders within radius on layer mask 16384, then keeps each TargetMono that
            // RaycastPingOneObject reaches from the centre using the same mask. Gives an empty
            // list, never null, when nothing qualifies.
            Collider[] overlapObj = Physics.OverlapSphere(target, radius, 16384);
            for (int i = 0; i < overlapObj.Length; i++)
            {
                TargetMono targetMono = GetTargetFromObject(overlapObj[i].gameObject);
                
                if (RaycastHelper.RaycastPingOneObject(target, targetMono.transform.position, overlapObj[i].transform, 16384))
                {
                    result.Add(targetMono);
                }
            }

            return result;
        }

        public static TargetMono CreateNewTargetForEvent(Vector3 pos)
        {
            // Only Position is set and the other spawner fields keep their defaults; the name is
            // not processed.
            TargetSpawnerData data = new TargetSpawnerData();
            data.Position = pos;
            // CreateTarget already lists the target.
            TargetMono target = CreateTarget(data, false);

            return target;
        }
    }
}
