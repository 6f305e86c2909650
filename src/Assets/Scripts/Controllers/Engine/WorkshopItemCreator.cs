/*
 * Publishes a Steam Workshop item as a chain of asynchronous steps: create an item, submit its
 * title, description, tags, content folder and preview, subscribe the user to it, then clear
 * state. CreateAndUpdateItem queues these steps on a TaskExecutor, with IsCreated and IsUpdated
 * checks placed between them. Those flags are set only by the CallResult handlers that run when
 * CreateItem and SubmitItemUpdate finish. UpdateExistedItem queues only the submit and reset
 * steps, for an item that already has an id. The item id, update handle, flags and completion
 * actions are shared instance state until Reset clears them.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
    public class WorkshopItemCreator
    {
        private string localPath = "template0";
        /// <summary>
        /// Written by OnCreateItemResult or UpdateItem and read by the queued steps; set back to
        /// Invalid by Reset at the end of each chain.
        /// </summary>
        private PublishedFileId_t m_PublishedFileId;
        private UGCUpdateHandle_t m_UGCUpdateHandle;

        private TaskExecutor taskManager = new TaskExecutor();

        CallResult<CreateItemResult_t> OnCreateItemResultCallResult;
        CallResult<SubmitItemUpdateResult_t> OnSubmitItemUpdateResultCallResult;

        bool isCreated = false;
        bool isUpdated = false;

        Action onCreateItemAction;
        Action onUpdateItemAction;

        public WorkshopItemCreator()
        {
            OnCreateItemResultCallResult = CallResult<CreateItemResult_t>.Create(OnCreateItemResult);
            OnSubmitItemUpdateResultCallResult = CallResult<SubmitItemUpdateResult_t>.Create(OnSubmitItemUpdateResult);
        }

        public void CreateAndUpdateItem(string path, string[] tags, string title, string description)
        {
            taskManager.AddInstantTask(new TaskAction(() => CreateItem()), false);
            taskManager.AddTask(new TaskFunction(() => IsCreated()), false);

            // The id is read inside the lambda when the task runs, not when it is queued, so it
            // picks up the value OnCreateItemResult stored.
            taskManager.AddInstantTask(new TaskAction(() => UpdateItem(GetPublishedFileId(), path, tags, title, description)), false);
            taskManager.AddTask(new TaskFunction(() => IsUpdated()), false);

            taskManager.AddInstantTask(new TaskAction(() => WorkshopContentController.SubscribeItem(GetPublishedFileId())), false);

            // Reset is queued last so that flags, id and actions from this run do not carry into
            // the next one.
            taskManager.AddInstantTask(new TaskAction(() => Reset()), false);
        }

        public void UpdateExistedItem(PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
        {
            taskManager.AddInstantTask(new TaskAction(() => UpdateItem(publishedFileId, path, tags, title, description)), false);
            taskManager.AddTask(new TaskFunction(() => IsUpdated()), false);
            taskManager.AddInstantTask(new TaskAction(() => Reset()), false);
        }

        public void CreateItem()
        {
            SteamAPICall_t hSteamAPICall = SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeCommunity);
            OnCreateItemResultCallResult.Set(hSteamAPICall);
        }

        public void OnCreateItemResult(CreateItemResult_t pCallback, bool bIOFailure)
        {
            // The id and flag are set before the result code is checked, so a failed creation
            // still sets isCreated, with whatever id Steam returned.
            m_PublishedFileId = pCallback.m_nPublishedFileId;
            isCreated = true;

            // Registered actions run before the error and legal-agreement checks below.
            if (onCreateItemAction != null)
            {
                onCreateItemAction();
            }

            Debug.Log(string.Concat(new object[]
            {
            "[",
            3403,
            " - CreateItemResult_t] - ",
            pCallback.m_eResult,
            " -- ",
            pCallback.m_nPublishedFileId,
            " -- ",
            pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement
            }));

            if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);
            }
            // The legal-agreement prompt gets the id just stored from this result.
            if (pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement)
            {
                WorkshopContentController.ShowLegalAgreement(m_PublishedFileId);
            }
        }

        public void UpdateItem(PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
        {
            m_PublishedFileId = publishedFileId;

            m_UGCUpdateHandle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), m_PublishedFileId);

            // Cleared before submitting so that a true left by an earlier update is not read as
            // completion of this one.
            isUpdated = false;

            Debug.Log("WorkshopCreateItem::UpdateItem publishedFileId=" + publishedFileId + " path=" + path);

            SteamUGC.SetItemTitle(m_UGCUpdateHandle, title);
            SteamUGC.SetItemDescription(m_UGCUpdateHandle, description);
            SteamUGC.SetItemUpdateLanguage(m_UGCUpdateHandle, "english");
            // Metadata is empty here, and the change note passed to SubmitItemUpdate below is
            // empty too.
            SteamUGC.SetItemMetadata(m_UGCUpdateHandle, string.Empty);
            SteamUGC.SetItemVisibility(m_UGCUpdateHandle, ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic);

            var isKeyValueTag = SteamUGC.AddItemKeyValueTag(m_UGCUpdateHandle, "Level", "Miamy");
            Debug.Log("isKeyValueTag=" + isKeyValueTag);

            SteamUGC.SetItemTags(m_UGCUpdateHandle, tags);
            // Content is the whole folder and the preview lies inside it; for path "C:/lvl" these
            // become "C:/lvl/" and "C:/lvl/preview.png".
            SteamUGC.SetItemContent(m_UGCUpdateHandle, path + "/");
            SteamUGC.SetItemPreview(m_UGCUpdateHandle, path + "/preview.png");

            SteamAPICall_t hSteamAPICall = SteamUGC.SubmitItemUpdate(m_UGCUpdateHandle, string.Empty);
            OnSubmitItemUpdateResultCallResult.Set(hSteamAPICall);
        }

        void OnSubmitItemUpdateResult(SubmitItemUpdateResult_t pCallback, bool bIOFailure)
        {
            Debug.Log(string.Concat(new object[]
            {
            "[",
            3404,
            " - SubmitItemUpdateResult_t] - ",
            pCallback.m_eResult,
            " -- ",
            pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement

            }));

            
            if (pCallback.m_eResult != EResult.k_EResultOK)
            {

                App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);
            }

            // Set whether or not the submit succeeded, after any error is shown, so IsUpdated also
            // turns true after a failure.
            isUpdated = true;

            if (onUpdateItemAction != null)
            {
                onUpdateItemAction();
            }
        }


        public bool IsCreated()
        {
            return isCreated;
        }

        public bool IsUpdated()
        {
            return isUpdated;
        }

        public PublishedFileId_t GetPublishedFileId()
        {
            return m_PublishedFileId;
        }

        public void Reset()
        {
            // Handle and id go back to Invalid, so GetPublishedFileId returns Invalid until the
            // next creation or update stores a new id.
            m_UGCUpdateHandle = UGCUpdateHandle_t.Invalid;
            m_PublishedFileId = PublishedFileId_t.Invalid;

            isCreated = false;
            isUpdated = false;

            onCreateItemAction = null;
            onUpdateItemAction = null;
        }


        public void OnCreateItemAction(Action act)
        {
            // Actions accumulate with +=, so each registered action runs on every result until
            // Reset drops them all.
            onCreateItemAction += act;
        }

        public void OnUpdateItemAction(Action act)
        {
            onUpdateItemAction += act;
        }
    }
}
