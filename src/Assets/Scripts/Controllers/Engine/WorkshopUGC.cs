/*
 * Loads Steam Workshop items into four in-memory lists: top rated, top subscribed, the user's
 * subscriptions and latest. Load clears the completion flags, registers a single query callback,
 * and reads level folders already on disk into the subscribed list. It then queues four queries on
 * a TaskExecutor, with a CanLoad step between them that passes only when the previous callback has
 * set currentState back to defaultState. currentState records which query is pending, so the
 * shared callback can pick the matching parser, release the query handle and reset the state.
 * Vote, download and removal methods then update the cached items and the locally saved level
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using Steamworks;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Controllers.Engine
{
    public class WorkshopUGC : MonoBehaviour
    {
        /// <summary>
        /// Limit on the top-rated and latest lists; their fill loops stop adding once a list holds
        /// this many items.
        /// </summary>
        private const int MAX_STORED_ITEMS = 30;
        /// <summary>
        /// 1-based page number for the next subscriptions query; it goes back to 1 once paging
        /// ends.
        /// </summary>
        private int _subPage = 1;
        /// <summary>
        /// Running total of subscription results returned across pages, compared with the total
        /// number of matches to decide whether another page is needed.
        /// </summary>
        private uint _subFetched = 0;
        /// <summary>
        /// Handle of the query in flight. Each Load method overwrites it and the completion handler
        /// releases it, so it is only valid between sending the query and handling its result.
        /// </summary>
        private UGCQueryHandle_t m_UGCQueryHandle;

        /// <summary>
        /// One call result shared by every query; the handler tells the queries apart by
        /// currentState, not by anything in the result itself.
        /// </summary>
        private CallResult<SteamUGCQueryCompleted_t>
            OnSteamUGCQueryCompletedCallResult;

        /// <summary>
        /// Runs the load steps in the order they were added; the CanLoad steps hold back the next
        /// request until the previous one has finished.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();
        /// <summary>
        /// These lists stay null until Load creates them, so the getters, vote and download methods
        /// must run after Load.
        /// </summary>
        private List<WorkshopItem> topRatedItems;
        private List<WorkshopItem> gameSubscribedItems;
        private List<WorkshopItem> latestItems;
        private List<WorkshopItem> topSubscribedItems;
        /// <summary>
        /// Subscribed ids, refilled from SteamUGC.GetSubscribedItems while the top-rated result is
        /// parsed.
        /// </summary>
        private List<PublishedFileId_t> allSubscribedItems;
        /// <summary>
        /// Each flag is set by its Parse method and cleared by Load; IsLoadAllComplete requires all
        /// four.
        /// </summary>
        private bool loadTopRatedComplete = false;
        private bool loadSubscribedComplete = false;
        private bool loadLatestComplete = false;
        private bool loadTopSubscribedComplete = false;


        /// <summary>
        /// Which query is awaiting its result. defaultState means no query is pending, and CanLoad
        /// checks for it.
        /// </summary>
        public enum UGSState
        {
            defaultState,
            downloadTopRate,
            downloadLatest,
            downloadSubscribed,
            downloadTopSubscribed,
        }

        private UGSState currentState = UGSState.defaultState;

        //--------- init
        public void Init()
        {
        }

        //--------- load
        public void Load()
        {
            // Cleared first so IsLoadAllComplete reports false until the new round of queries
            // finishes.
            loadTopRatedComplete = loadSubscribedComplete = loadLatestComplete = loadTopSubscribedComplete = false;

            // Binds OnSteamUGCQueryCompleted as the handler for every query sent through this call
            // result.
            OnSteamUGCQueryCompletedCallResult =
                CallResult<SteamUGCQueryCompleted_t>.Create(OnSteamUGCQueryCompleted);

            // New lists drop the results of any earlier Load.
            topRatedItems = new List<WorkshopItem>();
            allSubscribedItems = new List<PublishedFileId_t>();
            gameSubscribedItems = new List<WorkshopItem>();
            topSubscribedItems = new List<WorkshopItem>();
            latestItems = new List<WorkshopItem>();
            // Runs before any query, so items found on disk come ahead of Steam's subscription
            // results in gameSubscribedItems.
            LoadLocalItems();

            // Order is top rated, top subscribed, subscribed, latest. Latest runs last because its
            // parser merges in topSubscribedItems, which must already be filled.
            taskManager.AddInstantTask(new TaskAction(LoadTopUGC), false);
            taskManager.AddTask(new TaskFunction(CanLoad), false);

            taskManager.AddInstantTask(new TaskAction(LoadTopSubscribed), false);
            taskManager.AddTask(new TaskFunction(CanLoad), false);

            taskManager.AddInstantTask(new TaskAction(LoadSubscribedUGC), false);
            taskManager.AddTask(new TaskFunction(CanLoad), false);

            taskManager.AddInstantTask(new TaskAction(LoadLatestUGC), false);
        }

        /// <summary>
        /// Sets the state before sending so the callback routes the result to ParseTopUGC.
        /// </summary>
        private void LoadTopUGC()
        {
            currentState = UGSState.downloadTopRate;
            // Ranked by up-votes, items only, consumed by the running app, first page.
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByVotesUp,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);

            SteamAPICall_t hSteamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            // Binding the call lets OnSteamUGCQueryCompleted run when Steam answers.
            OnSteamUGCQueryCompletedCallResult.Set(hSteamAPICall);
        }

        private void LoadTopSubscribed()
        {
            currentState = UGSState.downloadTopSubscribed;
            // Ranked by total unique subscriptions; the state above sends the result to
            // ParseTopSubscribedUGC.
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);

            SteamAPICall_t hSteamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(hSteamAPICall);
        }

        private void LoadLatestUGC()
        {
            currentState = UGSState.downloadLatest;
            // Ranked by publication date; the state above sends the result to ParseLatestUGC.
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByPublicationDate,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);

            SteamAPICall_t hSteamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(hSteamAPICall);
        }

        private void LoadSubscribedUGC()
        {
            currentState = UGSState.downloadSubscribed;
            // Lists the current user's subscriptions for this app, newest first, starting at page
            // 1.
            m_UGCQueryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(),
                EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items,
                EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc,
                AppId_t.Invalid,
                SteamUtils.GetAppID(), 1);


            SteamAPICall_t hSteamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(hSteamAPICall);
        }

        private void LoadSubscribedUGCAdditional()
        {
            currentState = UGSState.downloadSubscribed;
            // Same query as LoadSubscribedUGC but for page _subPage, which the paging logic in
            // GetSubscribedWorkshopItems has already advanced.
            m_UGCQueryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(),
                EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items,
                EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc,
                AppId_t.Invalid,
                SteamUtils.GetAppID(), (uint) _subPage);


            SteamAPICall_t hSteamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(hSteamAPICall);
        }

        public List<WorkshopItem> GetTopRatedItemList() => topRatedItems;
        public List<WorkshopItem> GetSubscribedItemList() => gameSubscribedItems;
        public List<WorkshopItem> GetLatestItemList() => latestItems;

        /// <summary>
        /// True when any subscribed item has this id. It is a linear scan, and an empty list gives
        /// false.
        /// </summary>
        public bool GetIfItemSubscribed(PublishedFileId_t publishedFileIdT)
        {
            return gameSubscribedItems.Where((item => item.publishedFileId == publishedFileIdT)).Count() > 0 ? true : false;
        }

        public bool GetIfLatestItem(PublishedFileId_t publishedFileIdT)
        {
            return latestItems.Where((item => item.publishedFileId == publishedFileIdT)).Count() > 0 ? true : false;
        }

        public bool GetIfTopItem(PublishedFileId_t publishedFileIdT)
        {
            return topRatedItems.Where((item => item.publishedFileId == publishedFileIdT)).Count() > 0 ? true : false;
        }

        /// <summary>
        /// True only when no query is pending and all four lists have been parsed at least once
        /// since the last Load.
        /// </summary>
        public bool IsLoadAllComplete()
        {
            return currentState == UGSState.defaultState && loadLatestComplete && loadSubscribedComplete &&
                   loadTopRatedComplete && loadTopSubscribedComplete;
        }

        /// <summary>
        /// Passed to the task queue as a gate: true once the last callback has reset currentState.
        /// </summary>
        public bool CanLoad()
        {
            return currentState == UGSState.defaultState;
        }

        /// <summary>
        /// Handles the result of any of the queries, sent to one parser according to currentState.
        /// </summary>
        private void OnSteamUGCQueryCompleted(SteamUGCQueryCompleted_t pCallback, bool bIOFailure)
        {

            Debug.Log("[" + SteamUGCQueryCompleted_t.k_iCallback + " - SteamUGCQueryCompleted_t] - " +
                pCallback.m_handle + " -- " +
                pCallback.m_eResult + " -- " +
                pCallback.m_unNumResultsReturned + " -- " +
                pCallback.m_unTotalMatchingResults + " -- " +
                pCallback.m_bCachedData);


            // A failed result is shown to the user, but it still goes on to its parser below,
            // which then reads whatever results the query reports.
            if(pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
            }

            // Each branch parses, releases the handle and resets the state; the reset is what lets
            // the next queued CanLoad step pass.
            if (currentState == UGSState.downloadTopRate)
            {
                ParseTopUGC(pCallback);
                SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
                currentState = UGSState.defaultState;
                return;
            }

            if (currentState == UGSState.downloadTopSubscribed)
            {
                ParseTopSubscribedUGC(pCallback);
                SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
                currentState = UGSState.defaultState;
                return;
            }
            if (currentState == UGSState.downloadSubscribed)
            {
                ParseSubscribedUGC(pCallback);
                SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
                currentState = UGSState.defaultState;
                return;
            }
            if (currentState == UGSState.downloadLatest)
            {
                ParseLatestUGC(pCallback);
                SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
                currentState = UGSState.defaultState;
                return;
            }
        }

        private void ParseTopUGC(SteamUGCQueryCompleted_t pCallback)
        {
            // Sizes the subscribed-id buffer by the number of results this query returned.
            GetSubscribedItems((int) pCallback.m_unNumResultsReturned);
            GetTopWorkshopItems(pCallback);
            loadTopRatedComplete = true;
        }

        private void ParseTopSubscribedUGC(SteamUGCQueryCompleted_t pCallback)
        {
            GetTopSubscribedWorkshopItems(pCallback);
            loadTopSubscribedComplete = true;
        }

        /// <summary>
        /// Also handles the extra pages, so the flag is already true after the first page of
        /// subscriptions.
        /// </summary>
        private void ParseSubscribedUGC(SteamUGCQueryCompleted_t pCallback)
        {
            GetSubscribedWorkshopItems(pCallback);
            loadSubscribedComplete = true;
        }

        private void ParseLatestUGC(SteamUGCQueryCompleted_t pCallback)
        {
            GetLatestWorkshopItems(pCallback);
            loadLatestComplete = true;
        }


        /// <summary>
        /// Fills topRatedItems from the current query, up to MAX_STORED_ITEMS.
        /// </summary>
        private void GetTopWorkshopItems(SteamUGCQueryCompleted_t pCallback)
        {
            Debug.Log("GetTopWorkshopItems");
            SteamUGCDetails_t ugcDetails;
            for (uint i = 0; i < pCallback.m_unNumResultsReturned; ++i)
            {
                if (topRatedItems.Count >= MAX_STORED_ITEMS)
                    break;

                // Results whose details or preview URL cannot be read are skipped, not added.
                bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out ugcDetails);
                if (!bResult)
                    continue;

                string pchURL;
                // Preview URL read into a buffer of up to 1024 characters.
                bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out pchURL, 1024u);

                if (!bResult)
                    continue;

                // Local download or install state of the item, cast to the EItemState flags.
                EItemState
                    state = (EItemState) SteamUGC.GetItemState(ugcDetails.m_nPublishedFileId);

                WorkshopItem
                    item = new WorkshopItem(ugcDetails, pchURL);


                string pInstalledFolder;

                ulong pItemID;
                uint unSizeOnDisk;
                bResult = SteamUGC.GetItemInstallInfo(ugcDetails.m_nPublishedFileId, out pItemID,
                    out pInstalledFolder,
                    1024u, out unSizeOnDisk);


                // Combines the item's state with its install folder as reported by Steam.
                item.SetCurrentState(state, pInstalledFolder);
                // Restores the vote the user stored locally for this level.
                item.Vote(WorkshopFileController.GetVoteLocalFileLevelData(ugcDetails.m_nPublishedFileId));
                topRatedItems.Add(item);
            }

            Debug.Log("GetTopWorkshopItems =" + topRatedItems.Count);
        }


        /// <summary>
        /// Appends one page of the user's subscriptions to gameSubscribedItems, with no size cap,
        /// and queues the next page when more remain.
        /// </summary>
        private void GetSubscribedWorkshopItems(SteamUGCQueryCompleted_t pCallback)
        {
            Debug.Log("GetSubscribedWorkshopItems");

            SteamUGCDetails_t ugcDetails;
            // Loops up to the total number of matches, not the number returned on this page.
            for (uint i = 0; i < pCallback.m_unTotalMatchingResults; ++i)

            {
                bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out ugcDetails);
                if (!bResult)
                    continue;

                string pchURL;
                bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out pchURL, 1024u);
                if (!bResult)
                    continue;

                EItemState
                    state = (EItemState) SteamUGC.GetItemState(ugcDetails.m_nPublishedFileId);

                WorkshopItem
                    item = new WorkshopItem(ugcDetails, pchURL);


                string pInstalledFolder;

                ulong pItemID;
                uint unSizeOnDisk;
                bResult = SteamUGC.GetItemInstallInfo(ugcDetails.m_nPublishedFileId, out pItemID,
                    out pInstalledFolder,
                    1024u, out unSizeOnDisk);


                item.SetCurrentState(state, pInstalledFolder);
                item.Vote(WorkshopFileController.GetVoteLocalFileLevelData(ugcDetails.m_nPublishedFileId));
                gameSubscribedItems.Add(item);
            }

            // Example: with 120 matches and 50 results per page, after page 1 the running total is
            // 50, below 120, so page 2 is queued. After page 3 the total is 120 and paging stops.
            // A page with no results also stops paging.
            _subFetched += pCallback.m_unNumResultsReturned;
            if (pCallback.m_unNumResultsReturned > 0 && pCallback.m_unTotalMatchingResults > _subFetched)
            {
                _subPage++;
                // Queued behind any tasks already waiting, so the next page is requested only when
                // no other query is pending.
                taskManager.AddTask(new TaskFunction(CanLoad), false);
                taskManager.AddInstantTask(new TaskAction(LoadSubscribedUGCAdditional), false);
            }
            else
            {
                // Reset so the next Load starts again from page 1.
                _subPage = 1;
                _subFetched = 0;
            }


            Debug.Log("GetSubscribedWorkshopItems =" + gameSubscribedItems.Count);
        }


        /// <summary>
        /// Fills latestItems from the newest items, up to MAX_STORED_ITEMS, then tops the list up
        /// from the top-subscribed items.
        /// </summary>
        private void GetLatestWorkshopItems(SteamUGCQueryCompleted_t pCallback)
        {
            Debug.Log("GetLatestWorkshopItems");

            SteamUGCDetails_t ugcDetails;
            for (uint i = 0; i < pCallback.m_unNumResultsReturned; ++i)
            {
                if (latestItems.Count >= MAX_STORED_ITEMS)
                    break;

                bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out ugcDetails);
                if (!bResult)
                    continue;


                string pchURL;
                bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out pchURL, 1024u);
                if (!bResult)
                    continue;


                EItemState
                    state = (EItemState) SteamUGC.GetItemState(ugcDetails.m_nPublishedFileId);

                WorkshopItem
                    item = new WorkshopItem(ugcDetails, pchURL);


                string pInstalledFolder;

                ulong pItemID;
                uint unSizeOnDisk;
                bResult = SteamUGC.GetItemInstallInfo(ugcDetails.m_nPublishedFileId, out pItemID,
                    out pInstalledFolder,
                    1024u, out unSizeOnDisk);

                item.SetCurrentState(state, pInstalledFolder);
                item.Vote(WorkshopFileController.GetVoteLocalFileLevelData(ugcDetails.m_nPublishedFileId));

                // Levels the user has already completed, according to local data, are left out of
                // the latest list.
                if (!WorkshopFileController.IsCompletedLevelLocalFileLevelData(ugcDetails.m_nPublishedFileId))
                    latestItems.Add(item);
            }

            // Runs after the cap loop, so the list can grow past the count reached by the newest
            // items.
            AddItemsToLatestListFromTopSubscribedList();

            Debug.Log("GetLatestWorkshopItems =" + latestItems.Count);
        }

        /// <summary>
        /// Collects the most-subscribed items into topSubscribedItems; unlike the other lists, no
        /// stored vote is applied to them.
        /// </summary>
        private void GetTopSubscribedWorkshopItems(SteamUGCQueryCompleted_t pCallback)
        {
            Debug.Log("GetTopSubscribedWorkshopItems");

            SteamUGCDetails_t ugcDetails;
            for (uint i = 0; i < pCallback.m_unNumResultsReturned; ++i)
            {
                if (latestItems.Count >= MAX_STORED_ITEMS)
                    break;


                bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out ugcDetails);
                if (!bResult)
                    continue;


                string pchURL;
                bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out pchURL, 1024u);
                if (!bResult)
                    continue;


                EItemState
                    state = (EItemState) SteamUGC.GetItemState(ugcDetails.m_nPublishedFileId);

                WorkshopItem
                    item = new WorkshopItem(ugcDetails, pchURL);


                string pInstalledFolder;
                ulong pItemID;
                uint unSizeOnDisk;
                bResult = SteamUGC.GetItemInstallInfo(ugcDetails.m_nPublishedFileId, out pItemID,
                    out pInstalledFolder,
                    1024u, out unSizeOnDisk);


                item.SetCurrentState(state, pInstalledFolder);
                topSubscribedItems.Add(item);
            }


            Debug.Log("GetTopSubscribedWorkshopItems =" + topSubscribedItems.Count);
        }


        /// <summary>
        /// Appends top-subscribed items whose id is not yet in latestItems, stopping once the count
        /// check passes.
        /// </summary>
        private void AddItemsToLatestListFromTopSubscribedList()
        {
            foreach (WorkshopItem item in topSubscribedItems)
            {
                if (latestItems.Count > MAX_STORED_ITEMS)
                    break;

                if (!ItemExistsInList(latestItems, item.publishedFileId))
                    latestItems.Add(item);
            }
        }

        /// <summary>
        /// Linear search by published file id; an empty list gives false.
        /// </summary>
        private bool ItemExistsInList(List<WorkshopItem> list, PublishedFileId_t id)
        {
            foreach (WorkshopItem item in list)
            {
                if (item.publishedFileId == id)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces allSubscribedItems with the ids Steam writes into a buffer of max entries.
        /// Every slot of the buffer is copied, whatever count Steam returns.
        /// </summary>
        private void GetSubscribedItems(int max)
        {
            allSubscribedItems.Clear();
            PublishedFileId_t[] pPublishedFileIDs = new PublishedFileId_t[max];

            uint items = SteamUGC.GetSubscribedItems(pPublishedFileIDs, (uint) pPublishedFileIDs.Length);

            foreach (PublishedFileId_t item in pPublishedFileIDs)
            {
                allSubscribedItems.Add(item);
            }
        }

        /// <summary>
        /// Writes a single item's details result to the log, first its header and then each detail
        /// field on one line.
        /// </summary>
        private void OnSteamUGCRequestUGCDetailsResult(SteamUGCRequestUGCDetailsResult_t pCallback, bool bIOFailure)
        {
            Debug.Log("[" + SteamUGCRequestUGCDetailsResult_t.k_iCallback + " - SteamUGCRequestUGCDetailsResult_t] - " +
                pCallback.m_details + " -- " +
                pCallback.m_bCachedData);

            Debug.Log(pCallback.m_details.m_nPublishedFileId +
                " -- " + pCallback.m_details.m_eResult +
                " -- " + pCallback.m_details.m_eFileType +
                " -- " + pCallback.m_details.m_nCreatorAppID +
                " -- " + pCallback.m_details.m_nConsumerAppID +
                " -- " + pCallback.m_details.m_rgchTitle +
                " -- " + pCallback.m_details.m_rgchDescription +
                " -- " + pCallback.m_details.m_ulSteamIDOwner +
                " -- " + pCallback.m_details.m_rtimeCreated +
                " -- " + pCallback.m_details.m_rtimeUpdated +
                " -- " + pCallback.m_details.m_rtimeAddedToUserList +
                " -- " + pCallback.m_details.m_eVisibility +
                " -- " + pCallback.m_details.m_bBanned +
                " -- " + pCallback.m_details.m_bAcceptedForUse +
                " -- " + pCallback.m_details.m_bTagsTruncated +
                " -- " + pCallback.m_details.m_rgchTags +
                " -- " + pCallback.m_details.m_hFile +
                " -- " + pCallback.m_details.m_hPreviewFile +
                " -- " + pCallback.m_details.m_pchFileName +
                " -- " + pCallback.m_details.m_nFileSize +
                " -- " + pCallback.m_details.m_nPreviewFileSize +
                " -- " + pCallback.m_details.m_rgchURL +
                " -- " + pCallback.m_details.m_unVotesUp +
                " -- " + pCallback.m_details.m_unVotesDown +
                " -- " + pCallback.m_details.m_flScore +
                " -- " + pCallback.m_details.m_unNumChildren);
        }


        /// <summary>
        /// Marks a finished download: refreshes the matching cached items, adds them to the
        /// subscribed list and records the level in the save game.
        /// </summary>
        public void OnDownloadItem(PublishedFileId_t id)
        {
            EItemState state = (EItemState) SteamUGC.GetItemState(id);
            string pszFolder;
            ulong pItemID;
            uint unSizeOnDisk;
            bool bResult = SteamUGC.GetItemInstallInfo(id, out pItemID, out pszFolder,
                1024u, out unSizeOnDisk);

            // A match in the top-rated or latest list is marked downloaded, given the fresh state
            // and folder, and appended to gameSubscribedItems.
            topRatedItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(id))
                {
                    item.SetDownloadedState();
                    item.SetCurrentState(state, pszFolder);
                    gameSubscribedItems.Add(item);
                }
            });

            latestItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(id))
                {
                    item.SetDownloadedState();
                    item.SetCurrentState(state, pszFolder);
                    gameSubscribedItems.Add(item);
                }
            });

            // The 64-bit id is cast to int before it is stored, and the save is written straight
            // away.
            SaveGameController.Instance.GetSaveGameData().AddWorkshopLevel((int) (ulong) id);
            SaveGameController.Instance.Save();
        }


        /// <summary>
        /// Adds levels stored on disk to gameSubscribedItems, using the level data saved locally
        /// for each folder.
        /// </summary>
        public void LoadLocalItems()
        {
            Debug.Log("LoadLocalItems");

            WorkshopFileController.LoadLocalFileLevelDataList();

            // If the workshop data folder does not exist, nothing is added.
            if (Directory.Exists(WorkshopFileController.Instance.workshopFilesDataPath))
            {
                string[] directories =
                    Directory.GetDirectories(WorkshopFileController.Instance.workshopFilesDataPath);

                foreach (string directory in directories)
                {
                    // Removing the base path leaves the folder name, which is the key used to look
                    // up the local level data.
                    string newDirectory = directory.Replace(WorkshopFileController.Instance.workshopFilesDataPath,
                        string.Empty);

                    bool result = WorkshopFileController.IsContainsLocalFileLevelDataInList(newDirectory);

                    if (result)
                    {
                        LocalFileWorkshopLevelData.LocalFileWorkshopLevelDataKeyValue fileWorkshopLevelData =
                            WorkshopFileController.GetLocalFileLevelData(newDirectory);


                        if (fileWorkshopLevelData != null)
                        {
                            // The published id is stored as a string and is parsed as a 32-bit
                            // integer before it is widened.
                            PublishedFileId_t id =
                                new PublishedFileId_t((ulong) Int32.Parse(fileWorkshopLevelData.publishedFileId));

                            Debug.Log("LoadLocalItems = " + fileWorkshopLevelData.itemPreviewPath);

                            // The current Steam user is recorded as the owner, and the folder name
                            // is passed as the last argument.
                            WorkshopItem item = new WorkshopItem(id, fileWorkshopLevelData.title,
                                fileWorkshopLevelData.description, fileWorkshopLevelData.itemPreviewPath,
                                (ulong) SteamUser.GetSteamID(), newDirectory);

                            // State None with the full directory path, since these items come from
                            // disk, not from a Steam query.
                            item.SetCurrentState(EItemState.k_EItemStateNone, directory);
                            item.Vote(fileWorkshopLevelData.userVote);

                            gameSubscribedItems.Add(item);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Up-votes matching items in the top-rated and subscribed lists, not latest, then saves
        /// the vote to local data.
        /// </summary>
        public void UpVote(PublishedFileId_t publishedFileId, bool isCompleted = false)
        {
            topRatedItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(publishedFileId))
                {
                    item.UpVote();
                }
            });

            gameSubscribedItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(publishedFileId))
                {
                    item.UpVote();
                }
            });

            // Stores +1 together with the completion flag in the local level data.
            WorkshopFileController.VoteLocalFileData(publishedFileId, 1, isCompleted);
        }

        public void DownVote(PublishedFileId_t publishedFileId, bool isCompleted = false)
        {
            topRatedItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(publishedFileId))
                {
                    item.DownVote();
                }
            });

            gameSubscribedItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(publishedFileId))
                {
                    item.DownVote();
                }
            });

            // Stores -1 together with the completion flag in the local level data.
            WorkshopFileController.VoteLocalFileData(publishedFileId, -1, isCompleted);
        }

        /// <summary>
        /// Removes one item with this id from latestItems. If several match, the last one is
        /// removed; if none match, nothing changes.
        /// </summary>
        public void RemoveFromLatest(PublishedFileId_t publishedFileId)
        {
            WorkshopItem itemToRemove = null;
            latestItems.ForEach((WorkshopItem item) =>
            {
                if (item.publishedFileId.Equals(publishedFileId))
                {
                    itemToRemove = item;
                }
            });

            if (itemToRemove != null)
                latestItems.Remove(itemToRemove);
        }
    }
}
