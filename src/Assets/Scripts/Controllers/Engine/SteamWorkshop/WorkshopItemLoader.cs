/*
 * Sends Steam UGC requests for Workshop items (subscribe, unsubscribe, download, vote) and handles
 * the results that arrive later. Subscribe, unsubscribe and vote calls return an API call handle,
 * which is bound to a CallResult so that a matching handler runs when that call completes.
 * Download and install events come through broadcast callbacks registered in the constructor.
 * Handlers log each result and show non-OK codes in the app's error window. They forward download
 * and install completions, and vote failures, to WorkshopContentController.
 */
using Assets.Scripts.Core;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine.SteamWorkshop
{
    public class WorkshopItemLoader
    {
        /// <summary>
        /// Broadcast registrations: these receive download and install events Steam reports, not
        /// only those started through DownloadItem here.
        /// </summary>
        Callback<DownloadItemResult_t> m_DownloadItemResult;
        Callback<ItemInstalled_t> m_ItemInstalled;

        /// <summary>
        /// Each CallResult follows one pending call at a time through Set, and binding a new handle
        /// replaces the earlier one.
        /// </summary>
        CallResult<RemoteStorageSubscribePublishedFileResult_t> OnRemoteStorageSubscribePublishedFileResultCallResult;
        CallResult<RemoteStorageUnsubscribePublishedFileResult_t> OnRemoteStorageUnsubscribePublishedFileResultCallResult;
        CallResult<SetUserItemVoteResult_t> OnSetUserItemVoteResultCallResult;

        /// <summary>
        /// All handlers are registered up front so that results arriving after any request already
        /// have a receiver.
        /// </summary>
        public WorkshopItemLoader()
        {
            m_DownloadItemResult = Callback<DownloadItemResult_t>.Create(OnDownloadItemResult);
            m_ItemInstalled = Callback<ItemInstalled_t>.Create(OnItemInstalled);


            OnRemoteStorageSubscribePublishedFileResultCallResult = CallResult<RemoteStorageSubscribePublishedFileResult_t>.Create(OnRemoteStorageSubscribePublishedFileResult);
            OnRemoteStorageUnsubscribePublishedFileResultCallResult = CallResult<RemoteStorageUnsubscribePublishedFileResult_t>.Create(OnRemoteStorageUnsubscribePublishedFileResult);
            OnSetUserItemVoteResultCallResult = CallResult<SetUserItemVoteResult_t>.Create(OnSetUserItemVoteResult);
        }


        public void SubscribeItem(PublishedFileId_t publishedFileId)
        {
            SteamAPICall_t hSteamAPICall = SteamUGC.SubscribeItem(publishedFileId);

            // Binding the returned handle routes this call's completion to
            // OnRemoteStorageSubscribePublishedFileResult.
            OnRemoteStorageSubscribePublishedFileResultCallResult.Set(hSteamAPICall);
        }

        public void UnsubscribeItem(PublishedFileId_t publishedFileId)
        {
            SteamAPICall_t hSteamAPICall = SteamUGC.UnsubscribeItem(publishedFileId);

            OnRemoteStorageUnsubscribePublishedFileResultCallResult.Set(hSteamAPICall);
        }

        public void DownloadItem(PublishedFileId_t publishedFileId)
        {
            // No handle comes back to bind; true requests high priority, and completion is
            // reported through the DownloadItemResult_t callback registered in the constructor.
            SteamUGC.DownloadItem(publishedFileId, true);
        }

        public void VoteUp(PublishedFileId_t publishedFileId)
        {
            SteamAPICall_t hSteamAPICall = SteamUGC.SetUserItemVote(publishedFileId, true);

            // Both vote directions share one CallResult, so a second vote issued before the first
            // completes takes over the binding, and only its result is handled.
            OnSetUserItemVoteResultCallResult.Set(hSteamAPICall);
        }

        public void VoteDown(PublishedFileId_t publishedFileId)
        {
            SteamAPICall_t hSteamAPICall = SteamUGC.SetUserItemVote(publishedFileId, false);

            OnSetUserItemVoteResultCallResult.Set(hSteamAPICall);
        }

        void OnRemoteStorageSubscribePublishedFileResult(RemoteStorageSubscribePublishedFileResult_t pCallback, bool bIOFailure)
        {
             Debug.Log(string.Concat(new object[]
             {
            "OnRemoteStorageSubscribePublishedFileResult [",
            1313,
            " - RemoteStorageSubscribePublishedFileResult] - ",
            pCallback.m_eResult,
            " -- ",
            pCallback.m_nPublishedFileId
             }));

            // A non-OK code is shown by its enum name, for example k_EResultFail, and no further
            // action is taken.
            if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
            }
        }

        void OnRemoteStorageUnsubscribePublishedFileResult(RemoteStorageUnsubscribePublishedFileResult_t pCallback, bool bIOFailure)
        {
             Debug.Log(string.Concat(new object[]
             {
            "[OnRemoteStorageUnsubscribePublishedFileResult",
            1315,
            " - RemoteStorageUnsubscribePublishedFileResult] - ",
            pCallback.m_eResult,
            " -- ",
            pCallback.m_nPublishedFileId
             }));

            if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
            }
        }


        void OnDownloadItemResult(DownloadItemResult_t pCallback)
        {
             Debug.Log(string.Concat(new object[]
             {
            "OnDownloadItemResult [",
            3406,
            " - DownloadItemResult_t] - ",
            pCallback.m_unAppID,
            " -- ",
            pCallback.m_nPublishedFileId,
            " -- ",
            pCallback.m_eResult
             }));

            // The error is shown, but the controller is still notified below, so OnDownloadItem
            // runs whether or not the download succeeded.
            if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
            }

            WorkshopContentController.OnDownloadItem(pCallback.m_nPublishedFileId);
        }


        void OnItemInstalled(ItemInstalled_t pCallback)
        {
            Debug.Log(string.Concat(new object[]
            {
            "OnItemInstalled [",
            3405,
            " - ItemInstalled_t] - ",
            pCallback.m_unAppID,
            " -- ",
            pCallback.m_nPublishedFileId
            }));

            // An install reports the same id to OnDownloadItem as a finished download does, so one
            // item can reach the controller through both this handler and OnDownloadItemResult.
            WorkshopContentController.OnDownloadItem(pCallback.m_nPublishedFileId);
        }


        void OnSetUserItemVoteResult(SetUserItemVoteResult_t pCallback, bool bIOFailure)
        {
            Debug.Log(string.Concat(new object[]
            {
            "[",
            3408,
            " - SetUserItemVoteResult] - ",
            pCallback.m_nPublishedFileId,
            " -- ",
            pCallback.m_eResult,
            " -- ",
            pCallback.m_bVoteUp
            }));

            // Only a failed vote reaches the controller, through OnErrorVote with the item id;
            // successful votes are just logged.
            if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);

                WorkshopContentController.OnErrorVote(pCallback.m_nPublishedFileId);

            }
        }




    }
}
