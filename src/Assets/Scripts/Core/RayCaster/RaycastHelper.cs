using UnityEngine;

namespace Assets.Scripts.Core.RayCaster
{
    /// <summary>
    /// Line-of-sight checks between two points.
    /// </summary>
    public static class RaycastHelper
    {
        /// <summary>
        /// The colour the next checks are marked with when rays are drawn for debugging.
        /// </summary>
        public static Color RaycastColor = Color.white;

        /// <summary>
        /// True when the first collider on the line from from to to, among the layers in mask, is
        /// the expected object.
        /// </summary>
        public static bool RaycastPingOneObject(Vector3 from, Vector3 to, Transform expected, int mask)
        {
            Vector3 direction = to - from;
            RaycastHit hit;
            if (!Physics.Raycast(from, direction, out hit, direction.magnitude, mask))
                return false;
            return hit.transform == expected;
        }
    }
}
