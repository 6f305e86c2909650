/*
 * Describes one Steam Workshop entry, built either from Steam query details or from local data,
 * and tracks whether its content can be used. SetCurrentState maps the Steam item-state flags and
 * the presence of a "level" file to a download state, asking WorkshopContentController to download
 * or unsubscribe. The vote fields record the local user's up or down vote as 1 or -1.
 */
using UnityEngine;
using System.IO;
using Steamworks;

namespace Assets.Scripts.Controllers.Engine.SteamWorkshop
{
	public class WorkshopItem
	{
		public enum WorkshopItemStateE
		{
			/// <summary>
			/// Numbering starts at 1, so the default 0 of an unset field is not Undefined; both
			/// constructors set Undefined explicitly.
			/// </summary>
			Undefined = 1,
			NeedDownload,
			Downloaded,
			Error
		}
		
		public PublishedFileId_t publishedFileId;
		
		public string itemPath = string.Empty;
		public string itemPrewiewPath = string.Empty;
		public string title = string.Empty;
		public string description = string.Empty;
		
		public WorkshopItemStateE currentState;
		public bool canEdit = false;
		public bool isLocal = false;
		public bool isSubscribed = false;
		
		public string localPath;
		public ulong owner = (ulong)0;
		public int userVote = 0;
		
		public WorkshopItem(SteamUGCDetails_t details, string itemPrewiewPath)
		{
			this.publishedFileId = details.m_nPublishedFileId;
			this.itemPrewiewPath = itemPrewiewPath;
			this.title = details.m_rgchTitle;
			this.description = details.m_rgchDescription;
			this.owner = details.m_ulSteamIDOwner;
			this.localPath = string.Empty;
			currentState = WorkshopItemStateE.Undefined;
		}
		
		/// <summary>
		/// Marks the item as local, so IsReadyToUse is true whatever its state.
		/// </summary>
		public WorkshopItem(PublishedFileId_t publishedFileId, string title, string description, string itemPrewiewPath, ulong owner, string localPath)
		{
			this.publishedFileId = publishedFileId;
			this.itemPrewiewPath = itemPrewiewPath;
			this.title = title;
			this.description = description;
			this.owner = owner;
			this.isLocal = true;
			this.localPath = localPath;
			
			currentState = WorkshopItemStateE.Undefined;
		}

		public void SetLocalTemplate()
		{
			currentState = WorkshopItemStateE.Downloaded;
		}

		/// <summary>
		/// Each rule runs only while the state is still Undefined, so the first rule that matches
		/// wins. A state already set by an earlier call is left unchanged.
		/// </summary>
		public void SetCurrentState(EItemState state, string path)
		{
			if (path!=null)
			{
				itemPath = path;
			}
			
			// Content counts as present only if a file named "level" is in itemPath.
			bool exists = File.Exists(Path.Combine(itemPath, "level"));
			
			if (currentState.Equals(WorkshopItemStateE.Undefined))
			{
				// NeedsUpdate with the file present gives NeedDownload and starts a download.
				// Without the file this rule is skipped and the next rules decide.
				if ((state & EItemState.k_EItemStateNeedsUpdate) == EItemState.k_EItemStateNeedsUpdate)
				{
					if (exists)
					{
						currentState = WorkshopItemStateE.NeedDownload;
						WorkshopContentController.DownloadItem(publishedFileId);
					}					
				}
			}
			
			if (currentState.Equals(WorkshopItemStateE.Undefined))
			{
				if ((state & EItemState.k_EItemStateInstalled) == EItemState.k_EItemStateInstalled)
				{
					if (exists)
					{
						currentState = WorkshopItemStateE.Downloaded;
					}					
				}
			}
			
			if (currentState.Equals(WorkshopItemStateE.Undefined))
			{
				// Installed but without the level file gives Error, and the item is unsubscribed.
				if ((state & EItemState.k_EItemStateInstalled) == EItemState.k_EItemStateInstalled && !exists)
				{					
					currentState = WorkshopItemStateE.Error;
					WorkshopContentController.UnsubscribeItem(publishedFileId);
				}
			}
			
			// No rule matched, for example not installed: the state becomes NeedDownload, but no
			// download is started here.
			if (currentState.Equals(WorkshopItemStateE.Undefined))
			{
				currentState = WorkshopItemStateE.NeedDownload;
			}
		}

		public bool CheckCanEdit()
		{
			// True only when the current Steam user is the item's owner.
			return SteamUser.GetSteamID() == new CSteamID(owner) ;
		}

		public bool IsLocal()
		{
			return isLocal;
		}

		public bool IsReadyToUse()
		{
			return currentState.Equals(WorkshopItemStateE.Downloaded) || isLocal;
		}
		
		public bool IsValid()
		{
			return !currentState.Equals(WorkshopItemStateE.Error);
		}
		
		public void SetDownloadedState()
		{
			Debug.Log("SetDownloadedState" + publishedFileId);
			currentState = WorkshopItemStateE.Downloaded;
		}
		
		public void UpVote()
		{
			userVote = 1;
		}
		
		public bool IsUpVote()
		{
			return userVote == 1;
		}
		
		public bool IsDownVote()
		{
			return userVote == -1;
		}
		
		public void DownVote()
		{
			userVote = -1;
		}
		
		/// <summary>
		/// Positive means up, negative means down; 0 keeps the previous vote.
		/// </summary>
		public void Vote(int vote)
		{
			if (vote > 0)
			{
				UpVote ();
			}			
			else if (vote< 0)
			{
				DownVote ();	
			}
		}
	}
}
