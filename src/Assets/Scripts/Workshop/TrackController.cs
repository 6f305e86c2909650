using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// Holds the tracks of the level being edited or played; ids are unique within the list.
	/// </summary>
	public static class TrackController
	{
		private static List<WorkshopTrackData> _trackList = new List<WorkshopTrackData>();

		public static List<WorkshopTrackData> GetTrackList()
		{
			return _trackList;
		}

		public static void SetTrackList(List<WorkshopTrackData> trackList)
		{
			_trackList = trackList ?? new List<WorkshopTrackData>();
		}

		public static WorkshopTrackData GetTrack(int id)
		{
			return _trackList.Find(e => e.Id == id);
		}

		/// <summary>
		/// Gives the track the next free id (one above the highest in use) and returns it.
		/// </summary>
		public static int AddNewTrack(WorkshopTrackData track)
		{
			track.Id = _trackList.Count > 0 ? _trackList.Max(e => e.Id) + 1 : 1;
			_trackList.Add(track);
			return track.Id;
		}

		public static void UpdateTrack(WorkshopTrackData track, int id)
		{
			track.Id = id;
			int index = _trackList.FindIndex(e => e.Id == id);
			if (index < 0)
			{
				_trackList.Add(track);
			}
			else
			{
				_trackList[index] = track;
			}
		}

		public static void RemoveTrackWithId(int id)
		{
			_trackList.RemoveAll(e => e.Id == id);
		}

		/// <summary>
		/// Id of the Node track named after the waypoint, or -1 when there is none.
		/// </summary>
		public static int GetNodeId(string name)
		{
			WorkshopTrackData track = _trackList.Find(e => e.TypeTrack == WorkshopTrackData.TypeTrackE.Node && e.Name == name);
			return track != null ? track.Id : -1;
		}

		public static void RemoveTrackWithIdFromNpcSpawner(int id)
		{
			WorkshopController.GetItemsList().Where(e => e.GetData().NpcSpawnerRef != null).ToList()
				.ForEach(e => e.GetData().NpcSpawnerRef.RemoveTrackId(id));
		}

		public static WorkshopTrackData ConvertToWorkshopTrackData(ScrollTrackBase track)
		{
			WorkshopTrackData data = new WorkshopTrackData();
			data.Id = track.Id;
			data.Name = track.GetName();
			data.NodesList = track.GetNodeList().ConvertAll(e => new WorkshopNodeData { Name = e });
			return data;
		}
	}
}
