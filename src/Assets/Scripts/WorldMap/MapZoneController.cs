/*
 * A singleton registry of map zones, built from the children of the MapZones object. Each zone is
 * keyed by its GameObject instance id, which lets a collider hit be turned back into its zone.
 * Init hides each zone as it registers it. ClearZonesCrowdPoints zeroes all counts, and Destruct
 * tears every zone down.
 */
namespace Assets.Scripts.WorldMap
{
    using System.Collections.Generic;
    using Assets.Scripts.Core;
    using UnityEngine;
    using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

    public class MapZoneController
    {
        //woprld map blocks arbitrary shape
        private Dictionary<int, MapZone> _mapZonesDict = new Dictionary<int, MapZone>();
        private static MapZoneController _instance = new MapZoneController();

        public static MapZoneController Instance
        {
            get
            {
                return _instance;
            }
        }

        public static void Init()
        {
            var worldMapGO = GameObject.FindGameObjectWithTag("WorldMap");
            var mapGO = GameObjectManager.GOManager.GetChildByName(worldMapGO, "Map");
            var mapZonesGO = GameObjectManager.GOManager.GetChildByName(mapGO, "MapZones");

            // Clearing first lets Init run again without Add throwing on duplicate keys.
            Instance._mapZonesDict.Clear();

            foreach (Transform tr in mapZonesGO.transform)
            {
                var inst = new MapZone(tr.gameObject);
                inst.HideZone();
                Instance._mapZonesDict.Add(tr.gameObject.GetInstanceID(), inst);
            }
        }
        public static void ClearZonesCrowdPoints()
        {
            foreach (var pair in Instance._mapZonesDict)
            {
                pair.Value.ClearCrowdValues();
            }
        }
        /// <summary>
        /// Returns null for an id that is not registered, such as a collider belonging to another
        /// object.
        /// </summary>
        public static MapZone GetMapZoneById(int id)
        {
            MapZone mapZone = null;
            Instance._mapZonesDict.TryGetValue(id, out mapZone);
            return mapZone;
        }

        public static List<MapZone> GetMapZonesList()
        {
            // A new list on each call, so callers can change it without touching the registry; the
            // zones themselves are shared.
            return new List<MapZone>(Instance._mapZonesDict.Values);
        }

        /// <summary>
        /// Zones are destructed before the dictionary is emptied, since clearing first would leave
        /// nothing to iterate.
        /// </summary>
        public static void Destruct()
        {
            foreach (var item in Instance._mapZonesDict)
            {
                item.Value.Destruct();
            }

            Instance._mapZonesDict.Clear();
        }
    }
}
