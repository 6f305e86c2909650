using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// What a spawner (or a vehicle) brings in: the character prefabs under Resources/Npc, their
    /// start and default trees by TreeBehE name, and the tracks they follow.
    /// </summary>
    public class NpcSpawnerData
    {
        public string[] Pathes;
        public string StartBehaviour = string.Empty;
        public string DefaultBehaviour = string.Empty;
        public bool IsSpecial;
        public bool RewritePersonsData;
        public bool RewriteWithData;
        public string OnCompleteTracks = string.Empty;
        public List<int> TrackIdList = new List<int>();
        public Vector3 Position;

        public NpcSpawnerData()
        {
            Pathes = new string[1];
        }
    }
}
