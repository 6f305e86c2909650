/*
 * Scene component that holds a vehicle route's start, arrival, leave and extra points, plus a busy
 * flag and a vehicle flip setting.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcVehicleWaypoint : MonoBehaviour
{
    public GameObject  StartPoint;
    public GameObject   ArrivalPoint;
    public GameObject   LeavePoint;
    public bool IsBusy;
    public List<GameObject> AdditionalWayPoints = new List<GameObject>();
    public bool FlipVehicle = true;

    public void Destruct()
    {
        StartPoint = null;
        ArrivalPoint = null;
        LeavePoint = null;
    }
}
