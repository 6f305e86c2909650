// Stand-in for the Steam client (Steamworks): SteamUGC, workshop items kept in a local folder under the persistent data path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Steamworks
{
    /// <summary>
    /// Workshop items live in Application.persistentDataPath/steam_workshop/items/ID/ (item.json, preview.png,
    /// content/); the local user's subscriptions, installs and votes in steam_workshop/user.json. Every call that
    /// returns a SteamAPICall_t completes on the next SteamAPI.RunCallbacks.
    /// </summary>
    public static class SteamUGC
    {
        private const uint ResultsPerPage = 50;
        private const ulong FirstItemId = 100001;

        private sealed class Item
        {
            public ulong Id;
            public uint AppId;
            public ulong Owner;
            public string Title = string.Empty;
            public string Description = string.Empty;
            public string Language = string.Empty;
            public string Metadata = string.Empty;
            public ERemoteStoragePublishedFileVisibility Visibility = ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPrivate;
            public List<string> Tags = new List<string>();
            public Dictionary<string, string> KeyValueTags = new Dictionary<string, string>();
            public uint Created, Updated;
            public uint VotesUp, VotesDown, Subscriptions;
        }

        private sealed class UserState
        {
            public List<ulong> Subscribed = new List<ulong>();
            public List<ulong> Installed = new List<ulong>();
            public Dictionary<ulong, int> Votes = new Dictionary<ulong, int>();
        }

        private sealed class PendingUpdate
        {
            public ulong Id;
            public string Title, Description, Language, Metadata, ContentFolder, PreviewFile;
            public ERemoteStoragePublishedFileVisibility? Visibility;
            public List<string> Tags;
            public Dictionary<string, string> KeyValueTags = new Dictionary<string, string>();
        }

        private sealed class Query
        {
            public bool IsUserList;
            public EUGCQuery Order;
            public EUserUGCList List;
            public AccountID_t Account;
            public AppId_t App;
            public uint Page;
            public List<Item> Results = new List<Item>();
        }

        private static readonly Dictionary<ulong, PendingUpdate> s_updates = new Dictionary<ulong, PendingUpdate>();
        private static readonly Dictionary<ulong, Query> s_queries = new Dictionary<ulong, Query>();
        private static ulong s_nextHandle = 1;

        // ---- storage

        private static string Root { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "steam_workshop"); } }
        private static string ItemsDir { get { return Path.Combine(Root, "items"); } }
        private static string ItemDir(ulong id) { return Path.Combine(ItemsDir, id.ToString()); }
        private static string ContentDir(ulong id) { return Path.Combine(ItemDir(id), "content"); }
        private static string PreviewPath(ulong id) { return Path.Combine(ItemDir(id), "preview.png"); }
        private static string UserFile { get { return Path.Combine(Root, "user.json"); } }
        private static uint Now { get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        private static Item LoadItem(ulong id)
        {
            string file = Path.Combine(ItemDir(id), "item.json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<Item>(File.ReadAllText(file)) : null;
        }

        private static void SaveItem(Item item)
        {
            Directory.CreateDirectory(ItemDir(item.Id));
            File.WriteAllText(Path.Combine(ItemDir(item.Id), "item.json"), JsonConvert.SerializeObject(item, Formatting.Indented));
        }

        private static List<Item> AllItems()
        {
            var items = new List<Item>();
            if (!Directory.Exists(ItemsDir)) return items;
            foreach (string dir in Directory.GetDirectories(ItemsDir))
            {
                ulong id;
                Item item = ulong.TryParse(Path.GetFileName(dir), out id) ? LoadItem(id) : null;
                if (item != null) items.Add(item);
            }
            return items;
        }

        private static UserState LoadUser()
        {
            return File.Exists(UserFile) ? JsonConvert.DeserializeObject<UserState>(File.ReadAllText(UserFile)) : new UserState();
        }

        private static void SaveUser(UserState user)
        {
            Directory.CreateDirectory(Root);
            File.WriteAllText(UserFile, JsonConvert.SerializeObject(user, Formatting.Indented));
        }

        private static long FolderSize(string dir)
        {
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) : 0;
        }

        /// <summary>Replaces target by a copy of source (copied aside first, so source may be target itself).</summary>
        private static void ReplaceFolder(string source, string target)
        {
            string fresh = target + ".new";
            if (Directory.Exists(fresh)) Directory.Delete(fresh, true);
            Directory.CreateDirectory(fresh);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(fresh, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
            if (Directory.Exists(target)) Directory.Delete(target, true);
            Directory.Move(fresh, target);
        }

        private static bool IsInstalled(UserState user, ulong id)
        {
            return user.Installed.Contains(id) && Directory.Exists(ContentDir(id));
        }

        // ---- create and update

        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
        {
            // The stub ignores eFileType and stores no file type on the item, so GetQueryUGCResult
            // reports every item as a community item; Steam keeps the type the item was created
            // with.
            ulong id = Math.Max(FirstItemId, AllItems().Select(i => i.Id + 1).DefaultIfEmpty(FirstItemId).Max());
            uint now = Now;
            SaveItem(new Item { Id = id, AppId = nConsumerAppId.m_AppId, Owner = SteamAPI.LocalUser.m_SteamID, Created = now, Updated = now });
            Directory.CreateDirectory(ContentDir(id));
            return CallbackQueue.PostResult(new CreateItemResult_t { m_eResult = EResult.k_EResultOK, m_nPublishedFileId = new PublishedFileId_t(id) });
        }

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            ulong handle = s_nextHandle++;
            s_updates[handle] = new PendingUpdate { Id = nPublishedFileID.m_PublishedFileId };
            return new UGCUpdateHandle_t(handle);
        }

        private static bool Edit(UGCUpdateHandle_t handle, Action<PendingUpdate> change)
        {
            PendingUpdate update;
            if (!s_updates.TryGetValue(handle.m_UGCUpdateHandle, out update)) return false;
            change(update);
            return true;
        }

        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle) { return Edit(handle, u => u.Title = pchTitle ?? string.Empty); }
        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription) { return Edit(handle, u => u.Description = pchDescription ?? string.Empty); }
        public static bool SetItemUpdateLanguage(UGCUpdateHandle_t handle, string pchLanguage) { return Edit(handle, u => u.Language = pchLanguage ?? string.Empty); }
        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData) { return Edit(handle, u => u.Metadata = pchMetaData ?? string.Empty); }
        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility) { return Edit(handle, u => u.Visibility = eVisibility); }
        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags) { return Edit(updateHandle, u => u.Tags = pTags == null ? new List<string>() : pTags.ToList()); }
        public static bool AddItemKeyValueTag(UGCUpdateHandle_t handle, string pchKey, string pchValue) { return pchKey != null && Edit(handle, u => u.KeyValueTags[pchKey] = pchValue ?? string.Empty); }
        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder) { return Edit(handle, u => u.ContentFolder = pszContentFolder); }
        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile) { return Edit(handle, u => u.PreviewFile = pszPreviewFile); }

        /// <summary>Applies the update: the fields, a copy of the content folder and the preview file.</summary>
        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
        {
            // The change note is ignored and no history is kept, whereas Steam records each change
            // note with the item's update history. The content and preview are copied on the spot
            // instead of being uploaded.
            PendingUpdate update;
            s_updates.TryGetValue(handle.m_UGCUpdateHandle, out update);
            s_updates.Remove(handle.m_UGCUpdateHandle);
            Item item = update == null ? null : LoadItem(update.Id);
            EResult result = EResult.k_EResultOK;
            if (update == null) result = EResult.k_EResultInvalidParam;
            else if (item == null) result = EResult.k_EResultFileNotFound;
            else if (update.ContentFolder != null && !Directory.Exists(update.ContentFolder)) result = EResult.k_EResultFileNotFound;
            else if (update.PreviewFile != null && !File.Exists(update.PreviewFile)) result = EResult.k_EResultFileNotFound;
            if (result == EResult.k_EResultOK)
            {
                if (update.Title != null) item.Title = update.Title;
                if (update.Description != null) item.Description = update.Description;
                if (update.Language != null) item.Language = update.Language;
                if (update.Metadata != null) item.Metadata = update.Metadata;
                if (update.Visibility.HasValue) item.Visibility = update.Visibility.Value;
                if (update.Tags != null) item.Tags = update.Tags;
                foreach (var pair in update.KeyValueTags) item.KeyValueTags[pair.Key] = pair.Value;
                if (update.ContentFolder != null) ReplaceFolder(update.ContentFolder, ContentDir(item.Id));
                if (update.PreviewFile != null && Path.GetFullPath(update.PreviewFile) != Path.GetFullPath(PreviewPath(item.Id)))
                    File.Copy(update.PreviewFile, PreviewPath(item.Id), true);
                item.Updated = Now;
                SaveItem(item);
            }
            return CallbackQueue.PostResult(new SubmitItemUpdateResult_t
            {
                m_eResult = result,
                m_nPublishedFileId = new PublishedFileId_t(update == null ? 0 : update.Id)
            });
        }

        // ---- queries

        public static UGCQueryHandle_t CreateQueryAllUGCRequest(EUGCQuery eQueryType, EUGCMatchingUGCType eMatchingeMatchingUGCTypeFileType,
            AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            // The matching type argument is ignored, so items of every type match; Steam filters
            // the results by it. Only ranking by votes up and by total unique subscriptions is
            // honoured. Every other query type falls back to newest first, where Steam applies its
            // own order for each.
            return AddQuery(new Query { Order = eQueryType, App = nConsumerAppID == AppId_t.Invalid ? nCreatorAppID : nConsumerAppID, Page = unPage });
        }

        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType,
            EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            // The matching type and sort order arguments are ignored, and results always come
            // newest first. Any list other than Subscribed is treated as the account's own
            // published items, whereas Steam gives distinct results for lists such as voted on,
            // favorited or followed.
            return AddQuery(new Query
            {
                IsUserList = true, List = eListType, Account = unAccountID, Page = unPage,
                App = nConsumerAppID == AppId_t.Invalid ? nCreatorAppID : nConsumerAppID
            });
        }

        private static UGCQueryHandle_t AddQuery(Query query)
        {
            if (query.Page == 0) return UGCQueryHandle_t.Invalid;
            ulong handle = s_nextHandle++;
            s_queries[handle] = query;
            return new UGCQueryHandle_t(handle);
        }

        /// <summary>Runs the query over the local items; the page of results is read with GetQueryUGCResult.</summary>
        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            Query query;
            if (!s_queries.TryGetValue(handle.m_UGCQueryHandle, out query))
                return CallbackQueue.PostResult(new SteamUGCQueryCompleted_t { m_handle = handle, m_eResult = EResult.k_EResultInvalidParam });

            IEnumerable<Item> items = AllItems().Where(i => query.App == AppId_t.Invalid || i.AppId == query.App.m_AppId);
            IOrderedEnumerable<Item> ordered;
            if (query.IsUserList)
            {
                if (query.List == EUserUGCList.k_EUserUGCList_Subscribed)
                {
                    List<ulong> subscribed = LoadUser().Subscribed;
                    items = items.Where(i => subscribed.Contains(i.Id));
                }
                else
                    items = items.Where(i => new CSteamID(i.Owner).GetAccountID() == query.Account);
                ordered = items.OrderByDescending(i => i.Created);
            }
            else
            {
                items = items.Where(i => i.Visibility == ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic);
                if (query.Order == EUGCQuery.k_EUGCQuery_RankedByVotesUp) ordered = items.OrderByDescending(i => i.VotesUp);
                else if (query.Order == EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions) ordered = items.OrderByDescending(i => i.Subscriptions);
                else ordered = items.OrderByDescending(i => i.Created);
            }
            List<Item> all = ordered.ThenByDescending(i => i.Id).ToList();
            query.Results = all.Skip((int)((query.Page - 1) * ResultsPerPage)).Take((int)ResultsPerPage).ToList();
            return CallbackQueue.PostResult(new SteamUGCQueryCompleted_t
            {
                m_handle = handle,
                m_eResult = EResult.k_EResultOK,
                m_unNumResultsReturned = (uint)query.Results.Count,
                m_unTotalMatchingResults = (uint)all.Count
            });
        }

        private static Item QueryResult(UGCQueryHandle_t handle, uint index)
        {
            Query query;
            if (!s_queries.TryGetValue(handle.m_UGCQueryHandle, out query) || index >= query.Results.Count) return null;
            return query.Results[(int)index];
        }

        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            Item item = QueryResult(handle, index);
            pDetails = default(SteamUGCDetails_t);
            if (item == null) return false;
            string preview = PreviewPath(item.Id);
            uint votes = item.VotesUp + item.VotesDown;
            // The file type is fixed and the file name and URL are always empty here, where Steam
            // fills them from the item.
            pDetails = new SteamUGCDetails_t
            {
                m_nPublishedFileId = new PublishedFileId_t(item.Id),
                m_eResult = EResult.k_EResultOK,
                m_eFileType = EWorkshopFileType.k_EWorkshopFileTypeCommunity,
                m_nCreatorAppID = new AppId_t(item.AppId),
                m_nConsumerAppID = new AppId_t(item.AppId),
                m_rgchTitle = item.Title,
                m_rgchDescription = item.Description,
                m_ulSteamIDOwner = item.Owner,
                m_rtimeCreated = item.Created,
                m_rtimeUpdated = item.Updated,
                m_eVisibility = item.Visibility,
                m_rgchTags = string.Join(",", item.Tags),
                m_pchFileName = string.Empty,
                m_nFileSize = (int)FolderSize(ContentDir(item.Id)),
                m_nPreviewFileSize = File.Exists(preview) ? (int)new FileInfo(preview).Length : 0,
                m_rgchURL = string.Empty,
                m_unVotesUp = item.VotesUp,
                m_unVotesDown = item.VotesDown,
                m_flScore = votes == 0 ? 0f : (float)item.VotesUp / votes
            };
            return true;
        }

        /// <summary>A file:// URL of the item's preview, or an empty string when it has none.</summary>
        public static bool GetQueryUGCPreviewURL(UGCQueryHandle_t handle, uint index, out string pchURL, uint cchURLSize)
        {
            Item item = QueryResult(handle, index);
            pchURL = string.Empty;
            if (item == null) return false;
            if (File.Exists(PreviewPath(item.Id))) pchURL = new Uri(Path.GetFullPath(PreviewPath(item.Id))).AbsoluteUri;
            return true;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            return s_queries.Remove(handle.m_UGCQueryHandle);
        }

        // ---- subscriptions, install state, votes

        /// <summary>Subscribes and installs at once; the result, DownloadItemResult_t and ItemInstalled_t follow.</summary>
        public static SteamAPICall_t SubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            Item item = LoadItem(id);
            if (item == null)
                return CallbackQueue.PostResult(new RemoteStorageSubscribePublishedFileResult_t { m_eResult = EResult.k_EResultFileNotFound, m_nPublishedFileId = nPublishedFileID });
            UserState user = LoadUser();
            if (!user.Subscribed.Contains(id))
            {
                user.Subscribed.Add(id);
                item.Subscriptions++;
                SaveItem(item);
            }
            if (!user.Installed.Contains(id)) user.Installed.Add(id);
            SaveUser(user);
            SteamAPICall_t call = CallbackQueue.PostResult(new RemoteStorageSubscribePublishedFileResult_t { m_eResult = EResult.k_EResultOK, m_nPublishedFileId = nPublishedFileID });
            CallbackQueue.Post(new DownloadItemResult_t { m_unAppID = new AppId_t(item.AppId), m_nPublishedFileId = nPublishedFileID, m_eResult = EResult.k_EResultOK });
            CallbackQueue.Post(new ItemInstalled_t { m_unAppID = new AppId_t(item.AppId), m_nPublishedFileId = nPublishedFileID });
            return call;
        }

        public static SteamAPICall_t UnsubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            Item item = LoadItem(id);
            if (item == null)
                return CallbackQueue.PostResult(new RemoteStorageUnsubscribePublishedFileResult_t { m_eResult = EResult.k_EResultFileNotFound, m_nPublishedFileId = nPublishedFileID });
            UserState user = LoadUser();
            if (user.Subscribed.Remove(id) && item.Subscriptions > 0)
            {
                item.Subscriptions--;
                SaveItem(item);
            }
            user.Installed.Remove(id);
            SaveUser(user);
            return CallbackQueue.PostResult(new RemoteStorageUnsubscribePublishedFileResult_t { m_eResult = EResult.k_EResultOK, m_nPublishedFileId = nPublishedFileID });
        }

        public static uint GetSubscribedItems(PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
        {
            List<ulong> subscribed = LoadUser().Subscribed;
            int count = Math.Min(subscribed.Count, Math.Min((int)cMaxEntries, pvecPublishedFileID == null ? 0 : pvecPublishedFileID.Length));
            for (int i = 0; i < count; i++) pvecPublishedFileID[i] = new PublishedFileId_t(subscribed[i]);
            return (uint)count;
        }

        /// <summary>EItemState flags: subscribed, installed (the item's content folder is the install folder).</summary>
        public static uint GetItemState(PublishedFileId_t nPublishedFileID)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            UserState user = LoadUser();
            EItemState state = EItemState.k_EItemStateNone;
            if (user.Subscribed.Contains(id)) state |= EItemState.k_EItemStateSubscribed;
            if (IsInstalled(user, id)) state |= EItemState.k_EItemStateInstalled;
            return (uint)state;
        }

        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            Item item = LoadItem(id);
            punSizeOnDisk = 0;
            pchFolder = string.Empty;
            punTimeStamp = 0;
            if (item == null || !IsInstalled(LoadUser(), id)) return false;
            punSizeOnDisk = (ulong)FolderSize(ContentDir(id));
            pchFolder = ContentDir(id);
            punTimeStamp = item.Updated;
            return true;
        }

        /// <summary>Installs the item; DownloadItemResult_t follows on the next RunCallbacks.</summary>
        public static bool DownloadItem(PublishedFileId_t nPublishedFileID, bool bHighPriority)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            Item item = LoadItem(id);
            if (item == null) return false;
            UserState user = LoadUser();
            if (!user.Installed.Contains(id))
            {
                user.Installed.Add(id);
                SaveUser(user);
            }
            // bHighPriority is ignored; Steam uses it to move the item to the front of its
            // download queue. Unlike SubscribeItem, no ItemInstalled_t is posted.
            CallbackQueue.Post(new DownloadItemResult_t { m_unAppID = new AppId_t(item.AppId), m_nPublishedFileId = nPublishedFileID, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>Records the local user's vote (replacing an earlier one) in the item's counts.</summary>
        public static SteamAPICall_t SetUserItemVote(PublishedFileId_t nPublishedFileID, bool bVoteUp)
        {
            ulong id = nPublishedFileID.m_PublishedFileId;
            Item item = LoadItem(id);
            var result = new SetUserItemVoteResult_t { m_nPublishedFileId = nPublishedFileID, m_bVoteUp = bVoteUp, m_eResult = EResult.k_EResultOK };
            if (item == null)
            {
                result.m_eResult = EResult.k_EResultFileNotFound;
                return CallbackQueue.PostResult(result);
            }
            UserState user = LoadUser();
            int previous;
            if (user.Votes.TryGetValue(id, out previous))
            {
                if (previous > 0 && item.VotesUp > 0) item.VotesUp--;
                if (previous < 0 && item.VotesDown > 0) item.VotesDown--;
            }
            if (bVoteUp) item.VotesUp++; else item.VotesDown++;
            user.Votes[id] = bVoteUp ? 1 : -1;
            SaveItem(item);
            SaveUser(user);
            return CallbackQueue.PostResult(result);
        }
    }
}
