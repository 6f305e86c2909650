/*
 * Shows a rating prompt for the workshop level that was just won. It finds the level among the
 * subscribed workshop items, shows its title and preview image, and lets the player vote it down
 * or up with the on-screen buttons or with menu input. ShowWindow queues loading the preview,
 * activating the clip, waiting for the image object and setting its layer on a task executor, so
 * these steps run in order. A vote removes the level from the latest list, sends the vote, clears
 * the preview and opens the play-next window. The play-next window also opens at once when no
 * matching item is found. InitChilds must run before ShowWindow because it resolves the panel,
 * label, buttons and icons that the other methods use.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View.Menu;
using InControl;
using Steamworks;
using UnityEngine;
using GOManager = Assets.Scripts.Core.GameObjectManager.GOManager;
using WebImageLoader = App.Core.ImageManager.WebImageLoader;

namespace App.View.Interface
{
    public class WinRateWindow : App.View.Screens.ScreenComponent
    {
        /// <summary>
        /// ShowWindow queues its steps here in order; IfImageLoaded is queued as a bool-returning
        /// task ahead of SetWebImage, which uses the objects it finds.
        /// </summary>
        private TaskExecutor _taskManager = new TaskExecutor();
        private GameObject _mainPanel;
        private GameObject _previewParent;
        private UILabel _levelName;
        private GameObject _levelPreview;
        private GameObject _webImage;
        private UIButton _dislikeButton;
        private UIButton _rateButton;
        private GameObject _dislikeButtonImgKeyboard;
        private GameObject _likeButtonImgKeyboard;
        private GameObject _dislikeButtonImgXbox;
        private GameObject _likeButtonImgXbox;

        /// <summary>
        /// Set by ShowWindow, read by both vote handlers and nulled by ClearWindow, so a vote is
        /// only meaningful after ShowWindow found an item.
        /// </summary>
        WorkshopItem _currentItem;

        public WinRateWindow() :
            base(string.Empty, 0)
        { }

        /// <summary>
        /// Menu buttons 0 and 1 are wired to dislike and like, so they match the two clickable
        /// buttons.
        /// </summary>
        WinRateWindowMenu menu = new WinRateWindowMenu();

        public override void PreInit()
        {
            SetBundlPrefab("screen", "WinRateWindow");
        }

        protected override void InitChilds()
        {
            InitMainPanel();
            InitPreviewParent();
            InitButtons();
            InitTitleLabel();

            menu.Init(0);
            menu.onClickButton0 = DislikeEvent;
            menu.onClickButton1 = LikeEvent;
        }

        private void InitTitleLabel()
        {
            _levelName = GOManager.GetChildByName(_mainPanel, "TitleLabel").GetComponent<UILabel>();
        }

        private void InitMainPanel()
        {
            // Each lookup searches under the result of the one before it, and every later Init
            // method searches under the resulting Background panel, so this must run first.
            _mainPanel = GOManager.GetChildByName(_clip.gameObject, "Camera");
            _mainPanel = GOManager.GetChildByName(_mainPanel, "MainScreen");
            _mainPanel = GOManager.GetChildByName(_mainPanel, "Background");
        }

        private void InitPreviewParent()
        {
            _previewParent = GOManager.GetChildByName(_mainPanel, "PreviewParent");
        }

        private void InitButtons()
        {
            _dislikeButton = GOManager.GetChildByName(_mainPanel, "DownVoteButton").GetComponent<UIButton>();
            // Button captions come from the localization table and are upper-cased.
            GOManager.GetChildByName(_dislikeButton.gameObject, "Label").GetComponent<UILabel>().text = Lang.Transl("Dislike").ToUpper();
            EventDelegate.Add(_dislikeButton.onClick, DislikeEvent);
            _rateButton = GOManager.GetChildByName(_mainPanel, "UpVoteButton").GetComponent<UIButton>();
            GOManager.GetChildByName(_rateButton.gameObject, "Label").GetComponent<UILabel>().text = Lang.Transl("Rate it").ToUpper();

            EventDelegate.Add(_dislikeButton.onClick, DislikeEvent);
            EventDelegate.Add(_rateButton.onClick, LikeEvent);

            _dislikeButtonImgKeyboard = GOManager.GetChildByName(_dislikeButton.gameObject, "DownVoteImg");
            // The input-hint icons start hidden; SelectLikeDislikeButtons picks the pair to show
            // each time the window opens.
            _dislikeButtonImgKeyboard.SetActive(false);

            _likeButtonImgKeyboard = GOManager.GetChildByName(_rateButton.gameObject, "UpVoteImg");
            _dislikeButtonImgKeyboard.SetActive(false);

            _dislikeButtonImgXbox = GOManager.GetChildByName(_dislikeButton.gameObject, "DownVoteImgB");
            _dislikeButtonImgXbox.SetActive(false);

            _likeButtonImgXbox = GOManager.GetChildByName(_rateButton.gameObject, "UpVoteImgA");
            _likeButtonImgXbox.SetActive(false);
        }

        private void DislikeEvent()
        {
            // The level is dropped from the latest list and then down-voted; ClearWindow then
            // resets the state and moves on to the play-next window.
            WorkshopContentController.RemoveLevelFromLatest(_currentItem.publishedFileId);
            WorkshopContentController.DownVoteItem(_currentItem.publishedFileId, true, true);
            ClearWindow();
        }

        private void LikeEvent()
        {
            // Same sequence as DislikeEvent, but with an up-vote.
            WorkshopContentController.RemoveLevelFromLatest(_currentItem.publishedFileId);
            WorkshopContentController.UpVoteItem(_currentItem.publishedFileId, true, true);
            ClearWindow();
        }

        private void LoadWebImage(WorkshopItem item)
        {
            Debug.Log("LoadWebImage=" + item.itemPrewiewPath);
            if (item != null)
            {
                WebImageLoader.Load(_previewParent, item.itemPrewiewPath);
            }
        }

        private bool IfImageLoaded()
        {
            // Looks for the objects WebImageLoader creates under the preview parent and caches
            // both for SetWebImage and ClearWindow; returns false until the WebImage child exists.
            _levelPreview = GOManager.GetChildByName(_previewParent, "ImageLoader");

            _webImage = GOManager.GetChildByName(_levelPreview, "WebImage");

            Debug.Log("IMAGE LOADING ... Level preview is :" + (_levelPreview == null) + " WebImage is " + (_webImage == null));

            return _webImage != null;
        }

        public void ShowWindow()
        {
            _currentItem = GetCurrentLevel();
            if (_currentItem == null)
            {
                Gui.WinPlayNextWindow.ShowWindow();
                return;
            }
            _levelName.text = _currentItem.title.ToUpper();

            // The lambda reads _currentItem when the task runs, not when it is queued.
            _taskManager.AddInstantTask(() => { LoadWebImage(_currentItem); });
            _taskManager.AddInstantTask(() => { _clip.SetActive(true); });
            _taskManager.AddTask(IfImageLoaded);
            _taskManager.AddInstantTask(SetWebImage);

            SelectLikeDislikeButtons();

            menu.Show();
        }


        private void SetWebImage()
        {
            // Puts both loaded objects on the preview parent's layer, halves the image's scale and
            // sets its sprite sorting order to 9.
            _levelPreview.layer = _previewParent.layer;
            _webImage.layer = _previewParent.layer;
            GOManager.SetScale(_webImage, new Vector3(0.5f, 0.5f, 0.5f));
            _webImage.gameObject.GetComponent<tk2dBaseSprite>().SortingOrder = 9;
        }

        private WorkshopItem GetCurrentLevel()
        {
            // The id is the saved current level number minus one; for example, CurrentLevelNum 5
            // gives id 4, which must equal an item's publishedFileId to match.
            var currentLvlId = new PublishedFileId_t((ulong)(SaveGameController.Instance.GetSaveGameData().CurrentLevelNum - 1));
            Debug.Log("WinRateWindow:" + currentLvlId);

            // Linear scan where the first matching item wins; returns null when nothing matches.
            foreach (WorkshopItem item in WorkshopContentController.GetSubscribedWorkshopUGCList())
            {
                if (currentLvlId == item.publishedFileId)
                {
                    return item;
                }
            }

            return null;
        }

        private void SelectLikeDislikeButtons()
        {
            // When InControl reports a real device (neither null nor InputDevice.Null), the
            // controller icons are shown; otherwise the keyboard icons are shown.
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice != InputDevice.Null)
            {
                _dislikeButtonImgKeyboard.SetActive(false);
                _likeButtonImgKeyboard.SetActive(false);
                _dislikeButtonImgXbox.SetActive(true);
                _likeButtonImgXbox.SetActive(true);
            }
            else
            {
                _dislikeButtonImgKeyboard.SetActive(true);
                _likeButtonImgKeyboard.SetActive(true);
                _dislikeButtonImgXbox.SetActive(false);
                _likeButtonImgXbox.SetActive(false);
            }
        }

        private void ClearWindow()
        {
            // Releases the menu input context before hiding the menu.
            MenuInputManager.Instance.SetMenuContext(null);
            menu.Hide();

            _currentItem = null;
            // Skipped when IfImageLoaded has not yet found a loader object.
            if (_levelPreview != null)
            {
                GOManager.Destroy(_levelPreview);
            }
            
            _levelName.text = string.Empty;
            _levelPreview = null;
            _webImage = null;
            // Hiding the clip undoes the activation queued in ShowWindow.
            _clip.SetActive(false);

            Gui.WinPlayNextWindow.ShowWindow();
        }
    }
}
