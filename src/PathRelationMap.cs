/*
 * Holds a waypoint's neighbour objects, which path building reads and extends, and in the editor
 * draws a yellow line to each non-null neighbour.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathRelationMap : MonoBehaviour
{
    public List<GameObject> points = new List<GameObject>();


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Gizmos.DrawLine(transform.position, points[i].transform.position);
            }
        }
    }
}
