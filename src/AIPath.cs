using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;
using Pathfinding;
using UnityEngine;

/// <summary>
/// The game's own mover for characters (beside the library's Seeker): walks the clip along the
/// Seeker's path to the target at Speed units per 1/60 s, turns the clip to face the way it
/// goes, and calls OnPathCompleteAction once on arrival. A Speed of 0 holds it in place.
/// </summary>
public class AIPath : MonoBehaviour
{
    private const float ArriveDistance = 1f;

    public float Speed;
    public NpcParamsData.SpeedE CurrSpeedType;
    public Action OnPathCompleteAction;

    private NpcBase _npc;
    private Transform _target;
    private bool _chaseTarget;
    private List<Vector3> _path;
    private int _waypoint;

    public void Init(NpcBase npc)
    {
        _npc = npc;
    }

    public void SetTarget(Transform target, bool chaseTarget)
    {
        _target = target;
        _chaseTarget = chaseTarget;
    }

    public void SearchPath(Transform target)
    {
        _target = target;
        if (target == null)
            return;
        Seeker seeker = GetComponent<Seeker>();
        if (seeker == null) seeker = gameObject.AddComponent<Seeker>();
        seeker.StartPath(transform.position, target.position, OnPathFound);
    }

    private void OnPathFound(Path p)
    {
        if (p.error || p.vectorPath == null || p.vectorPath.Count == 0)
            return;
        _path = p.vectorPath;
        _waypoint = 0;
    }

    public void ReleasePathData()
    {
        _path = null;
        _target = null;
        _chaseTarget = false;
        OnPathCompleteAction = null;
    }

    private void Update()
    {
        if (_path == null || Speed <= 0f)
            return;
        // A chased target that has moved away from the path's end gets a new path.
        if (_chaseTarget && _target != null && Vector2.Distance(_path[_path.Count - 1], _target.position) > ArriveDistance)
            SearchPath(_target);

        Vector3 pos = transform.position;
        float step = Speed * Time.deltaTime * 60f;
        while (_waypoint < _path.Count)
        {
            Vector2 delta = (Vector2)_path[_waypoint] - (Vector2)pos;
            float dist = delta.magnitude;
            if (dist > step)
            {
                pos += (Vector3)(delta / dist * step);
                transform.rotation = Quaternion.Euler(0f, 0f, (float)Math.Atan2(delta.y, delta.x) * Mathf.Rad2Deg);
                transform.position = pos;
                return;
            }
            step -= dist;
            pos = new Vector3(_path[_waypoint].x, _path[_waypoint].y, pos.z);
            _waypoint++;
        }
        transform.position = pos;
        _path = null;
        Action onComplete = OnPathCompleteAction;
        OnPathCompleteAction = null;
        if (onComplete != null)
            onComplete();
    }
}
