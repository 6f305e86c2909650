// Stand-in for the A* Pathfinding Project (AstarPath, Pathfinding): paths are straight lines, so there is no graph to build.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    /// <summary>The AstarPath of the loaded scene (set when it wakes), as in the library.</summary>
    public static AstarPath active;

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this) active = null;
    }

    /// <summary>Rescans the given graphs, or all when null. Straight-line paths need no graph, so nothing changes.</summary>
    public void Scan(NavGraph[] graphsToScan = null)
    {
    }
}

namespace Pathfinding
{
    /// <summary>A graph that AstarPath.Scan can be given; the stand-in keeps none.</summary>
    public class NavGraph
    {
    }
}
