/*
 * Each frame moves a vehicle through three phases that only go forward. It drives to the
 * waypoint's arrival point and lets its passengers out on the frame it arrives. It then waits for
 * its drive-out condition, drives to the leave point, and hands itself to NpcVehicleController for
 * removal. Init must run before the first Update, since every phase reads _waypoint. The waypoint
 * is marked busy in Init and freed in Destruct. The list of spawned characters feeds the
 * OnAllSpawnedNpcNull condition.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// A vehicle on its route: it drives from the waypoint's start to its arrival point, lets its
    /// passengers out there, waits for its drive-out condition and leaves by the leave point,
    /// where it is removed. Distances are covered at Speed units per 1/60 s.
    /// </summary>
    public class NpcVehicleBaseAi : MonoBehaviour
    {
        public enum VehicleAiTypeE
        {
            NpcVehicleTemplate2,
            NpcVehicleTemplate3,
            NpcVehicleFlyingTemplate
        }

        public enum VehicleAiSubTypeE
        {
            Police,
            Doctor,
            SWAT,
            Fireman,
            SpecialAgent,
            PestControl,
            PlayerBodyguard,
            GoGoGirls,
            Racer,
            Biker,
            SimpleGirls,
            BodyBilders,
            Bear,
            Merchant,
            KillerSoldier,
            PizzaMan,
            Carnaval,
            Thief,
            Aliens
        }

        public enum DriveOutConditionE
        {
            ImmediatleyAfterSpawn,
            OnTimer,
            OnAllSpawnedNpcNull
        }

        private enum PhaseE { DriveIn, Parked, DriveOut }

        /// <summary>
        /// At 60 fps, a Speed of 3 moves 3 units per frame; at 30 fps it moves 6 units per frame.
        /// </summary>
        public float Speed = 3f;
        public VehicleAiSubTypeE SubType;

        private NpcVehicleWaypoint _waypoint;
        private NpcSpawnerData[] _passengers;
        private NpcAiController.NpcAiTypeE[] _passengerTypes;
        private string _passengerPath;
        private readonly List<NpcBase> _spawnedNpc = new List<NpcBase>();
        private PhaseE _phase = PhaseE.DriveIn;
        /// <summary>
        /// Stays false until SetDriveOutCondition is called. Until then, a parked vehicle never
        /// leaves.
        /// </summary>
        private bool _hasDriveOutCondition;
        private DriveOutConditionE _driveOutCondition;
        /// <summary>
        /// Counts down once per parked frame, in the same way for both ImmediatleyAfterSpawn and
        /// OnTimer.
        /// </summary>
        private int _driveOutFrames;

        public void Init(NpcVehicleWaypoint waypoint, VehicleAiSubTypeE subType, NpcSpawnerData[] passengers, NpcAiController.NpcAiTypeE[] passengerTypes, string passengerPath)
        {
            _waypoint = waypoint;
            _waypoint.IsBusy = true;
            SubType = subType;
            _passengers = passengers;
            _passengerTypes = passengerTypes;
            _passengerPath = passengerPath;
            // The z of the start point is kept from here on, because MoveTo changes only x and y.
            transform.position = waypoint.StartPoint.transform.position;
        }

        public bool IsArrived()
        {
            // True from the arrival frame on, including while driving out.
            return _phase != PhaseE.DriveIn;
        }

        /// <summary>
        /// When the vehicle leaves: a number of frames after letting its passengers out
        /// (ImmediatleyAfterSpawn, OnTimer), or once every passenger is gone (OnAllSpawnedNpcNull).
        /// </summary>
        public void SetDriveOutCondition(DriveOutConditionE condition, int value)
        {
            _hasDriveOutCondition = true;
            _driveOutCondition = condition;
            _driveOutFrames = value;
        }

        private void Update()
        {
            if (_phase == PhaseE.DriveIn)
            {
                if (MoveTo(_waypoint.ArrivalPoint.transform.position))
                {
                    _phase = PhaseE.Parked;
                    SpawnPassengers();
                }
            }
            else if (_phase == PhaseE.Parked)
            {
                // The condition may be set after arrival; it is checked again every parked frame.
                if (!_hasDriveOutCondition)
                    return;
                if (_driveOutCondition == DriveOutConditionE.OnAllSpawnedNpcNull)
                {
                    // TrueForAll on an empty list is true, so a vehicle that spawned nobody leaves
                    // on its first parked frame with this condition.
                    if (_spawnedNpc.TrueForAll(e => e.GetNpcCompsData().Clip == null))
                        _phase = PhaseE.DriveOut;
                }
                else if (--_driveOutFrames <= 0)
                {
                    _phase = PhaseE.DriveOut;
                }
            }
            else if (MoveTo(_waypoint.LeavePoint.transform.position))
            {
                NpcVehicleController.Instance.RemoveVehicle(this);
            }
        }

        private bool MoveTo(Vector3 point)
        {
            // Only x and y are compared, so differences in z never delay arrival.
            Vector2 delta = (Vector2)point - (Vector2)transform.position;
            float step = Speed * Time.deltaTime * 60f;
            // Snapping when the point is within one step avoids overshooting. For example, with
            // Speed 3 at 60 fps the step is 3, so a distance of 2 snaps and returns true.
            if (delta.magnitude <= step)
            {
                transform.position = new Vector3(point.x, point.y, transform.position.z);
                return true;
            }
            transform.position += (Vector3)(delta.normalized * step);
            return false;
        }

        private void SpawnPassengers()
        {
            // Every passenger appears at the vehicle's position at the moment it parks.
            Vector3 door = transform.position;
            if (_passengers != null)
            {
                foreach (NpcSpawnerData data in _passengers)
                {
                    // Entries with no data or no paths are skipped; each path spawns one
                    // character.
                    if (data == null || data.Pathes == null)
                        continue;
                    foreach (string path in data.Pathes)
                    {
                        NpcBase npc = Spawn(door, path, NpcAiController.NpcAiTypeE.Normal, data.StartBehaviour, data.DefaultBehaviour);
                        if (npc == null)
                            continue;
                        npc.StatusData.IsSpecial = data.IsSpecial;
                        npc.TrackIdList = data.TrackIdList;
                        // Registers the new character under its path only when the entry asks for
                        // it.
                        if (data.RewritePersonsData)
                            NpcController.AddPersonToDic(path, npc);
                    }
                }
            }
            if (_passengerTypes != null)
            {
                foreach (NpcAiController.NpcAiTypeE type in _passengerTypes)
                {
                    // With no _passengerPath set, each typed passenger's path is its type name.
                    // Otherwise all of them share the one path. All of them are marked special.
                    NpcBase npc = Spawn(door, string.IsNullOrEmpty(_passengerPath) ? type.ToString() : _passengerPath, type, string.Empty, string.Empty);
                    if (npc != null)
                        npc.StatusData.IsSpecial = true;
                }
            }
        }

        private NpcBase Spawn(Vector3 position, string path, NpcAiController.NpcAiTypeE type, string startBeh, string defaultBeh)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            // The path is added to the cache before the lookup. A path with no cached object gives
            // null and spawns nothing.
            NpcController.AddToNpcCacheDict(path);
            GameObject face;
            NpcController.GetNpcCacheDict().TryGetValue(path, out face);
            if (face == null)
                return null;
            NpcBase npc = NpcController.CreateNpc(position, face, type, LoadTree(startBeh), LoadTree(defaultBeh));
            if (npc != null)
                _spawnedNpc.Add(npc);
            return npc;
        }

        private static BehaviorDesigner.Runtime.ExternalBehavior LoadTree(string name)
        {
            BehaviourController.TreeBehE tree;
            // Empty names and names that do not parse as a TreeBehE member give no tree.
            if (string.IsNullOrEmpty(name) || !Enum.TryParse(name, out tree))
                return null;
            return BehaviourController.LoadTree(tree);
        }

        public void Destruct()
        {
            // Frees the waypoint. The Clear only drops this vehicle's references to its
            // passengers.
            if (_waypoint != null)
                _waypoint.IsBusy = false;
            _spawnedNpc.Clear();
            Destroy(gameObject);
        }
    }
}
