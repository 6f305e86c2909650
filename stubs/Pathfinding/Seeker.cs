// Stand-in for the A* Pathfinding Project (Pathfinding): Seeker, Path and GraphNode; every path is the straight line from start to end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Seeker : MonoBehaviour
    {
        /// <summary>Finds the path at once: when StartPath returns, the path is complete and the callback has run.</summary>
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            Path p = new Path(start, end);
            if (callback != null) callback(p);
            return p;
        }
    }

    public class Path
    {
        /// <summary>The points to walk through: start, then end.</summary>
        public List<Vector3> vectorPath;
        /// <summary>The nodes passed: one at start, one at end.</summary>
        public List<GraphNode> path;
        public bool error;

        public Path(Vector3 start, Vector3 end)
        {
            vectorPath = new List<Vector3> { start, end };
            path = new List<GraphNode> { new GraphNode(start), new GraphNode(end) };
        }
    }

    public class GraphNode
    {
        public Vector3 position;

        public GraphNode(Vector3 position)
        {
            this.position = position;
        }
    }
}
