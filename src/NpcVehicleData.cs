/*
 * Plain data holder for an NPC vehicle, with its waypoint list, current waypoint, AI type and
 * subtype list, Z settings, object path, angle and parent object.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.SceneObjects;

public class NpcVehicleData
{
    public List<NpcVehicleWaypoint> VehicleWaypointList = new List<NpcVehicleWaypoint>();
    public NpcVehicleWaypoint CurrnetWayPoint;
    public NpcVehicleBaseAi.VehicleAiTypeE NpcVehicleAiType;
    public List<NpcVehicleBaseAi.VehicleAiSubTypeE> NpcVehicleAiSubTypeList = new List<NpcVehicleBaseAi.VehicleAiSubTypeE>();
    public bool DynamicZ;
    public float StaticZCoord;
    public string ObjPath;
    public int Angle;
    public GameObject Parent;
};
