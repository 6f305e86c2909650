/*
 * Keeps the level's vehicle routes and the vehicles launched on them. Spawners register routes
 * through CreateNpcVehicle, which ignores null and repeated entries. A drive-in picks the first
 * registered route of the wanted AI type or subtype that has a free waypoint. Launch then loads
 * the prefab under the route's parent, records the waypoint on the route, and attaches and tracks
 * an NpcVehicleBaseAi. Init destroys the tracked vehicles before forgetting the routes.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Controllers.UObjects
{
    /// <summary>
    /// The level's vehicle routes (registered by the vehicle spawners) and the vehicles driving
    /// them. A drive-in takes a free route of the wanted kind, or gives null when there is none.
    /// </summary>
    public class NpcVehicleController
    {
        private static readonly NpcVehicleController _instance = new NpcVehicleController();
        /// <summary>
        /// Registration order decides which matching route a drive-in takes.
        /// </summary>
        private readonly List<NpcVehicleData> _routes = new List<NpcVehicleData>();
        /// <summary>
        /// May hold destroyed objects, so lookups here skip entries that compare equal to null.
        /// </summary>
        private readonly List<NpcVehicleBaseAi> _vehicles = new List<NpcVehicleBaseAi>();

        public static NpcVehicleController Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            DestroyAllUObject();
            _routes.Clear();
        }

        public void CreateNpcVehicle(NpcVehicleData data)
        {
            if (data != null && !_routes.Contains(data))
                _routes.Add(data);
        }

        public NpcVehicleBaseAi DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE type, NpcSpawnerData data, string vehicleName)
        {
            // Wraps the single spawner data in a one-element array.
            return DriveInNpcVehicle(type, new[] { data }, vehicleName);
        }

        public NpcVehicleBaseAi DriveInNpcVehicle(NpcVehicleBaseAi.VehicleAiTypeE type, NpcSpawnerData[] data, string vehicleName)
        {
            // Routes of other types are passed over even when they are free. If every matching
            // waypoint is busy, the result is null and nothing is loaded.
            NpcVehicleData route = _routes.Find(e => e.NpcVehicleAiType == type && FreeWaypoint(e) != null);
            if (route == null)
                return null;
            // The caller names the prefab here. The subtype variant uses the route's ObjPath
            // instead.
            return Launch(route, vehicleName, default(NpcVehicleBaseAi.VehicleAiSubTypeE), data, null, null);
        }

        public NpcVehicleBaseAi DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE subType, List<NpcAiController.NpcAiTypeE> npcTypes, string npcPath = "")
        {
            // Matches when the subtype appears anywhere in the route's subtype list.
            NpcVehicleData route = _routes.Find(e => e.NpcVehicleAiSubTypeList.Contains(subType) && FreeWaypoint(e) != null);
            if (route == null)
                return null;
            // A null npcTypes list throws at ToArray.
            return Launch(route, route.ObjPath, subType, null, npcTypes.ToArray(), npcPath);
        }

        public bool CheckIfPoliceIsOnTheWay()
        {
            // Police vehicles that have arrived or were destroyed do not count.
            return _vehicles.Exists(e => e != null && e.SubType == NpcVehicleBaseAi.VehicleAiSubTypeE.Police && !e.IsArrived());
        }

        public void DestroyAllUObject()
        {
            _vehicles.ForEach(e => { if (e != null) e.Destruct(); });
            _vehicles.Clear();
        }

        public void RemoveVehicle(NpcVehicleBaseAi vehicle)
        {
            _vehicles.Remove(vehicle);
            vehicle.Destruct();
        }

        private static NpcVehicleWaypoint FreeWaypoint(NpcVehicleData route)
        {
            // Returns the first non-null waypoint that is not busy, or null.
            return route.VehicleWaypointList.Find(e => e != null && !e.IsBusy);
        }

        private NpcVehicleBaseAi Launch(NpcVehicleData route, string vehicleName, NpcVehicleBaseAi.VehicleAiSubTypeE subType, NpcSpawnerData[] data, NpcAiController.NpcAiTypeE[] npcTypes, string npcPath)
        {
            GameObject clip = GOManager.LoadFromResources("Vehicles/" + vehicleName, route.Parent);
            // When the prefab is missing, the route is left unchanged and nothing is tracked.
            if (clip == null)
                return null;
            // Looked up again after loading, and stored as the route's current waypoint before the
            // vehicle is initialised on it.
            NpcVehicleWaypoint waypoint = FreeWaypoint(route);
            route.CurrnetWayPoint = waypoint;
            NpcVehicleBaseAi vehicle = clip.AddComponent<NpcVehicleBaseAi>();
            vehicle.Init(waypoint, subType, data, npcTypes, npcPath);
            _vehicles.Add(vehicle);
            return vehicle;
        }
    }
}
