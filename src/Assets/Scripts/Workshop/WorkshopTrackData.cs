using System.Collections.Generic;

namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// One track of the level: a path through named nodes, a single node, a dialog line or a command
	/// (pause, flip). Saved with the level.
	/// </summary>
	public class WorkshopTrackData
	{
		public enum TypeTrackE
		{
			Normal,
			/// <summary>
			/// A path through the nodes of NodesList; the tracks the player makes are Normal ones.
			/// </summary>
			Tracks = Normal,
			Node,
			Dialog,
			DialogCommand,
			Pause1,
			Pause5,
			Pause10,
			FlipLeft,
			FlipRight
		}

		public enum TypeSoundE
		{
			Normal,
			Stilly
		}

		public int Id;
		public string Name = string.Empty;
		public TypeTrackE TypeTrack = TypeTrackE.Normal;
		public TypeSoundE TypeSound = TypeSoundE.Normal;
		public string Dialog = string.Empty;
		public List<WorkshopNodeData> NodesList = new List<WorkshopNodeData>();

		public List<string> GetNodesNameList()
		{
			return NodesList.ConvertAll(e => e.Name);
		}
	}
}
