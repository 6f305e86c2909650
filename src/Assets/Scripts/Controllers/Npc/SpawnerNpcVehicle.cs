/*
 * Turns its inspector settings into an NpcVehicleData and asks NpcVehicleController to create the
 * vehicle, with this GameObject set as the parent.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerNpcVehicle : MonoBehaviour
    {
        #region Path

        public string Path = "PoliceCar";

        #endregion Path

        #region VehicleWaypointList
        public List<NpcVehicleWaypoint> VehicleWaypointList = new List<NpcVehicleWaypoint>();

        #endregion VehicleWaypointList
        #region StaticZCoord
        public float StaticZCoord;
        #endregion
        #region Angle
        public int Angle;
        #endregion
        public bool DynamicZ;

        #region NpcVehicleAiType
        public NpcVehicleBaseAi.VehicleAiTypeE npcVehicleAiType;
        /// <summary>
        /// Several sub-types can apply at once; the list is handed over as the sub-type list.
        /// </summary>
        public List<NpcVehicleBaseAi.VehicleAiSubTypeE> npcVehicleAiSubType = new List<NpcVehicleBaseAi.VehicleAiSubTypeE>();


        #endregion NpcVehicleAiType
        /// <summary>
        /// Reads the fields at call time, so inspector changes made before a call are used by that
        /// call.
        /// </summary>
        public void CreateNpcVehicle()
        {
            NpcVehicleData data = new NpcVehicleData();
            data.VehicleWaypointList = VehicleWaypointList;
            data.DynamicZ = DynamicZ;
            data.Angle = Angle;
            data.StaticZCoord = StaticZCoord;
            data.NpcVehicleAiType = npcVehicleAiType;
            data.NpcVehicleAiSubTypeList = npcVehicleAiSubType;
            data.ObjPath = Path;
            data.Parent = gameObject;
            NpcVehicleController.Instance.CreateNpcVehicle(data);
        }

        public void Destruct()
        {
            // Every waypoint is destructed before the list is emptied, so a second call finds
            // nothing to do.
            VehicleWaypointList.ForEach(e =>
            {
                e.Destruct();
            });
            VehicleWaypointList.Clear();
        }
    }
}
