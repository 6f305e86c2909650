/*
 * Sends every direct child of the world map's TransportContainer endlessly between random
 * waypoints. Init reads the waypoint transforms from PathMapController, so PathMapController must
 * be initialised first. Each vehicle starts at a random waypoint and drives a shortest route to
 * another random waypoint, and arrival starts the next trip. Speed is the per-tick distance used
 * by PathMapController's step callbacks, set from the calendar timer state.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

public class TransportController
{
    #region Consts
    private const float TIME_RENDERER = 3;
    #endregion

    #region Private consts
    private static readonly TransportController _instance = new TransportController();
    #endregion

    #region Properties
    public static TransportController Instance
    {
        get
        {
            return _instance;
        }
    }
    public static float Speed
    {
        get
        {
            return Instance._speed;
        }
    }
    #endregion

    #region Private members
    private GameObject _worldMap;
    private GameObject _transportContainer;

    private List<Transform> _transportList = new List<Transform>();
    private List<Transform> _pointsList;
    private List<TrailRenderer> _trailRendererList = new List<TrailRenderer>();

    private float _speed = 1;
    #endregion

    #region Public methods
    public void Init()
    {
        _worldMap = GameObject.FindGameObjectWithTag("WorldMap");
        GameObject _worldMapObj = GameObjectManager.GOManager.GetChildByName(_worldMap, "Map");
        _transportContainer = GameObjectManager.GOManager.GetChildByName(_worldMapObj, "TransportContainer");
        _pointsList = PathMapController.Instance.GetPointsList();

        InitTransport();
        MoveTransport();
    }

    private void InitTransport()
    {
        // GetComponentsInChildren also returns the container itself and deeper descendants, so the
        // filter keeps only direct children as vehicles.
        Transform[] tmpTransLst = _transportContainer.GetComponentsInChildren<Transform>();
        int i;
        for (i = 0; i < tmpTransLst.Length; i++)
        {
            if (tmpTransLst[i].GetInstanceID() != _transportContainer.transform.GetInstanceID() && tmpTransLst[i].parent == _transportContainer.transform)
            {
                _transportList.Add(tmpTransLst[i]);
            }
        }

        TrailRenderer[] tmpTrailList = _transportContainer.GetComponentsInChildren<TrailRenderer>();

        _trailRendererList.AddRange(tmpTrailList);
    }
    private void MoveTransport()
    {
        for (int i = 0; i < _transportList.Count; i++)
        {
            MoveRandomPath(_transportList[i], UnityEngine.Random.Range(0, _pointsList.Count));
        }

        // Vehicles were just snapped to their start waypoints, so the trails are cleared of the
        // jump.
        ClearTrails();
    }

    public void ClearTrails()
    {
        _trailRendererList.ForEach(e => { e.Clear(); });
    }

    /// <summary>
    /// Paused and Playing both give 1. The two faster states give 2.5 and 5 units per tick.
    /// </summary>
    public static void SetModificatorSpeed(CalendarDataController.TimerStatusE modSpeed)
    {
        switch (modSpeed)
        {
            case CalendarDataController.TimerStatusE.Paused:
                {
                    Instance._speed = 1f;
                    break;
                }
            case CalendarDataController.TimerStatusE.Playing:
                {
                    Instance._speed = 1f;
                    break;
                }
            case CalendarDataController.TimerStatusE.Playingx2:
                {
                    Instance._speed = 2.5f;
                    break;
                }
            case CalendarDataController.TimerStatusE.Playingx3:
                {
                    Instance._speed = 5f;
                    break;
                }
        }
    }
    #endregion

    /// <summary>
    /// Snaps the object to the start waypoint, picks a different random end and drives the shortest
    /// route there. On arrival it calls itself with that end as the new start, so trips chain
    /// without limit.
    /// </summary>
    private void MoveRandomPath(Transform moveObject, int StartPos)
    {
        if (moveObject == null)
        {
            return;
        }

        int start = StartPos;
        int endPos = UnityEngine.Random.Range(0, _pointsList.Count);

        // The redraw needs at least two waypoints to end. With exactly two it alternates between
        // them.
        while (start == endPos)
        {
            endPos = UnityEngine.Random.Range(0, _pointsList.Count);
        }

        Transform startTransf = _pointsList[start];
        Transform endTransf = _pointsList[endPos];

        moveObject.position = startTransf.position;

        // The start is a waypoint itself, so GetWay's nearest-point lookup resolves to it unless
        // another waypoint shares its position.
        List<GameObject> points = PathMapController.Instance.GetWay(startTransf.gameObject, endTransf.gameObject);

        PathMapController.DriveIN(points, moveObject, delegate {

            MoveRandomPath(moveObject, endPos);

        });
    }

    public void Destruct()
    {
        Instance._transportList.Clear();
        Instance._trailRendererList.Clear();
    }
}
