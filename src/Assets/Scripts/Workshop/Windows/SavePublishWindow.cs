/*
 * Runs a window where the user enters a level title and description, then saves, publishes or
 * updates the workshop level. Init creates the window from a prefab, finds its child widgets by
 * name and hides the three action buttons. ShowWindow then shows the one button that matches the
 * requested mode and fills the inputs from the stored workshop data. Each action trims both inputs
 * and goes ahead only when neither is empty. A save closes the window at once, while publish and
 * update lock the window behind a loading overlay until OnFinishPublishing runs as the completion
 * callback.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;

using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    public class SavePublishWindow : WindowBase
    {
        private ButtonBase _saveLevelButton;
        private ButtonBase _publishLevelButton;
        private ButtonBase _updateLevelButton;
        private ButtonBase _cancelButton;
        private ButtonBase _closeWindowButton;

        private UIPanel _titlePanel;
        private UIInput _titleInput;

        private UIPanel _descriptionPanel;
        private UIInput _descriptionInput;

        private UILabel _windowHeader;

        /// <summary>
        /// Chooses which action button and header text ShowWindow shows. Any value outside these
        /// three leaves the buttons and header as they were.
        /// </summary>
        public enum SavePublishType
        {
            SaveType,
            PublishType,
            UpdateType
        }

        /// <summary>
        /// Loading overlay that Init hides, OnPublishing shows and OnFinishPublishing hides again.
        /// </summary>
        private GameObject _loadingWindow;

        /// <summary>
        /// Every field is assigned here, so Init must run before any other member. The lookups
        /// depend on the child names inside the prefab. Returning this lets the caller keep the
        /// window as a WindowBase.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            //Create Uipanel
            var uiPanel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Workshop/SavePublishWindow")).GetComponent<UIPanel>();
            
            base.Init(uiPanel, windowtid);
            _windowHeader = DragContent.gameObject.GetChildByName("Header").GetComponent<UILabel>();

            _loadingWindow = DragContent.gameObject.GetChildByName("LoadingWindow");
            GOManager.SetActive(_loadingWindow, false);


            _saveLevelButton = AddButton(DragContent.gameObject.GetChildByName("SaveButton").GetComponent<UIButton>(), SaveAction, "button");
            _publishLevelButton = AddButton(DragContent.gameObject.GetChildByName("PublishButton").GetComponent<UIButton>(), PublishAction, "button");
            
            _updateLevelButton = AddButton(DragContent.gameObject.GetChildByName("UpdateButton").GetComponent<UIButton>(), UpdateAction, "button");

            _closeWindowButton = AddButton(DragContent.gameObject.GetChildByName("CloseWindowButton").GetComponent<UIButton>(), CloseWindowAction, "button");

            // This runs after the three action buttons exist and before the cancel button is
            // added. It never touches cancel or close, so those two stay visible in every mode.
            HideButtons();



            // Cancel and the close button share CloseWindowAction, so both reset the action
            // buttons and hide the window the same way.
            _cancelButton = AddButton(DragContent.gameObject.GetChildByName("CancelButton").GetComponent<UIButton>(), CloseWindowAction, "button");

            _titlePanel = DragContent.gameObject.GetChildByName("TitlePanel").GetComponent<UIPanel>();
            _titleInput = _titlePanel.gameObject.GetChildByName("TitleInput").GetComponent<UIInput>();

            _descriptionPanel = DragContent.gameObject.GetChildByName("DescriptionPanel").GetComponent<UIPanel>();
            _descriptionInput = _descriptionPanel.gameObject.GetChildByName("DescriptionInput").GetComponent<UIInput>();

            CanShowInPlayMode = true;
            SetPosition(new Vector3(0, 210, -355));

            return this;
        }

        /// <summary>
        /// Trimming first means whitespace-only input counts as empty. For example, a title of "
        /// " becomes "" and the save is refused with only a log message. The window stays open for
        /// another try.
        /// </summary>
        private void SaveAction()
        {
            TrimText();

            if (_titleInput.value.Length > 0 && _descriptionInput.value.Length > 0)
            {
                Debug.Log("Title:");
                Debug.Log(_titleInput.value);
                Debug.Log("Description:");
                Debug.Log(_descriptionInput.value);
                SavingLevel();
            }
            else
            {
                Debug.Log("Please enter text");
            }
        }

        /// <summary>
        /// Runs the same checks as SaveAction, but a valid entry starts the asynchronous update
        /// path instead of a plain save.
        /// </summary>
        private void UpdateAction()
        {
            TrimText();
            
            if (_titleInput.value.Length > 0 && _descriptionInput.value.Length > 0)
            {
                Debug.Log("Title:");
                Debug.Log(_titleInput.value);
                Debug.Log("Description:");
                Debug.Log(_descriptionInput.value);
                UpdatingLevel();
            }
            else
            {
                Debug.Log("Please enter text");
            }

            
        }

        /// <summary>
        /// Runs the same checks as SaveAction, but a valid entry starts a new publish that waits
        /// for the completion callback.
        /// </summary>
        private void PublishAction()
        {
            TrimText();
            
            if (_titleInput.value.Length > 0 && _descriptionInput.value.Length > 0)
            {
                Debug.Log("Title:");
                Debug.Log(_titleInput.value);
                Debug.Log("Description:");
                Debug.Log(_descriptionInput.value);
                PublishingLevel();
            }
            else
            {
                Debug.Log("Please enter text");
            }

          
        }

        /// <summary>
        /// Hides only the three action buttons. It runs on every close, so the next ShowWindow
        /// starts with none of them visible and then turns one back on.
        /// </summary>
        private void HideButtons()
        {
            _publishLevelButton.GetButtonComp().gameObject.SetActive(false);
            _saveLevelButton.GetButtonComp().gameObject.SetActive(false);
            _updateLevelButton.GetButtonComp().gameObject.SetActive(false);
        }

        private void CloseWindowAction()
        {
            HideButtons();
            HideOutWindow();

            Debug.Log("CloseWindowAction");
        }

        /// <summary>
        /// Each case turns on its own button and turns off the other two. This holds even if a
        /// previous close did not run.
        /// </summary>
        public void ShowWindow(System.Action onShow, SavePublishType type)
        {
            TrimText();

            switch (type)
            {
                case SavePublishType.SaveType:
                    {
                        _saveLevelButton.GetButtonComp().gameObject.SetActive(true);
                        _windowHeader.text = "Save";
                        _publishLevelButton.GetButtonComp().gameObject.SetActive(false);
                        _updateLevelButton.GetButtonComp().gameObject.SetActive(false);
                        break;
                    }
                case SavePublishType.PublishType:
                    {
                        _publishLevelButton.GetButtonComp().gameObject.SetActive(true);
                        _windowHeader.text = "Save & Publish";
                        _saveLevelButton.GetButtonComp().gameObject.SetActive(false);
                        _updateLevelButton.GetButtonComp().gameObject.SetActive(false);
                        break;
                    }
                case SavePublishType.UpdateType:
                    {
                        _updateLevelButton.GetButtonComp().gameObject.SetActive(true);
                        _windowHeader.text = "Update";
                        _saveLevelButton.GetButtonComp().gameObject.SetActive(false);
                        _publishLevelButton.GetButtonComp().gameObject.SetActive(false);
                        break;
                    }
                default:
                    break;
            }

            // The inputs are reset from the stored workshop data each time the window opens. Any
            // text typed and then abandoned by closing the window is discarded.
            _titleInput.value = WorkshopController.Instance.workshopUGCData.title.Trim();
            _descriptionInput.value = WorkshopController.Instance.workshopUGCData.description.Trim();
            ShowInWindow(onShow);
        }

        /// <summary>
        /// Turns off input on every button and both text fields while a publish or update is
        /// running, so none of them can be clicked or edited during the wait. EnableAllColliders
        /// must list the same widgets to undo this exactly.
        /// </summary>
        private void DisableAllColliders()
        {
            _saveLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
            _publishLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
            _updateLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
            _cancelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
            _closeWindowButton.GetButtonComp().GetComponent<Collider>().enabled = false;
            _titleInput.GetComponent<Collider>().enabled = false;
            _descriptionInput.GetComponent<Collider>().enabled = false;

        }

        private void EnableAllColliders()
        {
            _saveLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
            _publishLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
            _updateLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
            _cancelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
            _closeWindowButton.GetButtonComp().GetComponent<Collider>().enabled = true;
            _titleInput.GetComponent<Collider>().enabled = true;
            _descriptionInput.GetComponent<Collider>().enabled = true;
        }

        private void TrimText()
        {
            _titleInput.value = _titleInput.value.Trim();
            _descriptionInput.value = _descriptionInput.value.Trim();
        }

        /// <summary>
        /// Public so the wait state can also be entered from outside this window. It pairs with
        /// OnFinishPublishing.
        /// </summary>
        public void OnPublishing()
        {
            DisableAllColliders();
            GOManager.SetActive(_loadingWindow, true);
        }

        /// <summary>
        /// Completion callback for publish and update. It restores the colliders and hides the
        /// overlay before closing, then returns to the menu and gives workshop input back, the same
        /// ending SavingLevel uses.
        /// </summary>
        public void OnFinishPublishing()
        {
            EnableAllColliders();
            GOManager.SetActive(_loadingWindow, false);
            CloseWindowAction();
            WindowsController.OpenMenu();
            WorkshopInputController.SetInputAccess(true, true);
        }

        /// <summary>
        /// A synchronous path with no loading overlay. The window closes as soon as Save returns.
        /// </summary>
        private void SavingLevel()
        {
            WorkshopFileController.Save(_titleInput.value, _descriptionInput.value);
            CloseWindowAction();
            WindowsController.OpenMenu();
            WorkshopInputController.SetInputAccess(true, true);
        }


        private void PublishingLevel()
        {
            OnPublishing();
            // The callback is registered before the publish call starts, so OnFinishPublishing is
            // already in place whenever the content controller reports that the item finished.
            WorkshopContentController.SetOnUpdateItemAction(OnFinishPublishing);
            WorkshopFileController.PublishNew(_titleInput.value, _descriptionInput.value);
        }

        private void UpdatingLevel()
        {
            // Same flow as PublishingLevel, except the work goes through SaveAndPublish and
            // completion is signalled through the same callback.
            OnPublishing();
            WorkshopContentController.SetOnUpdateItemAction(OnFinishPublishing);
            WorkshopFileController.SaveAndPublish(_titleInput.value, _descriptionInput.value);
        }
    }
}
