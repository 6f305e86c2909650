using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
	/// <summary>
	/// Reads and writes workshop levels: each level is a folder holding the file "level" (XML of
	/// WorkshopLevelData). Relative folder names live in the workshop folder under the persistent
	/// data path, beside the list of the player's level records.
	/// </summary>
	public class WorkshopFileController
	{
		private const string LEVEL_FILE = "level";
		private const string LOCAL_LIST_FILE = "local_levels.xml";

		private static readonly WorkshopFileController _instance = new WorkshopFileController();
		public static WorkshopFileController Instance { get { return _instance; } }

		private LocalFileWorkshopLevelData _localData = new LocalFileWorkshopLevelData();

		/// <summary>
		/// The workshop folder, ending with a separator so that a level folder's path minus this
		/// gives the folder name.
		/// </summary>
		public string workshopFilesDataPath
		{
			get { return Path.Combine(Application.persistentDataPath, "workshop") + Path.DirectorySeparatorChar; }
		}

		#region LEVEL FILES

		/// <summary>
		/// The level in the folder (a path, or a folder name in the workshop folder); null when the
		/// folder holds no level.
		/// </summary>
		public static WorkshopLevelData LoadXmlLevel(string path)
		{
			string file = Path.Combine(GetFolderPath(path), LEVEL_FILE);
			if (!File.Exists(file))
			{
				Debug.Log("No workshop level at " + file);
				return null;
			}
			using (StreamReader reader = new StreamReader(file))
			{
				return (WorkshopLevelData)new XmlSerializer(typeof(WorkshopLevelData)).Deserialize(reader);
			}
		}

		public static WorkshopLevelData LoadXmlLevelFromTextAsset(TextAsset textAsset)
		{
			using (StringReader reader = new StringReader(textAsset.text))
			{
				return (WorkshopLevelData)new XmlSerializer(typeof(WorkshopLevelData)).Deserialize(reader);
			}
		}

		/// <summary>
		/// Saves the level being edited into the folder; with a title the folder is also recorded as
		/// one of the player's levels.
		/// </summary>
		public static void SavelXmlLevel(string folder, string title, string description)
		{
			WriteLevel(folder, CollectLevelData());
			if (string.IsNullOrEmpty(title))
			{
				return;
			}
			LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue record = GetLocalFileLevelData(folder);
			if (record == null)
			{
				record = new LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue { key = folder };
				Instance._localData.levels.Add(record);
			}
			record.title = title;
			record.description = description;
			record.publishedFileId = WorkshopController.Instance.workshopUGCData.publishedFileId.ToString();
			record.itemPreviewPath = new Uri(Path.Combine(GetFolderPath(folder), "preview.png")).AbsoluteUri;
			SaveLocalFileLevelDataList();
		}

		/// <summary>
		/// Saves the objects bought for the room (the in-game items) for the current save slot; a
		/// party in that room adds them to the room's layout.
		/// </summary>
		public static void SaveRoom(ThemeSelectionWindow.RoomTypeE roomType)
		{
			WorkshopLevelData data = new WorkshopLevelData();
			data.BackGroundName = BrisazoWorkshop.Level.ToString();
			foreach (WorkshopEditItem item in WorkshopController.GetItemsList())
			{
				WorkshopEditItemData itemData = item.GetData();
				if (itemData.IsIngameItem && itemData.UobjRef != null && itemData.UobjRef.GetSpawnerData() != null)
				{
					itemData.UpdateSpawnerData();
					data.UobjSpawnerList.Add(itemData.UobjRef.GetSpawnerData());
				}
			}
			WriteLevel(Path.Combine(Application.persistentDataPath, "workshop", "slot_" + PlayerDataController.GetPlayerData().SlotId, roomType.ToString()), data);
		}

		/// <summary>
		/// Saves the level into its folder (a new one for a new level) under the title.
		/// </summary>
		public static void Save(string title, string description)
		{
			WorkshopController.WorkshopUGCData ugcData = WorkshopController.Instance.workshopUGCData;
			if (string.IsNullOrEmpty(ugcData.path))
			{
				ugcData.path = "level_" + DateTime.Now.Ticks;
			}
			ugcData.isNew = false;
			ugcData.title = title;
			ugcData.description = description;
			SavelXmlLevel(ugcData.path, title, description);
			// The level's preview for the workshop is a shot of the screen.
			Application.CaptureScreenshot(Path.Combine(GetFolderPath(ugcData.path), "preview.png"));
		}

		/// <summary>
		/// Saves the level and publishes it as a new workshop item; the item's id is recorded when
		/// the item is created.
		/// </summary>
		public static void PublishNew(string title, string description)
		{
			WorkshopController.WorkshopUGCData ugcData = WorkshopController.Instance.workshopUGCData;
			ugcData.publishedFileId = new PublishedFileId_t(0);
			Save(title, description);
			string folder = ugcData.path;
			WorkshopContentController.SetOnCreateItemAction(() =>
			{
				ugcData.publishedFileId = WorkshopContentController.GetPublishedFileId();
				GetLocalFileLevelData(folder).publishedFileId = ugcData.publishedFileId.ToString();
				SaveLocalFileLevelDataList();
			});
			WorkshopContentController.CreateNewItemAndUpdate(GetFolderPath(folder), GetTags(), title, description);
		}

		/// <summary>
		/// Saves the level and updates its workshop item, or publishes it when it has none yet.
		/// </summary>
		public static void SaveAndPublish(string title, string description)
		{
			WorkshopController.WorkshopUGCData ugcData = WorkshopController.Instance.workshopUGCData;
			if (ugcData.publishedFileId == new PublishedFileId_t(0))
			{
				PublishNew(title, description);
				return;
			}
			Save(title, description);
			WorkshopContentController.UpdateExistedItem(ugcData.publishedFileId, GetFolderPath(ugcData.path), GetTags(), title, description);
		}

		/// <summary>
		/// A copy of a level part (spawner data and the like) made through its XML form.
		/// </summary>
		public static T Copy<T>(T source)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, source);
				using (StringReader reader = new StringReader(writer.ToString()))
				{
					return (T)serializer.Deserialize(reader);
				}
			}
		}

		private static WorkshopLevelData CollectLevelData()
		{
			WorkshopLevelData data = new WorkshopLevelData();
			data.BackGroundName = BrisazoWorkshop.Level.ToString();
			foreach (var node in WorkshopController.Instance.NodeCacheDict)
			{
				data.NodesIdDict.Add(new WorkshopLevelData.NodeIdData { NameTid = node.Key, LastVal = node.Value });
			}
			foreach (WorkshopEditItem item in WorkshopController.GetItemsList())
			{
				WorkshopEditItemData itemData = item.GetData();
				itemData.UpdateSpawnerData();
				if (itemData.UobjRef != null)
				{
					if (itemData.UobjRef.GetSpawnerData() != null)
					{
						data.UobjSpawnerList.Add(itemData.UobjRef.GetSpawnerData());
					}
				}
				else if (itemData.TargetMonoRef != null)
				{
					data.TargetsList.Add(itemData.TargetMonoRef.GetTargetSpawnerData());
				}
				else if (itemData.NpcSpawnerRef != null)
				{
					data.NpcSpawnerList.Add(itemData.NpcSpawnerRef.GetSpawnerData());
				}
			}
			data.TrackList.AddRange(TrackController.GetTrackList());
			return data;
		}

		private static void WriteLevel(string folder, WorkshopLevelData data)
		{
			string path = GetFolderPath(folder);
			Directory.CreateDirectory(path);
			using (StreamWriter writer = new StreamWriter(Path.Combine(path, LEVEL_FILE)))
			{
				new XmlSerializer(typeof(WorkshopLevelData)).Serialize(writer, data);
			}
		}

		private static string GetFolderPath(string folder)
		{
			return Path.IsPathRooted(folder) ? folder : Path.Combine(Instance.workshopFilesDataPath, folder);
		}

		private static string[] GetTags()
		{
			return new[] { BrisazoWorkshop.Level.ToString() };
		}

		#endregion

		#region LOCAL LEVEL RECORDS

		public static void LoadLocalFileLevelDataList()
		{
			string file = Path.Combine(Instance.workshopFilesDataPath, LOCAL_LIST_FILE);
			if (!File.Exists(file))
			{
				Instance._localData = new LocalFileWorkshopLevelData();
				return;
			}
			using (StreamReader reader = new StreamReader(file))
			{
				Instance._localData = (LocalFileWorkshopLevelData)new XmlSerializer(typeof(LocalFileWorkshopLevelData)).Deserialize(reader);
			}
		}

		private static void SaveLocalFileLevelDataList()
		{
			Directory.CreateDirectory(Instance.workshopFilesDataPath);
			using (StreamWriter writer = new StreamWriter(Path.Combine(Instance.workshopFilesDataPath, LOCAL_LIST_FILE)))
			{
				new XmlSerializer(typeof(LocalFileWorkshopLevelData)).Serialize(writer, Instance._localData);
			}
		}

		public static bool IsContainsLocalFileLevelDataInList(string folder)
		{
			return GetLocalFileLevelData(folder) != null;
		}

		public static LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue GetLocalFileLevelData(string folder)
		{
			return Instance._localData.levels.FirstOrDefault(e => e.key == folder);
		}

		private static LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue GetLocalFileLevelData(PublishedFileId_t id)
		{
			return Instance._localData.levels.FirstOrDefault(e => e.publishedFileId == id.ToString());
		}

		/// <summary>
		/// The player's vote for the item: 1, -1, or 0 when none.
		/// </summary>
		public static int GetVoteLocalFileLevelData(PublishedFileId_t id)
		{
			LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue record = GetLocalFileLevelData(id);
			return record != null ? record.userVote : 0;
		}

		public static bool IsCompletedLevelLocalFileLevelData(PublishedFileId_t id)
		{
			LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue record = GetLocalFileLevelData(id);
			return record != null && record.isCompleted;
		}

		/// <summary>
		/// Records the vote (and a completed level) for the item, keeping a record for it if there
		/// is none yet.
		/// </summary>
		public static void VoteLocalFileData(PublishedFileId_t id, int vote, bool isCompleted)
		{
			LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue record = GetLocalFileLevelData(id);
			if (record == null)
			{
				record = new LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue { key = id.ToString(), publishedFileId = id.ToString() };
				Instance._localData.levels.Add(record);
			}
			record.userVote = vote;
			record.isCompleted = record.isCompleted || isCompleted;
			SaveLocalFileLevelDataList();
		}

		public static void ResetVoteLocalFileData(PublishedFileId_t id)
		{
			LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue record = GetLocalFileLevelData(id);
			if (record == null)
			{
				return;
			}
			record.userVote = 0;
			SaveLocalFileLevelDataList();
		}

		#endregion
	}
}
