using System.Collections.Generic;

namespace Assets.Scripts.Workshop.LevelManagement
{
	/// <summary>
	/// The player's records of workshop levels: the ones saved in the workshop folder (keyed by
	/// folder name) and the votes given to published ones.
	/// </summary>
	public class LocalFileWorkshopLevelData
	{
		public class LocalFileWorkshopLevelDataKeyValue
		{
			public string key = string.Empty;
			public string publishedFileId = "0";
			public string title = string.Empty;
			public string description = string.Empty;
			public string itemPreviewPath = string.Empty;
			public int userVote;
			public bool isCompleted;
		}

		public List<LocalFileWorkshopLevelDataKeyValue> levels = new List<LocalFileWorkshopLevelDataKeyValue>();
	}
}
