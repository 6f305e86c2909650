using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// The saved placement of one path target of a level. Path names the prefab under
    /// Resources/Targets.
    /// </summary>
    public class TargetSpawnerData
    {
        public string Name = "Node";
        public string NameType = "N/A";
        public string Path = "SimpleTarget";
        public Vector3 Position;
        public int FrameCreated;
    }
}
