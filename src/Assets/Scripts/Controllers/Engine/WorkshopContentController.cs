/*
 * Static front for Steam Workshop work, running every call through one shared instance of its
 * helpers. Creating and updating items goes to the item creator, downloads, subscriptions and
 * votes go to the item loader, and item lists and download callbacks go to the UGC query object.
 * Votes go to both the loader and the UGC object, and a failed vote resets the local vote data.
 */
using System;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Core.TaskManager;
using Steamworks;
using System.Collections.Generic;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Controllers.Engine
{
	public class WorkshopContentController
	{
		private static WorkshopContentController instance = new WorkshopContentController();
		
		private WorkshopItemLoader workshopItemLoader = new WorkshopItemLoader();
		private WorkshopItemCreator workshopItemCreator = new WorkshopItemCreator();
		private WorkshopUGC workshopUgc = new WorkshopUGC();
		private TaskExecutor taskManager = new TaskExecutor();
		
		public static WorkshopContentController Instance
		{
			get { return instance; }
		}
		
		public static void EditWorkshopLevel()
		{
			SceneManager.LoadScene("Workshop");
		}
		
		public static void CreateNewItemAndUpdate(string path, string[] tags, string title, string description)
		{
			instance.workshopItemCreator.CreateAndUpdateItem(path, tags, title, description);
		}
		
		public static void SetOnCreateItemAction(Action act)
		{
			instance.workshopItemCreator.OnCreateItemAction(act);
		}
		
		public static void SetOnUpdateItemAction(Action act)
		{
			instance.workshopItemCreator.OnUpdateItemAction(act);
		}
		
		public static PublishedFileId_t GetPublishedFileId()
		{
			return instance.workshopItemCreator.GetPublishedFileId();
		}
		
		public static void UpdateExistedItem(PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
		{
			instance.workshopItemCreator.UpdateExistedItem(publishedFileId, path, tags, title, description);
		}
		
		public static void LoadWorkshopUGC()
		{
			// Without an initialized Steam manager no load is requested.
			if (!SteamManager.Initialized)
			{
				return;
			}
			instance.workshopUgc.Load();
		}

		public static bool CheckLoadWorkshopUGC()
		{
			return instance.workshopUgc.IsLoadAllComplete();
		}
		
		public static List<WorkshopItem> GetWorkshopUGCList()
		{
			return instance.workshopUgc.GetTopRatedItemList();
		}
		
		public static List<WorkshopItem> GetSubscribedWorkshopUGCList()
		{
			return instance.workshopUgc.GetSubscribedItemList();
		}

		public static List<WorkshopItem> GetLatestWorkshopUGCList()
		{
			return instance.workshopUgc.GetLatestItemList();
		}
		
		public static bool GetIfSubscribedItem(WorkshopItem item)
		{
			return instance.workshopUgc.GetIfItemSubscribed(item.publishedFileId);			
		}
		
		public static bool GetIfLatestItem(WorkshopItem item)
		{
			return instance.workshopUgc.GetIfLatestItem(item.publishedFileId);			
		}
		
		public static bool GetIfTopItem(WorkshopItem item)
		{
			return instance.workshopUgc.GetIfTopItem(item.publishedFileId);
		}

		public static void DownloadItem(PublishedFileId_t publishedFileId)
		{
			instance.workshopItemLoader.DownloadItem (publishedFileId);
		}
		
		/// <summary>
		/// Opens the Workshop legal agreement page in the Steam overlay, with the app id and file
		/// id in its query string.
		/// </summary>
		public static void ShowLegalAgreement(PublishedFileId_t publishedFileId)
		{
			string url = "http://steamcommunity.com/workshop/workshoplegalagreement/?appid=" + SteamUtils.GetAppID() + "&originpublishedfileid=" + publishedFileId;
			SteamFriends.ActivateGameOverlayToWebPage(url);
		}
		
		/// <summary>
		/// Install and download callbacks both go to the UGC object's OnDownloadItem, so they are
		/// handled the same way.
		/// </summary>
		public static void OnDownloadItem(PublishedFileId_t publishedFileId)
		{
			instance.workshopUgc.OnDownloadItem(publishedFileId);
		}
		
		public static void OnInstallItem(PublishedFileId_t publishedFileId)
		{
			instance.workshopUgc.OnDownloadItem(publishedFileId);
		}
		
		public static void SubscribeItem(PublishedFileId_t publishedFileId)
		{
			instance.workshopItemLoader.SubscribeItem (publishedFileId);
		}
		
		public static void UnsubscribeItem(PublishedFileId_t publishedFileId)
		{
			instance.workshopItemLoader.UnsubscribeItem (publishedFileId);
		}
		
		/// <summary>
		/// Sends the vote through the loader and also records it in the UGC object, passing
		/// isCompleted along.
		/// </summary>
		public static void UpVoteItem(PublishedFileId_t publishedFileId, bool isCompleted = false, bool workshopMain = true)
		{
			instance.workshopItemLoader.VoteUp(publishedFileId);
			instance.workshopUgc.UpVote(publishedFileId, isCompleted);
		}
		
		public static void DownVoteItem(PublishedFileId_t publishedFileId, bool isCompleted = false, bool workshopMain = true)
		{
			instance.workshopItemLoader.VoteDown(publishedFileId);
			instance.workshopUgc.DownVote(publishedFileId, isCompleted);
		}
		
		public static void RemoveLevelFromLatest(PublishedFileId_t publishedFileId)
		{
			instance.workshopUgc.RemoveFromLatest(publishedFileId);
		}

		/// <summary>
		/// Called when a vote fails; it clears the locally stored vote for the item.
		/// </summary>
		public static void OnErrorVote(PublishedFileId_t publishedFileId)
		{
			WorkshopFileController.ResetVoteLocalFileData(publishedFileId);
		}
	}
}
