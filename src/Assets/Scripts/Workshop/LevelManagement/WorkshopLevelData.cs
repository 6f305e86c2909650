using System.Collections.Generic;

namespace Assets.Scripts.Workshop.LevelManagement
{
	/// <summary>
	/// A workshop level as its file holds it (XML): the background level, the per-type node name
	/// counters, the targets, object and NPC spawners, and the tracks.
	/// </summary>
	public class WorkshopLevelData
	{
		/// <summary>
		/// Last number given to a node name type (NameTid).
		/// </summary>
		public class NodeIdData
		{
			public string NameTid;
			public int LastVal;
		}

		public string BackGroundName = string.Empty;
		public List<NodeIdData> NodesIdDict = new List<NodeIdData>();
		public List<TargetSpawnerData> TargetsList = new List<TargetSpawnerData>();
		public List<UObjectSpawnerData> UobjSpawnerList = new List<UObjectSpawnerData>();
		public List<NpcSpawnerData> NpcSpawnerList = new List<NpcSpawnerData>();
		public List<WorkshopTrackData> TrackList = new List<WorkshopTrackData>();
	}
}
