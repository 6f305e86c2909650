/*
 * Shows a window after a level that offers the newest workshop level as the next one to play, or a
 * return to the main menu. ShowWindow takes the first item of the latest workshop list and sets
 * the title. It then queues tasks on a private TaskExecutor: start the preview download, activate
 * the clip, check for the downloaded image object, then layer and scale it. PlayNextEvent either
 * loads a subscribed item after a pause, or first subscribes and checks that the item's path is
 * filled. Both routes end in PrepareStartLevel, which stores the item id as the level number in
 * save data and GameController and reloads the level.
 */
using System.Linq;
using App.Core.ImageManager;
using App.View.Screens;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Screens;
using InControl;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// Buttons are wired twice: through NGUI click delegates in InitButtons and through
    /// WinPlayNextWindowMenu handlers in InitChilds.
    /// </summary>
    public class WinPlayNextWindow : ScreenComponent
    {
        private GameObject _mainPanel = null;
        private GameObject _previewParent = null;
        private UILabel _levelName = null;
        private GameObject _levelPreview = null;
        private GameObject _webImage = null;
        private UIButton _mainMenuButton = null;
        private UIButton _playNextButton = null;
        /// <summary>
        /// Set by ShowWindow; null means there is nothing to play, and PlayNextEvent then returns
        /// at once.
        /// </summary>
        private WorkshopItem _currentItem = null;
        private GameObject _xboxBtnA;
        private GameObject _xboxBtnB;
        /// <summary>
        /// Holds the staged steps of ShowWindow and PlayNextEvent; each method adds its tasks in
        /// the order they are listed.
        /// </summary>
        private readonly TaskExecutor taskManager = new TaskExecutor();
        private readonly WinPlayNextWindowMenu menu = new WinPlayNextWindowMenu();

        public WinPlayNextWindow() : base(string.Empty, 0)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "WinPlayNextWindow");
        }

        protected override void InitChilds()
        {
            // InitMainPanel must run first, because the title, preview and button lookups all
            // start from _mainPanel.
            InitMainPanel();
            InitTitleLabel();
            InitPreviewParent();
            InitButtons();
            menu.Init(0);
            // Menu buttons 0 and 1 run the same handlers as the two UI buttons, so both input
            // paths behave alike.
            menu.onClickButton0 = MainMenuEvent;
            menu.onClickButton1 = PlayNextEvent;
        }

        private void InitTitleLabel()
        {
            _levelName = GOManager.GetChildByName(_mainPanel, "TitleLabel").GetComponent<UILabel>();
        }

        private void InitMainPanel()
        {
            // Walks Camera, MainScreen, Background in turn; _mainPanel ends on the Background
            // object.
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
            //MAIN MENU BUTTON
            _mainMenuButton = GOManager.GetChildByName(_mainPanel, "MainMenuButton").GetComponent<UIButton>();
            // The gamepad icons are found under each button's own object, not under the panel.
            EventDelegate.Add(_mainMenuButton.onClick, MainMenuEvent);
            //PLAY NEXT BUTTON
            _playNextButton = GOManager.GetChildByName(_mainPanel, "PlayNextButton").GetComponent<UIButton>();
            EventDelegate.Add(_playNextButton.onClick, PlayNextEvent);
            //XBOX BTN
            _xboxBtnB = GOManager.GetChildByName(_mainMenuButton.gameObject, "XboxBtnB");
            // Both gamepad icons start hidden; SelectLikeDislikeButtons sets them when the window
            // is shown.
            _xboxBtnB.SetActive(false);
            _xboxBtnA = GOManager.GetChildByName(_playNextButton.gameObject, "XboxBtnA");
            _xboxBtnA.SetActive(false);
        }

        /// <summary>
        /// Main Menu button
        /// </summary>
        public void MainMenuEvent()
        {
            // The window is hidden before QuitLevel, which is also the fallback in ShowWindow when
            // no item exists.
            _clip.SetActive(false);
            Debug.Log("MainMenuEvent");
            GameController.Instance.QuitLevel(BrisaZoMainMenu.BrisaZoAction.OpenBoardScreen, "MainMenu");
        }

        /// <summary>
        /// Play next button
        /// </summary>
        public void PlayNextEvent()
        {
            // Does nothing if ShowWindow found no workshop item.
            if(_currentItem == null) return;
            // Subscription decides the route: subscribed items load after a pause, while others
            // are subscribed first and must have a non-empty itemPath before loading.
            var itemIsSubscribed = WorkshopContentController.GetIfSubscribedItem(_currentItem);
            Debug.Log("PlayNextEvent itemIsSubscribed=" + itemIsSubscribed + " title=" + _currentItem.title + " id=" + _currentItem.publishedFileId);
            if (itemIsSubscribed)
            {
                // The LOADING console is shown inside this task, right after the shadow
                // is shown.
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    // The shadow is shown first, and the LOADING console is shown in the same
                    // task.
                    Gui.Shadow.ShowServerShadow();
                    Gui.ConsoleScreen.ShowConsole("LOADING");
                }));
                // The queued pause of 15 separates the console from starting the level.
                taskManager.Pause(15);
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.HideAndReturn();
                    PrepareStartLevel();
                }));   
            }
            else
            {
                Debug.Log("Starting");
                taskManager.AddInstantTask(new TaskAction(() => { Gui.ConsoleScreen.ShowConsole("SUBSCRIBING"); }));
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    // The window is hidden in the same task that starts the subscription, before
                    // the shadow appears.
                    _clip.SetActive(false);
                    WorkshopContentController.SubscribeItem(_currentItem.publishedFileId);
                    Gui.Shadow.ShowServerShadow();
                }));
                taskManager.Pause(15);
                taskManager.AddInstantTask(new TaskAction(() => { Gui.ConsoleScreen.ShowConsole("LOADING"); }));
                // This condition task checks that itemPath is non-empty and sits before
                // PrepareStartLevel, which copies itemPath into GameController.
                taskManager.AddTask(new TaskFunction(() => { return _currentItem.itemPath != string.Empty; }));
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.HideAndReturn();
                    PrepareStartLevel();
                }));             
            }
        }

        public void PrepareStartLevel()
        {
            // The published id is used as the level number; the explicit int cast keeps only its
            // low 32 bits in an unchecked context.
            var workshopLevelNum = (int)(ulong)_currentItem.publishedFileId;
            Debug.Log("PrepareStartLevel=" + workshopLevelNum);
            // Both level numbers are written and saved before GameController is switched to
            // workshop mode.
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = workshopLevelNum;
            SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = workshopLevelNum;
            SaveGameController.Instance.Save();
            // Workshop flag, path and level number are all set before ReloadLevel(true), which is
            // called last after hiding the window.
            GameController.Instance.playWorkshopLevel = true;
            GameController.Instance.workshopLevelPath = _currentItem.itemPath;
            GameController.Instance.currentLevelNum = workshopLevelNum;
            _clip.SetActive(false);
            GameController.Instance.ReloadLevel(true);
        }

        private void LoadWebImage(WorkshopItem item)
        {
            if (item != null)
            {
                // The download is parented under _previewParent, where IfImageLoaded later looks
                // for it by name.
                WebImageLoader.Load(_previewParent, item.itemPrewiewPath);
            }
        }

        private bool IfImageLoaded()
        {
            // Re-queried on each call, and returns true only once an object named WebImage exists
            // under ImageLoader; this also fills _levelPreview and _webImage for SetWebImage.
            _levelPreview = GOManager.GetChildByName(_previewParent, "ImageLoader");
            _webImage = GOManager.GetChildByName(_levelPreview, "WebImage");
            return _webImage != null;
        }

        private void SetWebImage()
        {
            // Copies the parent's layer to both objects so the downloaded image renders on the
            // window's layer, then halves its scale and sets sorting order 9.
            _levelPreview.layer = _previewParent.layer;
            _webImage.layer = _previewParent.layer;
            GOManager.SetScale(_webImage, new Vector3(0.5f, 0.5f, 0.5f));
            _webImage.gameObject.GetComponent<tk2dBaseSprite>().SortingOrder = 9;
        }

        public void ShowWindow()
        {
            _currentItem = GetNextLevel();
            Debug.Log("ShowWindow");
            // With no workshop item the window is skipped and the game returns straight to the
            // main menu.
            if(_currentItem == null)
            {
                GameController.Instance.QuitLevel(BrisaZoMainMenu.BrisaZoAction.OpenBoardScreen, "MainMenu");
                return;
            }
            Debug.Log("ShowWindow=" + _currentItem.title);
            _levelName.text = _currentItem.title.ToUpper();
            // Order matters: start the download, show the clip, add the image-present condition,
            // then SetWebImage, which uses the references IfImageLoaded assigns.
            taskManager.AddInstantTask(new TaskAction(() => { LoadWebImage(_currentItem); }));
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                _clip.SetActive(true);
            }));
            taskManager.AddTask(new TaskFunction(IfImageLoaded));
            taskManager.AddInstantTask(new TaskAction(SetWebImage));
            // The gamepad icons and menu are updated immediately, not through the task queue.
            SelectLikeDislikeButtons();
            menu.Show();
        }

        private WorkshopItem GetNextLevel()
        {
            // First entry of the latest workshop list, or null when the list is empty.
            return WorkshopContentController.GetLatestWorkshopUGCList().FirstOrDefault();
        }

        /// <summary>
        /// Resets the window: forgets the item, destroys any downloaded preview, empties the title
        /// and hides the clip.
        /// </summary>
        private void ClearWindow()
        {
            _currentItem = null;
            if(_levelPreview != null)
            {
                GOManager.Destroy(_levelPreview);
            }
            _levelName.text = string.Empty;
            _levelPreview = null;
            _webImage = null;
            _clip.SetActive(false);
        }

        private void SelectLikeDislikeButtons()
        {
            // Both icons are hidden first, so the final state depends only on the device check
            // below.
            if(_xboxBtnA != null) _xboxBtnA.SetActive(false);
            if(_xboxBtnB != null) _xboxBtnB.SetActive(false);
            // Icons show only when InControl reports an active device other than InputDevice.Null.
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice != InputDevice.Null)
            {
                
                if (_xboxBtnA != null) _xboxBtnA.SetActive(true);
                if (_xboxBtnB != null) _xboxBtnB.SetActive(true);
            }
            else
            {
                if (_xboxBtnA != null) _xboxBtnA.SetActive(false);
                if (_xboxBtnB != null) _xboxBtnB.SetActive(false);
            }
        }
    }
}
