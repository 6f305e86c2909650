/*
 * Builds a waypoint graph from the PathRelationMap children of the world map's PathContainer and
 * moves transforms along routes through it. Init makes the links two-way, fills a distance matrix
 * and runs all-pairs shortest paths, keeping intermediate-node indices in _next. GetWay and
 * OptimalPath rebuild routes from _next as lists of waypoint objects. DriveIn tweens along a
 * route, while DriveIN registers per-tick steps with FrameCreator at the speed that
 * TransportController exposes. The step callbacks are kept so Destruct can unregister them.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using System;
using Assets.Scripts.Core.FrameManager;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;


public class PathMapController
{
    private static readonly PathMapController _instance = new PathMapController();
    public static PathMapController Instance { get { return _instance; } }

    private GameObject _worldMap;
    private GameObject _pathContainer;

    /// <summary>
    /// A waypoint's position in this list is its index in _weightMatrix and _next, and in the list
    /// GetPointsList returns.
    /// </summary>
    private List<PathRelationMap> _pointsList = new List<PathRelationMap>();
    /// <summary>
    /// Holds edge lengths until Floid runs, then holds shortest route lengths; Mathf.Infinity means
    /// no link.
    /// </summary>
    private float[,] _weightMatrix;
    /// <summary>
    /// Holds the intermediate waypoint for each pair, or -1 when the best route is the direct link
    /// or nothing improved on it.
    /// </summary>
    private int[,] _next;

    private List<Action> _driveProcessList = new List<Action>();

    /// <summary>
    /// The order matters: links must be made symmetric before the matrix reads them, and _next must
    /// be sized before Floid fills it.
    /// </summary>
    public void Init()
    {
        _worldMap = GameObject.FindGameObjectWithTag("WorldMap");
        GameObject _worldMapObj = GameObjectManager.GOManager.GetChildByName(_worldMap, "Map");
        _pathContainer = GameObjectManager.GOManager.GetChildByName(_worldMapObj, "PathContainer");

        InitPointsList();
        CorrectRelations();
        CreateWeightMatrix();
        _next = new int[_weightMatrix.GetLength(0), _weightMatrix.GetLength(0)];
        Floid();
    }
    private void InitPointsList()
    {
        PathRelationMap[] tmpRelations = _pathContainer.GetComponentsInChildren<PathRelationMap>();

        for (int i = 0; i < tmpRelations.Length; i++)
        {
            _pointsList.Add(tmpRelations[i]);
        }
    }
    public int GetPoint(GameObject posGO)
    {
        // Returns -1 when the object is not one of the waypoints; callers map that to a waypoint
        // before using it as a route end.
        return _pointsList.FindIndex(e => { return e.gameObject.transform.GetInstanceID() == posGO.transform.GetInstanceID(); });
    }
    public int GetPoint(Transform posTransf)
    {
        return _pointsList.FindIndex(e => { return e.gameObject.transform.GetInstanceID() == posTransf.GetInstanceID(); });
    }
    /// <summary>
    /// Moves through the points one tween at a time, and each tween's OnComplete starts the next
    /// leg. The leg duration is moveSpeed times the distance, so moveSpeed is seconds per unit:
    /// with moveSpeed 0.1 a 20-unit leg takes 2 seconds.
    /// </summary>
    public static void DriveIn(List<GameObject> points, Transform movedObject, float moveSpeed, float rotationSpeed, Action OnDriveComplete, int currIndex = 0)
    {
        if (points.Count > 0)
        {
            float dist = Vector3.Distance(movedObject.position, points[currIndex].transform.position);

            Vector2 currPoint = new Vector2(movedObject.position.x, movedObject.position.y);
            Vector2 pathPos = new Vector2(points[currIndex].transform.position.x, points[currIndex].transform.position.y);

            // The target rotation comes from XY positions only and is fixed at the start of each
            // leg. OnUpdate then eases toward it every frame.
            Quaternion endRotation = GameObjectManager.GOManager.FaceObject(currPoint, pathPos, GameObjectManager.GOManager.FacingDirection.UP);

            HOTween.To(movedObject, moveSpeed * dist, new TweenParms()
                .Prop("position", points[currIndex].transform.position)
                .Ease(EaseType.Linear)
                .OnComplete(delegate
                {
                    if (currIndex < points.Count - 1)
                    {
                        currIndex++;
                        DriveIn(points, movedObject, moveSpeed, rotationSpeed, OnDriveComplete, currIndex);
                    }
                    else
                    {
                        currIndex = 0;
                        OnDriveComplete?.Invoke();
                    }
                })
                .OnUpdate(delegate {
                    movedObject.rotation = Quaternion.Lerp(movedObject.rotation, endRotation, Time.deltaTime * rotationSpeed);
                })
            );
        }
    }

    /// <summary>
    /// Same leg-by-leg chaining as DriveIn, but each leg is a DriveProcess step callback, so
    /// progress follows TransportController.Speed rather than a fixed duration.
    /// </summary>
    public static void DriveIN(List<GameObject> points, Transform movedObject, Action OnDriveComplete, int currIndex = 0)
    {
        if (points.Count > 0)
        {
            float dist = Vector3.Distance(movedObject.position, points[currIndex].transform.position);

            Vector2 currPoint = new Vector2(movedObject.position.x, movedObject.position.y);
            Vector2 pathPos = new Vector2(points[currIndex].transform.position.x, points[currIndex].transform.position.y);

            DriveProcess(movedObject, points[currIndex].transform, delegate
            {
                if (currIndex < points.Count - 1)
                {
                    currIndex++;
                    DriveIN(points, movedObject, OnDriveComplete, currIndex);
                }
                else
                {
                    currIndex = 0;
                    OnDriveComplete?.Invoke();
                }
            });
        }
    }
    /// <summary>
    /// Registers a fixed-step callback that moves the object up to Speed units per tick toward the
    /// target. For example, at Speed 2.5 a 10-unit gap closes in 4 ticks.
    /// </summary>
    private static void DriveProcess(Transform movedObject, Transform target, Action OnComplete = null)
    {
        Action process = null;
        process = delegate
        {
            if (TransportController.Speed > 0)
            {
                movedObject.transform.position = Vector3.MoveTowards(movedObject.transform.position, target.transform.position, TransportController.Speed);
            }

            // A leg counts as done within 1 unit, so the object can stop short of the exact
            // waypoint position.
            if (Vector3.Distance(movedObject.transform.position, target.position) < 1)
            {
                // OnComplete runs before this callback is removed, so the next leg's process is
                // already registered when this one goes away.
                OnComplete?.Invoke();

                FrameCreator.RemoveFixed(process);

            }
        };

        // Each process is recorded so that Destruct can unregister any still attached to
        // FrameCreator.
        _instance._driveProcessList.Add(process);

        FrameCreator.AddFixed(process, 0);
    }
    public static void DriveInStop(Transform movedObject)
    {
        HOTween.Kill(movedObject);
    }
    /// <summary>
    /// Returns a new list, so callers can hold it. Index i in that list is waypoint i here.
    /// </summary>
    public List<Transform> GetPointsList()
    {
        List<Transform> tmpPointList = new List<Transform>();

        for (int i = 0; i < _pointsList.Count; i++)
        {
            tmpPointList.Add(_pointsList[i].transform);
        }

        return tmpPointList;
    }
    /// <summary>
    /// Gets the near point.
    /// </summary>
    /// <returns>The near point.</returns>
    /// <param name="currObject">The current object.</param>
    public int GetNearPoint(GameObject currObject)
    {
        // Needs at least one waypoint. Squared distance keeps the same ordering without a square
        // root, and the strict comparison means the lower index wins a tie.
        int nearPoint = 0;
        float dist = (currObject.transform.position - _pointsList[0].gameObject.transform.position).sqrMagnitude;

        for (int i = 1; i < _pointsList.Count; i++)
        {
            float tmpDist = (currObject.transform.position - _pointsList[i].gameObject.transform.position).sqrMagnitude;

            if (tmpDist < dist)
            {
                nearPoint = i;
                dist = tmpDist;
            }
        }

        return nearPoint;
    }

    /// <summary>
    /// The start is always the waypoint nearest to targetObj. The end is end's own index if it is a
    /// waypoint, otherwise the nearest one.
    /// </summary>
    public List<GameObject> GetWay(GameObject targetObj, GameObject end)
    {
        int endPoint = GetPoint(end);
        if (endPoint < 0)
        {
            endPoint = GetNearPoint(end);
        }
        return GetOptimalPointsWay(GetNearPoint(targetObj), endPoint);
    }

    /// <summary>
    /// Gets the optimal points way.
    /// </summary>
    /// <returns>The optimal points way.</returns>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    public List<GameObject> GetOptimalPointsWay(int start, int end)
    {
        List<int> tmpOptPath = OptimalPath(start, end);

        List<GameObject> tmpPointList = new List<GameObject>();

        for (int i = 0; i < tmpOptPath.Count; i++)
        {
            tmpPointList.Add(_pointsList[tmpOptPath[i]].gameObject);
        }

        return tmpPointList;
    }

    /// <summary>
    /// Makes every link two-way: if A lists B but B does not list A, A is added to B's points, so
    /// the matrix built next is symmetric.
    /// </summary>
    private void CorrectRelations()
    {
        for (int i = 0; i < _pointsList.Count; i++)
        {
            for (int j = 0; j < _pointsList[i].points.Count; j++)
            {
                if (!_pointsList[i].points[j].GetComponent<PathRelationMap>().points.Exists(e => { return e.transform.GetInstanceID() == _pointsList[i].transform.GetInstanceID(); }))
                {
                    _pointsList[i].points[j].GetComponent<PathRelationMap>().points.Add(_pointsList[i].gameObject);
                }
            }
        }
    }

    private void CreateWeightMatrix()
    {
        _weightMatrix = new float[_pointsList.Count, _pointsList.Count];

        for (int i = 0; i < _pointsList.Count; i++)
        {
            for (int j = 0; j < _pointsList.Count; j++)
            {
                // The second test matches i equal to j, which gives the diagonal a distance of 0.
                if (_pointsList[i].points.Exists(e => { return e.transform.GetInstanceID() == _pointsList[j].transform.GetInstanceID(); }) || _pointsList[i].GetInstanceID() == _pointsList[j].GetInstanceID())
                {

                    _weightMatrix[i, j] = Vector3.Distance(_pointsList[i].transform.position, _pointsList[j].transform.position);
                }
                else
                {
                    _weightMatrix[i, j] = Mathf.Infinity;
                }
            }
        }
    }

    /// <summary>
    /// Floid algorithm
    /// </summary>
    private void Floid()
    {
        int n = _weightMatrix.GetLength(0);

        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                _next[i, j] = -1;
            }
        }

        for (int k = 0; k < n; k++)
        {
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Floyd–Warshall relaxation: a route through k replaces i→j when it is
                    // shorter, and k is stored as the split point. Infinity plus a finite value
                    // stays Infinity, so missing links never win.
                    if ((_weightMatrix[i, k] + _weightMatrix[k, j]) < _weightMatrix[i, j])
                    {
                        _weightMatrix[i, j] = _weightMatrix[i, k] + _weightMatrix[k, j];
                        _next[i, j] = k;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unpacks intermediates in order: route i→buf, then buf, then buf→j. Example: with
    /// _next[0,3]=2, _next[0,2]=1 and every other pair -1, the list becomes [1, 2].
    /// </summary>
    private void Path(List<int> vList, int i, int j)
    {
        int buf = _next[i, j];

        if (buf == -1)
        {
            return;
        }
        Path(vList, i, buf);
        vList.Add(buf);
        Path(vList, buf, j);
    }

    /// <summary>
    /// Optimals the path.
    /// </summary>
    /// <returns>The path.</returns>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    private List<int> OptimalPath(int start, int end)
    {
        // Adds the two ends around the intermediates, so the example above gives [0, 1, 2, 3], and
        // start equal to end gives [start, start].
        List<int> tmp = new List<int>();
        Path(tmp, start, end);
        tmp.Insert(0, start);
        tmp.Add(end);

        return tmp;
    }

    /// <summary>
    /// Unregisters every recorded drive process from FrameCreator, so no step callback keeps moving
    /// objects after teardown.
    /// </summary>
    public void Destruct()
    {
        _worldMap = null;
        _weightMatrix = null;
        _next = null;
        _pathContainer = null;
        _pointsList.Clear();
        _driveProcessList.ForEach(e => { FrameCreator.RemoveFixed(e); });
        _driveProcessList.Clear();
    }
   }
