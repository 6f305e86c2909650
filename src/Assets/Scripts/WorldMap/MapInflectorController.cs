/*
 * A singleton pool of crowd inflectors on the world map. Init builds the pool under the
 * InflectorContainer object. Depending on PreloadMode, it then restores saved inflectors, spawns
 * the current day's inflector, or does both. After that it steps every busy inflector and saves to
 * player data. CreateInflector takes the first free inflector and ReturnToPool gives one back.
 * UpdateInflectorSteps zeroes all zone crowd counts before stepping, so counts added during that
 * pass start from zero. Destruct empties both lists, so Init must run again before the pool is
 * used.
 */
namespace Assets.Scripts.WorldMap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core;
    using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
    using UnityEngine;
    using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

    public class MapInflectorController
    {
        /// <summary>
        /// Chooses what Init places on the map: saved inflectors, a new one from the current day's
        /// data, or both.
        /// </summary>
        public enum PreloadModeE
        {
            OnlyLoad,
            OnlyCreateNew,
            LoadAndCreateNew
        }

        private const int INFL_POOL_CNT = 50;

        private List<MapCrowdInflector> _inflectorsList = new List<MapCrowdInflector>();
        private List<MapCrowdInflector> _freeInflectorsList = new List<MapCrowdInflector>();

        public PreloadModeE PreloadMode = PreloadModeE.OnlyCreateNew;

        //crowd
        private GameObject _inflContainer;

        private static MapInflectorController _instance = new MapInflectorController();

        public static MapInflectorController Instance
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
            _instance._inflContainer = GameObjectManager.GOManager.GetChildByName(mapGO, "InflectorContainer");

            // The loop uses <=, so it runs INFL_POOL_CNT + 1 times and the pool holds 51
            // inflectors.
            for (var i = 0; i <= INFL_POOL_CNT; ++i)
            {
                var inr = new MapCrowdInflector();
                inr.Init(new GameObject("Inflector"));

                GameObjectManager.GOManager.SetParent(Instance._inflContainer, inr.GetClip());
                // Each pooled inflector stays hidden until CreateInflector activates it.
                inr.GetClip().SetActive(false);

                _instance._inflectorsList.Add(inr);
                _instance._freeInflectorsList.Add(inr);
            }

            if (Instance.PreloadMode == PreloadModeE.OnlyLoad || Instance.PreloadMode == PreloadModeE.LoadAndCreateNew)
            {
                LoadSavedInflectors();
            }

            if (Instance.PreloadMode == PreloadModeE.OnlyCreateNew || Instance.PreloadMode == PreloadModeE.LoadAndCreateNew)
            {
                // A zero crowdSpawnTid skips spawning. A day's new inflector gets a fresh seed and
                // is not marked preloaded.
                if (CalendarDataController.GetCurrentDayData().crowdSpawnTid != 0)
                {
                    CreateInflector(PartyData.GetInflectorData(CalendarDataController.GetCurrentDayData().crowdSpawnTid), true);
                }
            }

            UpdateInflectorSteps();

            PlayerDataController.GetPlayerData().SaveInflectors();
            PlayerDataController.SavePlayerData();
        }

        public static void LoadSavedInflectors()
        {
            var saveInflList = PlayerDataController.GetPlayerData().GetSavedInflectors();
            foreach (var infl in saveInflList)
            {
                // Saved inflectors keep their stored seed and are marked preloaded, and
                // UpdateInflectorSteps passes that flag to ProcessStep.
                CreateInflector(infl, false, true);
            }
        }

        public static List<MapCrowdInflector> GetActiveInflectors()
        {
            // The full list holds every pooled inflector, free or not, so busy state filters out
            // the active ones.
            return Instance._inflectorsList.Where(e => e.IsBusy()).ToList();
        }

        public static void UpdateInflectorSteps()
        {
            MapZoneController.ClearZonesCrowdPoints();
            Instance._inflectorsList.ForEach(
            (e) =>
            {
                if (e.IsBusy())
                {
                    e.ProcessStep(e.IsPreloaded);
                }
            });
        }

        public static void ReturnToPool(MapCrowdInflector inflector)
        {
            // The Contains check stops a repeated return from adding the same inflector to the
            // free list twice.
            if (!Instance._freeInflectorsList.Contains(inflector))
            {
                Instance._freeInflectorsList.Add(inflector);
                inflector.GetClip().SetActive(false);
            }
        }

        public static void CreateInflector(MapInflectorData data, bool randomizeSeed, bool isPreloaded = false)
        {
            if (data == null)
            {
                return;
            }

            // With no free inflector, FirstOrDefault gives null, Remove(null) changes nothing, and
            // the data is not shown.
            var freeInfl = Instance._freeInflectorsList.FirstOrDefault();
            Instance._freeInflectorsList.Remove(freeInfl);

            if (randomizeSeed)
            {
                // Writes into the caller's data object. TickCount is milliseconds since system
                // start, so two spawns within the same millisecond share a seed.
                data.Seed = Environment.TickCount;
            }

            if (freeInfl != null)
            {
                // Only StartPosition[0] and [1] are used as x and y, and z becomes 0.
                freeInfl.GetClip().transform.position = new Vector3(data.StartPosition[0], data.StartPosition[1]);
                freeInfl.SetData(data);
                freeInfl.GetClip().SetActive(true);
                freeInfl.IsPreloaded = isPreloaded;
            }
        }

        public static void Destruct()
        {
            // The static instance survives, so a later Init refills these same lists.
            Instance._inflectorsList.ForEach((e) => { e.Destruct(); });
            Instance._inflectorsList.Clear();
            Instance._freeInflectorsList.Clear();

            Instance._inflContainer = null;
        }
    }
}
