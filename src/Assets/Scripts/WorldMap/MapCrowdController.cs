/*
 * Builds a fixed pool of crowd-point objects once, under the map's CrowdContainer, then lends them
 * out and takes them back through static methods that all work on the one shared instance. Init
 * must run before GetFreePoint has anything to give. Destruct tears down every point and empties
 * both lists, so Init is needed again before further use.
 */
namespace Assets.Scripts.WorldMap
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

    /// <summary>
    /// Singleton pool of the crowd points that the inflectors scatter over the map.
    /// </summary>
    public class MapCrowdController
    {
        /// <summary>
        /// The pool never grows: once all 300 points are lent out, GetFreePoint yields null and
        /// callers stop placing points.
        /// </summary>
        private const int POINTS_POOL_CNT = 300;

        /// <summary>
        /// Every point created, kept so Destruct reaches lent points as well as idle ones.
        /// </summary>
        private List<MapCrowdPoint> _pointsList = new List<MapCrowdPoint>();
        private List<MapCrowdPoint> _freePointsList = new List<MapCrowdPoint>();

        private static MapCrowdController _instance = new MapCrowdController();

        public static MapCrowdController Instance
        {
            get
            {
                return _instance;
            }
        }

        public static void Init()
        {
            GameObject worldMapGO = GameObject.FindGameObjectWithTag("WorldMap");
            GameObject mapGO = GameObjectManager.GOManager.GetChildByName(worldMapGO, "Map");
            GameObject crowdContainer = GameObjectManager.GOManager.GetChildByName(mapGO, "CrowdContainer");

            for (var i = 0; i < POINTS_POOL_CNT; ++i)
            {
                var point = new MapCrowdPoint();
                point.Init(GameObjectManager.GOManager.LoadFromResources("WorldMap/wmCrowdPoint", crowdContainer), i);
                _instance._pointsList.Add(point);
                _instance._freePointsList.Add(point);
            }
        }

        /// <summary>
        /// Takes an idle point out of the pool, or null when every point is in use.
        /// </summary>
        public static MapCrowdPoint GetFreePoint()
        {
            var point = _instance._freePointsList.FirstOrDefault();
            // With an empty pool this removes null, which changes nothing, and the caller gets
            // null.
            _instance._freePointsList.Remove(point);
            return point;
        }

        public static void ReturnToPool(MapCrowdPoint point)
        {
            // The check keeps a point handed back twice from being lent to two crowds at once.
            if (!_instance._freePointsList.Contains(point))
            {
                _instance._freePointsList.Add(point);
            }
        }

        public static void Destruct()
        {
            _instance._pointsList.ForEach(e => e.Destruct());
            _instance._pointsList.Clear();
            _instance._freePointsList.Clear();
        }
    }
}
