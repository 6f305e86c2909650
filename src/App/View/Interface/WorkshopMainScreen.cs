/*
 * Runs the Steam Workshop main screen. It looks up the panel's widgets, fills a scrolling grid
 * with one ButtonItem row per listed level from one of three lists (top, subscribed or suggested),
 * and lets the player preview, play, edit, create, vote on and subscribe to levels. Showing the
 * screen queues a fetch of workshop content on a shared TaskExecutor, then LoadMenu builds the
 * suggested list; the list buttons call LoadMenu again for another list. Slow work such as preview
 * download, subscribing and starting a level runs as ordered steps on that same executor, which
 * nested ButtonItem rows reach through Gui.WorkshopMainScrn. allButtonItems holds every row of the
 * loaded list, and selection and vote syncing walk it.
 */
using System;
using System.Collections.Generic;
using App.View.Screens;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Workshop;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using ImageManager = App.Core.ImageManager;
using InputButton = Assets.Scripts.Controllers.InputButton;
using LevelsListType = Assets.Scripts.View.Menu.BoardWorkshopMenu.LevelsListType;
using Npc = Assets.Scripts.Npc;
using SaveGame = Assets.Scripts.Controllers.Game.SaveGame;
using WorkshopItem = Assets.Scripts.Controllers.Engine.SteamWorkshop.WorkshopItem;

namespace App.View.Interface
{
    /// <summary>
    /// Its overrides of the ScreenComponent hooks set the screen up (PreInit, InitChilds) and reset
    /// it on each show and hide.
    /// </summary>
    public class WorkshopMainScreen : App.View.Screens.ScreenComponent
    {
        public WorkshopMainScreen() : base(string.Empty, 200)
        {
        }

        /// <summary>
        /// Passes the bundle group "screen" and the prefab name to the base class; InitChilds later
        /// searches under _clip, which the base provides.
        /// </summary>
        public override void PreInit()
        {
            SetBundlPrefab ("screen", "WorkshopMainScreen");
        }

        /// <summary>
        /// Order matters: InitMainPanel must run first because every other lookup starts from
        /// _mainScreenPanel, and InitListHeaders must follow InitScrollView because it searches
        /// under _scrollGrid and _scrollView.
        /// </summary>
        protected override void InitChilds ()
        {
			InitMainPanel ();
            
			InitListButtons ();
			InitDescription ();
            InitEditButton ();
			InitPlayButton ();
			InitCreateButton ();
			InitPreview ();
			InitScrollView ();
            
			InitScrollBarButtons ();
			InitListHeaders ();
            
            // The select and back input hints are set up once here with the current button glyphs
            // and translated, upper-cased captions; PlayCurrentInputSignAnimation can replay the
            // glyphs later.
            var infoSigns = GOManager.GetChildByName(_mainScreenPanel.gameObject, "InfoSigns");

            var infoSignSelectGO = GOManager.GetChildByName(infoSigns, "InfoSignSelect");
            infoSignSelectAnimation = GOManager.GetChildByName(infoSignSelectGO, "UObjSign").GetComponent<tk2dSpriteAnimator> ();
            // The clip name is the ToString of the sign value, so the animator's library needs a
            // clip named after each sign it can return.
            infoSignSelectAnimation.Play (InputButton.InputButtonSignController.Instance.GetPickObjectButtonSign ().ToString());
            infoSignSelectAnimation.gameObject.SetActive(true);
            tk2dTextMesh selectTextMesh = GOManager.GetChildByName (infoSignSelectGO, "Title").GetComponent<tk2dTextMesh> ();
            selectTextMesh.text = Lang.Transl("select").ToUpper();
            // Commit rebuilds the tk2d text mesh so the new caption shows.
            selectTextMesh.Commit();

            var infoSignBackGO = GOManager.GetChildByName(infoSigns, "InfoSignBack");
            infoSignBackAnimation = GOManager.GetChildByName(infoSignBackGO, "UObjSign").GetComponent<tk2dSpriteAnimator> ();
            infoSignBackAnimation.Play (InputButton.InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());           
            
			tk2dTextMesh backTextMesh = GOManager.GetChildByName (infoSignBackGO, "Title").GetComponent<tk2dTextMesh> ();
            backTextMesh.text = Lang.Transl("back").ToUpper ();
            backTextMesh.Commit ();
            
			menu.Init (59);
			Debug.Log ("_____InitChilds");
		}
        
		/// <summary>
		/// Resolves the root UIPanel from the Camera child of _clip; every other Init method looks
		/// up its widgets under this panel.
		/// </summary>
		private void InitMainPanel ()
		{
			var camera = GOManager.GetChildByName (_clip, "Camera");
			_mainScreenPanel = GOManager.GetChildByName (camera, "WorkshopMainScreen(new)").GetComponent<UIPanel> ();
		}
        
		/// <summary>
		/// Both labels are blanked on deselect and filled by SelectItem or LoadItem: the author
		/// label receives the level title and the other the description, both upper-cased.
		/// </summary>
		private void InitDescription ()
		{
			var descriptionBackGO = GOManager.GetChildByName (_mainScreenPanel.gameObject, "DescriptionPanel");
            
			_authorLabel = GOManager.GetChildByName (descriptionBackGO, "AuthorText").GetComponent<UILabel> ();
			_descriptionLabel = GOManager.GetChildByName (descriptionBackGO, "DescriptionText").GetComponent<UILabel> ();
		}
        
		/// <summary>
		/// TryCreate is added only when the button has no click handler yet, so running InitChilds
		/// again does not make one click load the scene twice.
		/// </summary>
		private void InitCreateButton ()
		{
			_createButton = GOManager.GetChildByName (_mainScreenPanel.gameObject, "CreateButton").GetComponent<UIButton> ();
			if (_createButton.onClick.Count == 0) {
				EventDelegate.Add (_createButton.onClick, new EventDelegate.Callback (TryCreate));
			}
		}
        
		/// <summary>
		/// Same single-handler guard as the Create button, wired to TryEdit.
		/// </summary>
		private void InitEditButton ()
		{
			_editButton = GOManager.GetChildByName (_mainScreenPanel.gameObject, "EditButton").GetComponent<UIButton> ();
			if (_editButton.onClick.Count == 0) {
				EventDelegate.Add (_editButton.onClick, new EventDelegate.Callback (TryEdit));
			}
		}
        
		/// <summary>
		/// Same single-handler guard, wired to TryPlay.
		/// </summary>
		private void InitPlayButton ()
		{
			_playButton = GOManager.GetChildByName (_mainScreenPanel.gameObject, "PlayButton").GetComponent<UIButton> ();
			if (_playButton.onClick.Count == 0) {
				EventDelegate.Add (_playButton.onClick, new EventDelegate.Callback (TryPlay));
			}
		}
        
		/// <summary>
		/// Each list button rebuilds the grid with its own list through LoadMenu; handlers are
		/// added only to a button that has none.
		/// </summary>
		private void InitListButtons ()
		{
			var topListButtonGO = GOManager.GetChildByName (_mainScreenPanel.gameObject, "Top10ListButton");
            
			_topLevelsListButton = topListButtonGO.GetComponent<UIButton> ();
			if (_topLevelsListButton.onClick.Count == 0) {
                
				EventDelegate.Add (_topLevelsListButton.onClick, delegate {
					LoadMenu (LevelsListType.TopLevels);
				});
                
			}
            
			var subListButtonGO = GOManager.GetChildByName (_mainScreenPanel.gameObject, "SubscribedListButton");
			_subscribedLevelsListButton = subListButtonGO.GetComponent<UIButton> ();
			if (_subscribedLevelsListButton.onClick.Count == 0) {
                
				EventDelegate.Add (_subscribedLevelsListButton.onClick, delegate {
					LoadMenu (LevelsListType.SubscribedLevels);
				});
                
			}
            
			var suggListButtonGO = GOManager.GetChildByName (_mainScreenPanel.gameObject, "SuggestedListButton");
			_suggestedLevelsListButton = suggListButtonGO.GetComponent<UIButton> ();
			if (_suggestedLevelsListButton.onClick.Count == 0) {
                
				EventDelegate.Add (_suggestedLevelsListButton.onClick, delegate {
					LoadMenu (LevelsListType.SuggestedLevels);
				});
                
			}
		}
        
		/// <summary>
		/// The up arrow calls TryScroll(false) and the down arrow TryScroll(), whose default
		/// direction is down.
		/// </summary>
		private void InitScrollBarButtons ()
		{
			var objectPanel = GOManager.GetChildByName (_mainScreenPanel.gameObject, "ObjectPanel");        
			var backGround = GOManager.GetChildByName (objectPanel, "Background");
			var scrollBarGO = GOManager.GetChildByName (backGround, "Scroll Bar");
            
			_scrollBar = scrollBarGO.GetComponent<UIScrollBar> ();        
			_upScrollButton = GOManager.GetChildByName (scrollBarGO, "UpArrow").GetComponent<UIButton> ();
			_downScrollButton = GOManager.GetChildByName (scrollBarGO, "DownArrow").GetComponent<UIButton> ();
            
			EventDelegate.Add (_upScrollButton.onClick, delegate {
                
				TryScroll (false);
			});
            
			EventDelegate.Add (_downScrollButton.onClick, delegate {
                
				TryScroll ();
			});
		}
        
		/// <summary>
		/// _previewParent is where WebImageLoader places the downloaded preview and where
		/// IsPreviewLoaded looks for it.
		/// </summary>
		private void InitPreview ()
		{
			var backGround = GOManager.GetChildByName (_mainScreenPanel.gameObject, "LevelPreview");
			_previewParent = GOManager.GetChildByName (backGround, "PreviewTexture");
		}
        
		/// <summary>
		/// The grid object doubles as _itemsContainer; it starts hidden and LoadMenu shows it only
		/// after a list has been built.
		/// </summary>
		private void InitScrollView ()
		{
			var objectPanel = GOManager.GetChildByName (_mainScreenPanel.gameObject, "ObjectPanel");        
			var backGround = GOManager.GetChildByName (objectPanel, "Background");
			var scrollViewGO = GOManager.GetChildByName (backGround, "Scroll View");
			_scrollView = scrollViewGO.GetComponent<UIScrollView> ();
            
			var gridGO = GOManager.GetChildByName (scrollViewGO, "Grid");
			_scrollGrid = gridGO.GetComponent<UIGrid> ();
			_itemsContainer = gridGO;
			GOManager.SetActive (_itemsContainer, false);
		}
        
		/// <summary>
		/// Headers sit inside the grid next to the item rows, so OnShow and OnHide skip them by
		/// name when destroying rows; the loading label sits under the scroll view instead.
		/// </summary>
		private void InitListHeaders ()
		{
			_topLevelsHeader = GOManager.GetChildByName (_scrollGrid.gameObject, "0_Top10Header");
			_subscribedLevelsHeader = GOManager.GetChildByName (_scrollGrid.gameObject, "1_SubscribedHeader");        
			_suggestedLevelsHeader = GOManager.GetChildByName (_scrollGrid.gameObject, "0_SuggestedHeader");
			_loadingHeader = GOManager.GetChildByName (_scrollView.gameObject, "LoadingLabel");
		}
        
		private void ShowHideLoadingLabel (bool state)
		{
			_loadingHeader.SetActive (state);
		}
        
		/// <summary>
		/// Copies the like and dislike values and collider states from item to every row with the
		/// same published id, item included, so all rows for one level show the same vote.
		/// </summary>
		public void RefreshVoteState (ButtonItem item)
		{
			foreach (var b in allButtonItems) {
				if (b.publishedFileId == item.publishedFileId) {
					b.likeToggle.value = item.likeToggle.value;
					b.dislikeToggle.value = item.dislikeToggle.value;
					b.likeToggle.GetComponent<Collider> ().enabled = item.likeToggle.GetComponent<Collider> ().enabled;
					b.dislikeToggle.GetComponent<Collider> ().enabled = item.dislikeToggle.GetComponent<Collider> ().enabled;
				}
			}
		}
        
		/// <summary>
		/// Builds a row for each top entry that is non-null and has a non-empty title and preview
		/// path, using grid index i + 1 and group 0, then numbers the kept rows. Example: an array
		/// [A, null, B] gives two rows titled " 1. A" and " 2. B", then upper-cased.
		/// </summary>
		private void InitTopButtonItems ()
		{
			int count = _itemTopArray.Length;
			_itemsTop = new List<ButtonItem> ();
            
			for (int i = 0; i < count; i++) {
				if (_itemTopArray [i] != null && _itemTopArray [i].title != string.Empty && _itemTopArray [i].itemPrewiewPath != string.Empty) {
					ButtonItem buttonItem = new ButtonItem (_itemTopArray [i], _scrollGrid, i + 1, 0);
					_itemsTop.Add (buttonItem);
					buttonItem.InitChild ();
					allButtonItems.Add (buttonItem);
				}
			}
            
			int c = 1;
			// Numbering uses c rather than i, so skipped entries leave no gaps.
			for (int i = 0; i < _itemsTop.Count; i++) {
				if (_itemsTop [i] != null && _itemsTop [i].workshopItem != null) {
					_itemsTop [i].titleLabel.text = " " + c + ". " + _itemsTop [i].workshopItem.title;
					_itemsTop [i].titleLabel.text = _itemsTop [i].titleLabel.text.ToUpper ();
					c++;
				}
			}
		}
        
		/// <summary>
		/// Same as the top list but with group 1, index i + 2 and no preview-path filter; local
		/// items get a "[local] " prefix, so a local "Cave" in first place becomes " 1. [LOCAL]
		/// CAVE".
		/// </summary>
		private void InitSubscribedButtonItems ()
		{
			// The loop bound comes from the controller's subscribed list, which LoadSubscribeItems
			// has just copied into _itemSubscribeArray.
			int count = WorkshopContentController.GetSubscribedWorkshopUGCList ().Count;
			_itemsSubscribed = new System.Collections.Generic.List<ButtonItem> ();
            
			for (int i = 0; i < count; i++) {
				if (_itemSubscribeArray [i] != null && _itemSubscribeArray [i].title != string.Empty) {
					ButtonItem buttonItem = new ButtonItem (_itemSubscribeArray [i], _scrollGrid, i + 2, 1);
					_itemsSubscribed.Add (buttonItem);
					buttonItem.InitChild ();
					allButtonItems.Add (buttonItem);
				}
			}
            
			int c = 0;
			for (int i = 0; i < _itemsSubscribed.Count; i++) {				
				if (_itemsSubscribed [i] != null && _itemsSubscribed [i] != null) {					
					string localLabel = string.Empty;					
					if (_itemsSubscribed [i].workshopItem.isLocal) {
						localLabel = "[local] ";
					}
					_itemsSubscribed [i].titleLabel.text = " " + (c + 1) + ". " + localLabel + _itemsSubscribed [i].workshopItem.title;
					_itemsSubscribed [i].titleLabel.text = _itemsSubscribed [i].titleLabel.text.ToUpper ();
					c++;
				}
			}
		}
        
		/// <summary>
		/// Suggested rows skip local items as well as null entries and entries with an empty title;
		/// the numbering counts only kept rows.
		/// </summary>
		private void InitSuggestedButtonItems ()
		{
			int count = WorkshopContentController.GetLatestWorkshopUGCList ().Count;
			_itemsSuggested = new List<ButtonItem> ();
            
			for (int i = 0; i < count; i++) {
				if (_itemSuggestedArray [i] != null && !_itemSuggestedArray [i].isLocal && _itemSuggestedArray [i].title != string.Empty) {
					ButtonItem buttonItem = new ButtonItem (_itemSuggestedArray [i], _scrollGrid, i + 2, 1);
					_itemsSuggested.Add (buttonItem);
					buttonItem.InitChild ();
					allButtonItems.Add (buttonItem);
				}
			}
            
			int c = 0;
			for (int i = 0; i < _itemsSuggested.Count; i++) {
				if (_itemsSuggested [i] != null && _itemsSuggested [i] != null) {
					_itemsSuggested [i].titleLabel.text = " " + (c + 1) + ". " + _itemsSuggested [i].workshopItem.title;
					_itemsSuggested [i].titleLabel.text = _itemsSuggested [i].titleLabel.text.ToUpper ();
					c++;
				}
			}
		}
        
		/// <summary>
		/// Moves the scroll bar by a tenth of its range per press, and only when the content is
		/// taller than the view; for example, a value of 0.35 becomes 0.45 on a down press.
		/// </summary>
		private void TryScroll (bool down = true)
		{            
			if (down) {
				if (_scrollView.shouldMoveVertically) {
					_scrollBar.value += 0.1f;
				}
			} else {
				if (_scrollView.shouldMoveVertically) {
					_scrollBar.value -= 0.1f;
				}
			}
		}
        
		/// <summary>
		/// Adds one click handler per top row. j copies i because the lambda would otherwise
		/// capture the single loop variable and see its final value; _itemsTop[j] is read at click
		/// time.
		/// </summary>
		private void SetTopToggleEvents ()
		{
			for (int i = 0; i < _itemsTop.Count; i++) {
				int j = i;
				if (_itemsTop [i] != null && _itemsTop [i].mainButton.onClick.Count == 0) {
					EventDelegate.Add (_itemsTop [i].mainButton.onClick, delegate {
						ItemAction (_itemsTop [j]);
					});
				}
			}
		}
        
		/// <summary>
		/// Same pattern as SetTopToggleEvents, for the subscribed rows.
		/// </summary>
		private void SetSubscribeToggleEvents ()
		{
			for (int i = 0; i < _itemsSubscribed.Count; i++) {
				int j = i;
				if (_itemsSubscribed [i] != null && _itemsSubscribed [i].mainButton.onClick.Count == 0) {
					EventDelegate.Add (_itemsSubscribed [i].mainButton.onClick, delegate {
						ItemAction (_itemsSubscribed [j]);
					});
				}
			}
		}
        
		/// <summary>
		/// Same pattern as SetTopToggleEvents, for the suggested rows.
		/// </summary>
		private void SetSuggestedToggleEvents ()
		{
			for (int i = 0; i < _itemsSuggested.Count; i++) {
				int j = i;
				if (_itemsSuggested [i].mainButton.onClick.Count == 0) {
					EventDelegate.Add (_itemsSuggested [i].mainButton.onClick, delegate {
						ItemAction (_itemsSuggested [j]);
					});
				}
			}
		}
        
		/// <summary>
		/// Click handler for a row. Everything is deselected and all other rows are unticked first,
		/// and the row is loaded into the side panel only if its own toggle is on after the click,
		/// so clicking the selected row again leaves nothing selected.
		/// </summary>
		private void ItemAction (ButtonItem buttonItem)
		{			
			DeselectItem ();
			DeactivateToggles (buttonItem);
			if (buttonItem.mainToggle.value) {
				LoadItem (buttonItem);
			}
		}
        
		/// <summary>
		/// Resets the side panel by destroying the preview object, unticking the current row and
		/// blanking both labels.
		/// </summary>
		private void DeselectItem ()
		{
			ClearPreview ();
            
			if (_currentItem != null) {
				_currentItem.mainToggle.value = false;
			}
            
			_currentItem = null;
			_authorLabel.text = string.Empty;
			_descriptionLabel.text = string.Empty;
		}
        
		/// <summary>
		/// Unlike LoadItem, this also ticks the row's toggle; SetCurrentItem uses it when selection
		/// comes from a vote rather than from a click that has already ticked the row.
		/// </summary>
		private void SelectItem (ButtonItem item)
		{
			if (item != null) {
				item.mainToggle.value = true;
				_currentItem = item;
				_authorLabel.text = item.workshopItem.title.ToUpper ();                
				_descriptionLabel.text = string.Empty + item.workshopItem.description.ToUpper ();
				// If a previous preview is still loading, the whole queue is emptied so its
				// pending steps don't attach the old image; this also drops any other steps queued
				// on the shared executor.
				if (_loadingPreview) {
					taskManager.Clean ();
				}				
				// These three steps run in order: start the download, the IsPreviewLoaded function
				// step, then SetWebImage, which needs the objects IsPreviewLoaded stores.
				taskManager.AddInstantTask (new TaskAction (LoadPreviewImage));
				taskManager.AddTask (new TaskFunction (IsPreviewLoaded));
				taskManager.AddInstantTask (new TaskAction (SetWebImage));
			}
		}
        
		/// <summary>
		/// Enables or disables clicks on the three list buttons; SubscribeItem turns them off while
		/// a subscribe call is pending so the grid is not rebuilt under it.
		/// </summary>
		public void ChangeHeaderCollidersState (bool state)
		{
			_topLevelsListButton.GetComponent<Collider> ().enabled = state;
			_subscribedLevelsListButton.GetComponent<Collider> ().enabled = state;
			_suggestedLevelsListButton.GetComponent<Collider> ().enabled = state;
		}
        
		/// <summary>
		/// Destroys the loaded preview object and forgets it; does nothing when no preview was
		/// loaded.
		/// </summary>
		private void ClearPreview ()
		{            
			if (_levelPreview != null) {
				GOManager.Destroy (_levelPreview);
				_levelPreview = null;
			}
		}
        
		/// <summary>
		/// Fills the panel and queues the preview steps like SelectItem, but leaves the row toggle
		/// alone because the click has already set it.
		/// </summary>
		private void LoadItem (ButtonItem item)
		{            
			_currentItem = item;            
			_authorLabel.text = item.workshopItem.title.ToUpper ();            
			_descriptionLabel.text = string.Empty + item.workshopItem.description.ToUpper ();            
			if (_loadingPreview) {
				taskManager.Clean ();
			}			
			taskManager.AddInstantTask (new TaskAction (LoadPreviewImage));
			taskManager.AddTask (new TaskFunction (IsPreviewLoaded));
			taskManager.AddInstantTask (new TaskAction (SetWebImage));
		}
        
		/// <summary>
		/// Starts the web download into _previewParent for the current row, if there is one, and
		/// marks a preview as loading in either case.
		/// </summary>
		private void LoadPreviewImage ()
		{			
			if (_currentItem != null) {
				ImageManager.WebImageLoader.Load (_previewParent, _currentItem.workshopItem.itemPrewiewPath);
			}
			_loadingPreview = true;
		}
        
		/// <summary>
		/// Looks up the "ImageLoader" object the loader created and its "WebImage" child and stores
		/// both; returns true once WebImage exists. ClearPreview later destroys the stored
		/// ImageLoader.
		/// </summary>
		private bool IsPreviewLoaded ()
		{
			_levelPreview = GOManager.GetChildByName (_previewParent, "ImageLoader");            
			_webImage = GOManager.GetChildByName (_levelPreview, "WebImage");
			return _webImage != null;
		}
        
		/// <summary>
		/// Moves both objects onto the preview parent's layer, halves the image scale, sets its z
		/// to -2 and clears _loadingPreview.
		/// </summary>
		private void SetWebImage ()
		{            
			_levelPreview.layer = _previewParent.layer;
			_webImage.layer = _previewParent.layer;            
			GOManager.SetScale (_webImage, new Vector3 (0.5f, 0.5f, 0.5f));
			GOManager.SetZ (_webImage, -2.0f, true);
			_loadingPreview = false;
		}
        
		/// <summary>
		/// Unticks every row whose toggle name differs from the clicked one; rows are matched by
		/// GameObject name, which the ButtonItem constructor builds from group and index.
		/// </summary>
		private void DeactivateToggles (ButtonItem checkedToggle)
		{
			for (int i = 0; i < allButtonItems.Count; i++) {
				if (allButtonItems [i].mainToggle.name != checkedToggle.mainToggle.name) {
					allButtonItems [i].mainToggle.value = false;
				}
			}
		}        
        
		protected override void DestructChilds ()
		{
            
		}
        
        /// <summary>
        /// Runs as the last step that OnShow queues, after the list is built and the fade has
        /// started, then shows the on-screen menu.
        /// </summary>
        public override void OnCompleteShow()
        {
            Debug.Log("Complete show");
            base.OnCompleteShow();
            menu.Show ();
        }
        
        /// <summary>
        /// Resets the screen and starts a content fetch; when Steam isn't initialised it returns at
        /// once and the screen keeps its previous state. The list buttons are disabled here and
        /// re-enabled by SetListButtonsColliders once LoadMenu runs.
        /// </summary>
        protected override void OnShow ()
		{
			if (!SteamManager.Initialized) {
				return;
			}
			_editButton.state = UIButtonColor.State.Normal;
			_createButton.state = UIButtonColor.State.Normal;            
			_editButton.GetComponent<Collider> ().enabled = true;
			_createButton.GetComponent<Collider> ().enabled = true;            
            
			_topLevelsListButton.GetComponent<Collider> ().enabled = false;
			_topLevelsListButton.state = UIButtonColor.State.Disabled;            
			_subscribedLevelsListButton.GetComponent<Collider> ().enabled = false;
			_subscribedLevelsListButton.state = UIButtonColor.State.Disabled;            
			_suggestedLevelsListButton.GetComponent<Collider> ().enabled = false;
			_suggestedLevelsListButton.state = UIButtonColor.State.Disabled;
            
			// Old snapshots, row lists and every non-header grid child are dropped so the new
			// fetch starts from an empty grid.
			if (_itemTopArray != null && _itemTopArray.Length > 0) {
				Array.Clear (_itemTopArray, 0, _itemTopArray.Length);
			}
			if (_itemSubscribeArray != null && _itemSubscribeArray.Length > 0) {
				Array.Clear (_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}
			if (_itemSuggestedArray != null && _itemSuggestedArray.Length > 0) {
				Array.Clear (_itemSuggestedArray, 0, _itemSuggestedArray.Length);
			}
			allButtonItems.Clear ();            
			ClearSubscribeList ();
			ClearTopList ();
			ClearSuggestedList ();
            
			// Header objects are kept and hidden; any other child of the grid is destroyed.
			if (_scrollGrid.GetChildList ().Count > 0) {
				foreach (Transform item in _scrollGrid.GetChildList()) {
					if (item.name != "0_Top10Header" && item.name != "1_SubscribedHeader" && item.name != "0_SuggestedHeader") {
						GOManager.Destroy (item.gameObject);
					} else if (item.name != "0_Top10Header" || item.name != "1_SubscribedHeader" || item.name != "0_SuggestedHeader") {
						item.gameObject.SetActive (false);
					}
				}
			}            
            
			_currentItem = null;
			_authorLabel.text = string.Empty;
			_descriptionLabel.text = string.Empty;
            
			// Queued in order: show the loading label, start the fetch, wait on
			// CheckLoadWorkshopUGC, hide the label, build the suggested list (LoadMenu's default),
			// fade the shadow out, then OnCompleteShow.
			taskManager.AddInstantTask (
                new TaskAction (() => {
					ShowHideLoadingLabel (true);
				}));
			taskManager.AddInstantTask (new TaskAction (WorkshopContentController.LoadWorkshopUGC));
			taskManager.AddTask (new TaskFunction (WorkshopContentController.CheckLoadWorkshopUGC));
			taskManager.AddInstantTask (
                new TaskAction (() => {
					ShowHideLoadingLabel (false);
				}));
			taskManager.AddInstantTask (
                new TaskAction (() => {
					LoadMenu ();
				}));
			taskManager.AddInstantTask (
                new TaskAction (() => {
					ShadowNguiController.FadeOut (ShadowNguiController.FADE_OUT_SPEED);
				}));           
            taskManager.AddInstantTask(new TaskAction(OnCompleteShow));
        }
        
		/// <summary>
		/// Stops the shared executor and empties its queue, so all pending preview, subscribe and
		/// play steps are lost, including those queued by ButtonItem.
		/// </summary>
		public void CancelTasks ()
		{
			taskManager.Stop ();
			taskManager.Clean ();
		}
        
		/// <summary>
		/// Cancels pending work first so no queued step runs against the rows destroyed below.
		/// </summary>
		protected override void OnHide ()
		{
			CancelTasks ();
			menu.Hide ();
            
			if (_itemTopArray != null && _itemTopArray.Length > 0) {
				Array.Clear (_itemTopArray, 0, _itemTopArray.Length);
			}
			if (_itemSubscribeArray != null && _itemSubscribeArray.Length > 0) {
				Array.Clear (_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}            
			allButtonItems.Clear ();
			ClearSubscribeList ();
			ClearTopList ();
            
			// Keeps the header objects and any child named LoadingLabel and destroys every other
			// grid child.
			if (_scrollGrid.GetChildList ().Count > 0) {
				foreach (Transform item in _scrollGrid.GetChildList()) {
					if (item.name != "0_Top10Header" && item.name != "1_SubscribedHeader" && item.name != "0_SuggestedHeader" && item.name != "LoadingLabel") {
						GOManager.Destroy (item.gameObject);
					}
				}
			}            
            
			_currentItem = null;
			_authorLabel.text = string.Empty;
			_descriptionLabel.text = string.Empty;
		}
        
		public void Continue ()
		{
		}

        /// <summary>
        /// Replays the input glyph animations with the current button signs; does nothing unless
        /// all three animators are set.
        /// </summary>
        public void PlayCurrentInputSignAnimation()
        {
            if (infoSignSelectAnimation == null || infoSignBackAnimation == null || infoSignChangeAnimation == null)
                return;

            infoSignSelectAnimation.Play(InputButton.InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            infoSignBackAnimation.Play(InputButton.InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());
            infoSignChangeAnimation.Play(InputButton.InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
        }
        
		/// <summary>
		/// Hides whichever of the three list headers were found; LoadMenu calls this before it
		/// shows only the header of the chosen list.
		/// </summary>
		private void ClearHeaders ()
		{
			if (_topLevelsHeader != null) {
				_topLevelsHeader.SetActive (false);
			}
            
			if (_subscribedLevelsHeader != null) {
				_subscribedLevelsHeader.SetActive (false);
			}
            
			if (_suggestedLevelsHeader != null) {
				_suggestedLevelsHeader.SetActive (false);
			}
		}
        
		/// <summary>
		/// Marks the active list's button as pressed and unclickable and makes the other two
		/// clickable and normal, so the list already shown can't be reloaded from its own button.
		/// </summary>
		public void SetListButtonsColliders ()
		{
			var x = _activeList;

			switch (x) {
				case LevelsListType.TopLevels:
					_topLevelsListButton.GetComponent<Collider> ().enabled = false;
					_topLevelsListButton.state = UIButtonColor.State.Pressed;
					_subscribedLevelsListButton.GetComponent<Collider> ().enabled = true;
					_subscribedLevelsListButton.state = UIButtonColor.State.Normal;
					_suggestedLevelsListButton.GetComponent<Collider> ().enabled = true;
					_suggestedLevelsListButton.state = UIButtonColor.State.Normal;
					break;
				case LevelsListType.SubscribedLevels:
					_topLevelsListButton.GetComponent<Collider> ().enabled = true;
					_topLevelsListButton.state = UIButtonColor.State.Normal;
					_subscribedLevelsListButton.GetComponent<Collider> ().enabled = false;
					_subscribedLevelsListButton.state = UIButtonColor.State.Pressed;
					_suggestedLevelsListButton.GetComponent<Collider> ().enabled = true;
					_suggestedLevelsListButton.state = UIButtonColor.State.Normal;        
					break;
				case LevelsListType.SuggestedLevels:                        
					_topLevelsListButton.GetComponent<Collider> ().enabled = true;
					_topLevelsListButton.state = UIButtonColor.State.Normal;
					_subscribedLevelsListButton.GetComponent<Collider> ().enabled = true;
					_subscribedLevelsListButton.state = UIButtonColor.State.Normal;
					_suggestedLevelsListButton.GetComponent<Collider> ().enabled = false;
					_suggestedLevelsListButton.state = UIButtonColor.State.Pressed;        
					break;                
			}
		}
        
		/// <summary>
		/// Destroys every row object and empties allButtonItems, then clears the snapshot and row
		/// list of _activeList only. LoadMenu calls this before changing _activeList, so it is the
		/// previously shown list that gets cleared.
		/// </summary>
		private void ClearMenu ()
		{
			foreach (ButtonItem item in allButtonItems) {
				GOManager.Destroy (item.myGameObject);
			}
			allButtonItems.Clear ();
            
			switch (_activeList) {
				case LevelsListType.TopLevels:
					ClearTopListLevels ();
					break;
				case LevelsListType.SubscribedLevels:
					ClearSubscribedListLevels ();
					break;
				case LevelsListType.SuggestedLevels:
					ClearSuggestedListLevels ();
					break;
			}
		}
        
		/// <summary>
		/// Empties the top snapshot and row list; ClearMenu has already destroyed the rows'
		/// objects.
		/// </summary>
		private void ClearTopListLevels ()
		{
			if (_itemTopArray != null) {
				Array.Clear (_itemTopArray, 0, _itemTopArray.Length);
			}
			if (_itemsTop != null) {
				_itemsTop.Clear ();
			}
		}
        
		private void ClearSubscribedListLevels ()
		{
			if (_itemSubscribeArray != null) {
				Array.Clear (_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}
			if (_itemsSubscribed != null) {
				_itemsSubscribed.Clear ();
			}
		}
        
		private void ClearSuggestedListLevels ()
		{
			if (_itemSuggestedArray != null) {
				Array.Clear (_itemSuggestedArray, 0, _itemSuggestedArray.Length);
			}
			if (_itemsSuggested != null) {
				_itemsSuggested.Clear ();
			}
		}
        
		/// <summary>
		/// Shows the top header, copies the controller list, builds the rows, then wires their
		/// clicks; the wiring step needs the _itemsTop that InitTopButtonItems fills.
		/// </summary>
		private void LoadTopLevels ()
		{
			_topLevelsHeader.SetActive (true);
			LoadTopItems ();
			InitTopButtonItems ();
			SetTopToggleEvents ();
		}
        
		/// <summary>
		/// Same three steps as LoadTopLevels, for the subscribed list.
		/// </summary>
		private void LoadSubscribedLevels ()
		{
			_subscribedLevelsHeader.SetActive (true);
			LoadSubscribeItems ();
			InitSubscribedButtonItems ();
            
			SetSubscribeToggleEvents ();
		}
        
		/// <summary>
		/// Same three steps as LoadTopLevels, for the suggested list.
		/// </summary>
		private void LoadSuggestedLevels ()
		{
			if (_suggestedLevelsHeader != null) {
				_suggestedLevelsHeader.SetActive (true);
			}
            
			LoadSuggestedItems ();
			InitSuggestedButtonItems ();            
			SetSuggestedToggleEvents ();
		}
        
		/// <summary>
		/// Rebuilds the grid for one list. ClearMenu must run while _activeList still names the old
		/// list. The container stays hidden during the build, and repositionNow asks the UIGrid to
		/// lay its children out again on its next update.
		/// </summary>
		public void LoadMenu (LevelsListType type = LevelsListType.SuggestedLevels)
		{
			DeselectItem ();            
			ClearMenu ();            
			_activeList = type;
			SetListButtonsColliders ();            
			GOManager.SetActive (_itemsContainer, false);            
			ClearHeaders ();
            
			switch (type) {                
				case LevelsListType.TopLevels:
					LoadTopLevels ();
					break;				
				case LevelsListType.SubscribedLevels:
					LoadSubscribedLevels ();
					break;                
				case LevelsListType.SuggestedLevels:
					LoadSuggestedLevels ();
					break;
			}
			
            GOManager.SetActive(_itemsContainer, true);            
            _scrollGrid.repositionNow = true;
		}
        
		/// <summary>
		/// Copies the controller's top list into a new array of the same length; an empty list
		/// gives an empty array and no rows.
		/// </summary>
		private void LoadTopItems ()
		{
			_itemTopArray = new WorkshopItem[WorkshopContentController.GetWorkshopUGCList ().Count];
            
			int i = 0;
			foreach (WorkshopItem item in WorkshopContentController.GetWorkshopUGCList()) {
				_itemTopArray [i] = item;
				i++;
			}
		}
        
		/// <summary>
		/// Same copy for the subscribed list.
		/// </summary>
		private void LoadSubscribeItems ()
		{
			_itemSubscribeArray = new WorkshopItem[WorkshopContentController.GetSubscribedWorkshopUGCList ().Count];
            
			int i = 0;
			foreach (WorkshopItem item in WorkshopContentController.GetSubscribedWorkshopUGCList()) {
				_itemSubscribeArray [i] = item;
				i++;
			}
		}
        
		/// <summary>
		/// Same copy for the latest list, which feeds the suggested rows.
		/// </summary>
		private void LoadSuggestedItems ()
		{			
			_itemSuggestedArray = new WorkshopItem[WorkshopContentController.GetLatestWorkshopUGCList ().Count];
			int i = 0;
			foreach (WorkshopItem item in WorkshopContentController.GetLatestWorkshopUGCList()) {
				_itemSuggestedArray [i] = item;
				i++;
			}
		}
        
		public void CreateButtonClick ()
		{
			WorkshopContentController.EditWorkshopLevel ();
		}
        
		/// <summary>
		/// ButtonItem calls this after a vote: it clears the old selection, then selects the voted
		/// row, ticking it and loading its preview.
		/// </summary>
		public void SetCurrentItem (ButtonItem item)
		{
			DeselectItem ();
			SelectItem (item);
		}
        
		/// <summary>
		/// Starts the editor on a blank level. It loads the template level text asset, disables
		/// Edit and Create so neither can be clicked again before the scene changes, and fills the
		/// shared UGC data as a new, unpublished item with id 0, an empty path and placeholder
		/// title and description.
		/// </summary>
		private void TryCreate ()
		{
			BrisazoWorkshop.WorkshopTextAsset = Resources.Load ("Workshop/BasicLevel1/level") as TextAsset;
			_editButton.GetComponent<Collider> ().enabled = false;
			_createButton.GetComponent<Collider> ().enabled = false;
			Debug.Log ("TryCreate");
			BrisazoWorkshop.workshopLevelPath = string.Empty;
			BrisazoWorkshop.IsIngameEditor = false;
			WorkshopController.Instance.workshopUGCData.publishedFileId = new PublishedFileId_t (0);
			WorkshopController.Instance.workshopUGCData.title = "Empty";
			WorkshopController.Instance.workshopUGCData.isNew = true;
			WorkshopController.Instance.workshopUGCData.path = string.Empty;
			WorkshopController.Instance.workshopUGCData.description = "Description";			
			// Clears the current input menu before LoadScene replaces the scene.
			MenuInputManager.Instance.menu = null;            
			SceneManager.LoadScene ("Workshop");
		}
        
		/// <summary>
		/// Edit with nothing selected does nothing. A subscribed item goes straight to
		/// ShowShadowAndLoad; otherwise the row is subscribed first with tryEdit set, which queues
		/// the editor start and re-enables Edit after the subscription.
		/// </summary>
		private void TryEdit ()
		{            
			if (_currentItem != null) {                
				if (WorkshopContentController.GetIfSubscribedItem(_currentItem.workshopItem)) {
					_currentItem.ShowShadowAndLoad ();
				} else {
					_editButton.GetComponent<Collider> ().enabled = false;
					_createButton.GetComponent<Collider> ().enabled = false;                    
					_currentItem.subscribeToggle.value = true;                    
					_currentItem.SubscribeItem (true, true);
				}
			}
		}
        
		/// <summary>
		/// Only destroys the row's object; CheckWorkshopItems removes the row from the lists.
		/// </summary>
		private void DeleteFromSuggestedItem (ButtonItem item)
		{
			GOManager.Destroy (item.myGameObject);
		}
        
		/// <summary>
		/// Only destroys the row's object; CheckWorkshopItems removes the row from the lists.
		/// </summary>
		private void DeleteFromTopItem (ButtonItem item)
		{
			GOManager.Destroy (item.myGameObject);
		}
        
		/// <summary>
		/// Queues a fresh content fetch, waits on CheckLoadWorkshopUGC, then reconciles the rows
		/// with CheckWorkshopItems.
		/// </summary>
		public void RefreshMainWorkshop (ButtonItem buttonItem)
		{            
			taskManager.AddInstantTask (new TaskAction (WorkshopContentController.LoadWorkshopUGC));
			taskManager.AddTask (new TaskFunction (WorkshopContentController.CheckLoadWorkshopUGC));
			taskManager.AddInstantTask (new TaskAction (CheckWorkshopItems));
		}
        
		/// <summary>
		/// Drops subscribed rows that are no longer subscribed, suggested rows no longer in the
		/// latest list and top rows no longer in the top list. Removals are collected first and
		/// applied after each foreach, because changing a List while enumerating it throws
		/// InvalidOperationException.
		/// </summary>
		private void CheckWorkshopItems ()
		{
			List<ButtonItem> removeItems = new List<ButtonItem> ();
			if (_itemsSubscribed != null) {
				foreach (var item in _itemsSubscribed) {
					if (!WorkshopContentController.GetIfSubscribedItem(item.workshopItem)) {
						removeItems.Add (item);
						// DeleteFromSubscribeItem also unticks the subscribe toggle of top rows
						// with the same id.
						DeleteFromSubscribeItem (item);
					}
				}
                
				foreach (var removeItem in removeItems) {
					_itemsSubscribed.Remove (removeItem);
					allButtonItems.Remove (removeItem);
				}
			}
            
			if (_itemsSuggested != null) {
				foreach (var item in _itemsSuggested) {
					if (!WorkshopContentController.GetIfLatestItem(item.workshopItem)) {
						removeItems.Add (item);
						DeleteFromSuggestedItem (item);
					}
				}
                
				foreach (var removeItem in removeItems) {
					_itemsSuggested.Remove (removeItem);
					allButtonItems.Remove (removeItem);
				}
			}
            
			if (_itemsTop != null) {
				foreach (var item in _itemsTop) {
					if (!WorkshopContentController.GetIfTopItem(item.workshopItem)) {
						removeItems.Add (item);
						DeleteFromTopItem (item);
					}
				}
                
				foreach (var removeItem in removeItems) {
					_itemsTop.Remove (removeItem);
					allButtonItems.Remove (removeItem);
				}
			}            
			// Every remaining row whose id is in the fresh list takes that entry's itemPath, so
			// play and edit use the current location.
			foreach (var item in WorkshopContentController.GetWorkshopUGCList()) {
				foreach (ButtonItem button in allButtonItems) {
					if (item.publishedFileId == button.workshopItem.publishedFileId) {
						if (button.workshopItem.itemPath != item.itemPath) {
							button.workshopItem.itemPath = item.itemPath;
						}
					}
				}
			}
			// Renumbers the subscribed rows after removals and requests a grid re-layout.
			ReorganizeSubscribeList ();
		}
        
		/// <summary>
		/// Creates a subscribed-group row at index count + 2 and copies the item's itemPath into
		/// top rows with the same id.
		/// </summary>
		private void AddToSubscribeItem (WorkshopItem item)
		{
			ButtonItem buttonItem = new ButtonItem (item, _scrollGrid, _itemsSubscribed.Count + 2, 1);            
			foreach (ButtonItem button in _itemsTop) {
				if (button.publishedFileId == item.publishedFileId) {
					button.workshopItem.itemPath = item.itemPath;
				}
			}            
			_itemsSubscribed.Add (buttonItem);
			buttonItem.InitChild ();
			allButtonItems.Add (buttonItem);
		}
        
		/// <summary>
		/// Unticks the subscribe toggle on matching top rows; the ?? lets this run before any top
		/// list has been built.
		/// </summary>
		private void DeleteFromSubscribeItem (ButtonItem item)
		{
			foreach (ButtonItem button in _itemsTop ?? new List<ButtonItem> ()) {
				if (button.publishedFileId == item.publishedFileId) {
					button.subscribeToggle.value = false;
				}
			}
            
			GOManager.Destroy (item.myGameObject);
		}
        
		/// <summary>
		/// Renumbers the kept subscribed rows from 1, prefixing local items, so [local A, B]
		/// becomes " 1. [LOCAL] A" and " 2. B", then asks the grid to re-layout and close the gaps
		/// left by removed rows.
		/// </summary>
		private void ReorganizeSubscribeList ()
		{			
			if (_itemsSubscribed != null) {				
				int i = 0;
				for (int c = 0; c < _itemsSubscribed.Count; c++) {
					if (_itemsSubscribed [c] != null && _itemsSubscribed [c].workshopItem != null) {						
						string localLabel = string.Empty;
						if (_itemsSubscribed [c].workshopItem.isLocal) {
							localLabel = "[local] ";
						}
						_itemsSubscribed [c].titleLabel.text = " " + (i + 1) + ". " + localLabel + _itemsSubscribed [c].workshopItem.title;
						_itemsSubscribed [c].titleLabel.text = _itemsSubscribed [c].titleLabel.text.ToUpper ();
						i++;
					}
				}
			}
			_scrollGrid.repositionNow = true;
		}
        
		/// <summary>
		/// Each row is removed from allButtonItems and its object destroyed, then the list is
		/// emptied; a null list is left as it is.
		/// </summary>
		private void ClearSubscribeList ()
		{
			if (_itemsSubscribed != null) {
				foreach (ButtonItem subscribeItem in _itemsSubscribed) {
					allButtonItems.Remove (subscribeItem);
					if (subscribeItem != null) {
						GOManager.Destroy (subscribeItem.myGameObject);
					}
				}
                
				_itemsSubscribed.Clear ();
			}
		}
        
		/// <summary>
		/// Same teardown as ClearSubscribeList, for the top rows.
		/// </summary>
		private void ClearTopList ()
		{
			if (_itemsTop != null) {
				foreach (ButtonItem topItem in _itemsTop) {
					allButtonItems.Remove (topItem);
					if (topItem != null) {
						GOManager.Destroy (topItem.myGameObject);
					}
				}				
				_itemsTop.Clear ();
			}
		}
        
		/// <summary>
		/// Same teardown as ClearSubscribeList, for the suggested rows.
		/// </summary>
		private void ClearSuggestedList ()
		{
			if (_itemsSuggested != null) {
				foreach (ButtonItem suggested in _itemsSuggested) {
					allButtonItems.Remove (suggested);
					if (suggested != null) {
						GOManager.Destroy (suggested.myGameObject);
					}
				}
				_itemsSuggested.Clear ();
			}
		}
        
		/// <summary>
		/// Replaces each row's WorkshopItem with the fresh entry of the same id from the controller
		/// list, then reports whether button's item is ready. SubscribeItem uses it as its wait
		/// step; a button outside allButtonItems keeps its old item.
		/// </summary>
		public bool RefreshItemsState (ButtonItem button)
		{   
			foreach (ButtonItem a in allButtonItems) {
				foreach (WorkshopItem item in WorkshopContentController.GetWorkshopUGCList()) {
					if (a.workshopItem.publishedFileId == item.publishedFileId) {
						a.workshopItem = item;
					}
				}
			}
			return button.workshopItem.IsReadyToUse ();
		}
        
		/// <summary>
		/// Tells the game to play a workshop level from the item's itemPath, switches to the game
		/// screen and fades the shadow out.
		/// </summary>
		public void StartWorkshopLevel (WorkshopItem workshopItemLvl)
		{
			GameController.Instance.playWorkshopLevel = true;
			GameController.Instance.workshopLevelPath = workshopItemLvl.itemPath;
			Gui.ShowScreen (Gui.ScreenType.GameScreen);
			ShadowNguiController.FadeOut (ShadowNguiController.FADE_OUT_SPEED);
		}
        
		/// <summary>
		/// Prefers a local copy of the item, keeps its published id only when CheckCanEdit allows
		/// (otherwise 0), and either points the editor at the local file or starts a new one with
		/// an empty path.
		/// </summary>
		public void StartEditWorkshopLevel (WorkshopItem workshopItem)
		{
			Debug.Log("StartEditWorkshopLevel");
			BrisazoWorkshop.workshopLevelPath = workshopItem.itemPath;
			BrisazoWorkshop.WorkshopTextAsset = null;
            Debug.Log("workshopItem b =" + workshopItem.title);
            // ref lets CheckWorkshopItemExistsLocaly swap workshopItem for the subscribed local
            // entry, which the rest of this method then reads.
            CheckWorkshopItemExistsLocaly (ref workshopItem);
			Debug.Log("workshopItem e =" + workshopItem.title);
			if (workshopItem.CheckCanEdit ()) {
				WorkshopController.Instance.workshopUGCData.publishedFileId = workshopItem.publishedFileId;
			} else {
				WorkshopController.Instance.workshopUGCData.publishedFileId = new PublishedFileId_t (0);
			}            
			if (workshopItem.IsLocal ()) {
				WorkshopController.Instance.workshopUGCData.isNew = false;
				WorkshopController.Instance.workshopUGCData.path = workshopItem.localPath;
			} else {
				WorkshopController.Instance.workshopUGCData.isNew = true;
				WorkshopController.Instance.workshopUGCData.path = string.Empty;
			}
			WorkshopController.Instance.workshopUGCData.title = workshopItem.title;
			WorkshopController.Instance.workshopUGCData.description = workshopItem.description;
			MenuInputManager.Instance.menu = null;
			BrisazoWorkshop.IsIngameEditor = false;
			SceneManager.LoadScene ("Workshop");
		}
        
		/// <summary>
		/// Leaves the item unchanged when it is already local or when no subscribed local entry has
		/// the same id.
		/// </summary>
		private void CheckWorkshopItemExistsLocaly (ref WorkshopItem workshopItem)
		{
			if (workshopItem.IsLocal ()) {
				return;
			}
			foreach (WorkshopItem item in WorkshopContentController.GetSubscribedWorkshopUGCList()) {
				if (item.isLocal && item.publishedFileId.Equals(workshopItem.publishedFileId)) {
					workshopItem = item;
					return;
				}
			}
		}
        
		/// <summary>
		/// Play with nothing selected does nothing. The published id is saved as both the current
		/// and the played level number before the level starts.
		/// </summary>
		private void TryPlay ()
		{            
			if (_currentItem == null) {
				return;
			}            
			// The ulong id is cast to int for the save data's level fields.
			int level = (int)(ulong)_currentItem.publishedFileId;            
			SaveGame.SaveGameController.Instance.GetSaveGameData ().CurrentLevelNum = level;            
			SaveGame.SaveGameController.Instance.GetSaveGameData ().PlayedLevelNum = level;            
			SaveGame.SaveGameController.Instance.Save ();            
			GameController.CurrentPlayerType = Npc.NpcStatusData.PlayerTypeE.Common;
			// A subscribed item starts after the loading console and fade-in; any other item is
			// subscribed first and starts only after the IsReadyToUse step.
			if (WorkshopContentController.GetIfSubscribedItem(_currentItem.workshopItem)) {
				taskManager.AddInstantTask (
                    new TaskAction (() => {
						Gui.ConsoleScreen.ShowConsole ("LOADING");
						ShadowNguiController.FadeIn (0.5f, null, ShadowNguiController.LoaderImageE.Random);
					}));                
				taskManager.Pause (15);                
				taskManager.AddInstantTask (new TaskAction (Gui.ConsoleScreen.HideAndReturn));
				taskManager.AddInstantTask (
                    new TaskAction (() => {
						// _currentItem is read when this step runs, not when it was queued.
						Gui.WorkshopMainScrn.StartWorkshopLevel (_currentItem.workshopItem);
					}));
			} else {
				Debug.Log ("Starting");
				_currentItem.subscribeToggle.value = true;
				taskManager.AddInstantTask (new TaskAction (() => {
					WorkshopContentController.SubscribeItem (_currentItem.publishedFileId);
				}));
				taskManager.Pause (15);
				// IsReadyToUse is bound here to the WorkshopItem instance the row holds at queue
				// time.
				taskManager.AddTask (new TaskFunction (_currentItem.workshopItem.IsReadyToUse));
				taskManager.AddInstantTask (new TaskAction (() => {
					Gui.ConsoleScreen.ShowConsole ("LOADING");
				}));
				taskManager.AddInstantTask (new TaskAction (() => {
					Debug.Log ("StartLevel");
					Gui.ConsoleScreen.HideAndReturn ();
					Gui.WorkshopMainScrn.StartWorkshopLevel (_currentItem.workshopItem);
				}));
			}
		}
        
		/// <summary>
		/// Shared step queue for this screen; ButtonItem also queues its subscribe and edit steps
		/// here through Gui.WorkshopMainScrn.
		/// </summary>
		private Assets.Scripts.Core.TaskManager.TaskExecutor taskManager = new Assets.Scripts.Core.TaskManager.TaskExecutor ();
		/// <summary>
		/// Every row of the loaded list; selection, vote syncing and item refresh walk it.
		/// </summary>
		private List<ButtonItem> allButtonItems = new List<ButtonItem> ();        
        
		private Assets.Scripts.View.Menu.WorkshopScreenMenu menu = new Assets.Scripts.View.Menu.WorkshopScreenMenu ();
        
		private tk2dSpriteAnimator infoSignSelectAnimation;
		private tk2dSpriteAnimator infoSignBackAnimation;
		private tk2dSpriteAnimator infoSignChangeAnimation;
        
		private UIPanel _mainScreenPanel;
		private GameObject _itemsContainer;
        
		/// <summary>
		/// Row lists per list type; each is null until its list is first loaded.
		/// </summary>
		private List<ButtonItem> _itemsTop;
		private List<ButtonItem> _itemsSubscribed;
		private List<ButtonItem> _itemsSuggested;
        
		private UILabel _authorLabel;
		private UIGrid _scrollGrid;
		private UILabel _descriptionLabel;
        
		public UIButton _editButton;
		public UIButton _createButton;
		public UIButton _playButton;
        
		private UIButton _upScrollButton;
		private UIButton _downScrollButton;
		private UIScrollBar _scrollBar;
		private UIScrollView _scrollView;
        
		/// <summary>
		/// The list currently shown; it starts as suggested, which matches LoadMenu's default.
		/// </summary>
		private LevelsListType _activeList = LevelsListType.SuggestedLevels;
        
		private GameObject _previewParent;
		private GameObject _levelPreview;
		private GameObject _webImage;
        
		/// <summary>
		/// Snapshots of the controller lists taken by the Load*Items methods; the Init*ButtonItems
		/// methods read them by index.
		/// </summary>
		private WorkshopItem[] _itemTopArray;
		private WorkshopItem[] _itemSubscribeArray;
		private WorkshopItem[] _itemSuggestedArray;
		private ButtonItem _currentItem;
        
		private UIButton _topLevelsListButton;
		private UIButton _subscribedLevelsListButton;
		private UIButton _suggestedLevelsListButton;

		private GameObject _topLevelsHeader;
		private GameObject _subscribedLevelsHeader;
		private GameObject _suggestedLevelsHeader;
		private GameObject _loadingHeader;
        
		private int currentTopItemIndex;
		private int currentSubscribedItemIndex;
		private int currentSuggestedItemIndex;
        
		private bool selectedTopItems;
		private bool selectedSubscribedItems;
		private bool selectedSuggestedItems;
		private bool isSelectedItem;
		/// <summary>
		/// True from the start of a preview download until SetWebImage; SelectItem and LoadItem
		/// check it to cancel a pending preview.
		/// </summary>
		private bool _loadingPreview;

		/// <summary>
		/// One row of a workshop list. It wraps an instantiated ButtonItem prefab, its main, like,
		/// dislike and subscribe toggles, and the WorkshopItem it shows. The same class serves the
		/// board workshop menu, and the mainWorkshop flags choose which screen its callbacks go to.
		/// </summary>
		public class ButtonItem
		{
			/// <summary>
			/// Own queue, used only to finish wiring this row's toggle events.
			/// </summary>
			private TaskExecutor taskManager = new TaskExecutor ();

			public PublishedFileId_t publishedFileId;
			public GameObject myGameObject;
			public UIToggle mainToggle;
			public UIButton mainButton;
			public UIToggle likeToggle;
			private UIButton likeButton;
			public UIToggle dislikeToggle;
			private UIButton dislikeButton;		
			public UIToggle subscribeToggle;
			private UIButton subscribeButton;		
			public UILabel titleLabel;
			public WorkshopItem workshopItem;

			private bool _isInit = false;

			/// <summary>
			/// Instantiates the row prefab, adds it to the grid and positions it from the grid's
			/// child count taken before AddChild: divider = count − 1, y = −divider × cellHeight, x
			/// = −cellWidth / 2. For example, 4 existing children give y = −3 × cellHeight.
			/// </summary>
			public ButtonItem (WorkshopItem item, UIGrid parent, int index, int firstIndex)
			{
				myGameObject = GOManager.Instantiate (Resources.Load ("Gui/Screen/ButtonItem") as GameObject);
				int divider = parent.GetChildList ().Count - 1;
				Vector3 localpos = Vector3.zero;
				if (divider > 0) {
					localpos.y -= divider * parent.cellHeight;
				}
				localpos.x -= parent.cellWidth / 2;
				parent.AddChild (myGameObject.transform, true);
				GOManager.SetPosition (myGameObject, localpos, true);
				GOManager.SetScale (myGameObject, Vector3.one);

				// The name encodes group and index. Group 0 with index 3 gives
				// "0_Top10HeaderItem2". Group 1 with index 5 gives "1_SubscribeItem5", and with
				// index 12 the prefix grows by 12 / 10 = 1, giving "2_SubscribeItem12".
				if (firstIndex == 0) { //TOP levels
					if (index >= 10) {
						firstIndex += index / 10;
					}

					myGameObject.name = firstIndex + "_Top10HeaderItem" + (index - 1);
				}

				if (firstIndex == 1) { //SUBSCRIBE LEVELS
					if (index >= 10) {
						firstIndex += index / 10;
					}

					myGameObject.name = firstIndex + "_SubscribeItem" + index;
				}

				mainToggle = myGameObject.GetComponent<UIToggle> ();
				mainButton = myGameObject.GetComponent<UIButton> ();

				publishedFileId = item.publishedFileId;
				workshopItem = item;
			}

			/// <summary>
			/// Entry point for editing this row's level; PrintOut does the work.
			/// </summary>
			public void ShowShadowAndLoad ()
			{
				Debug.Log ("ShowShadowAndLoad");
				PrintOut ();
			}

			/// <summary>
			/// Starts the editor at once if the item is ready. Otherwise, for a valid item, it
			/// queues a subscribe on the main screen's executor, waits on IsReadyToUse, then starts
			/// the editor; an item that is neither ready nor valid does nothing.
			/// </summary>
			public void PrintOut ()
			{
				if (workshopItem.IsReadyToUse ()) {
					Debug.Log ("___IsReadyToUse");
					Gui.WorkshopMainScrn.StartEditWorkshopLevel (workshopItem);
				} else {
					Debug.Log ("___!IsReadyToUse");
					if (workshopItem.IsValid ()) {
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							WorkshopContentController.SubscribeItem (workshopItem.publishedFileId);	
						}));
						Gui.WorkshopMainScrn.taskManager.AddTask (new TaskFunction (workshopItem.IsReadyToUse));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn.StartEditWorkshopLevel (workshopItem);	
						}));
					}
				}
			}

			/// <summary>
			/// Finds the toggles and title label now, then queues the event wiring and the IsInited
			/// and SetInited steps on the row's own queue; a prefab without a UIToggle gets no
			/// child setup.
			/// </summary>
			public void InitChild (bool mainWorkShop = true)
			{
				if (mainToggle != null) {
					InitToggles ();
					InitTitle ();
					taskManager.AddInstantTask (new TaskAction (() => {
						InitToggleEvents (mainWorkShop);
					}));
					taskManager.AddTask (new TaskFunction (IsInited));
					taskManager.AddInstantTask (new TaskAction (SetInited));
				}             
			}

			/// <summary>
			/// Each vote toggle starts from the item's current vote, and its collider is off when
			/// that vote is already set, so the same vote can't be sent twice; local items hide
			/// like, dislike and subscribe.
			/// </summary>
			private void InitToggles ()
			{
				GameObject likeToggleGO = GOManager.GetChildByName (mainToggle.gameObject, "LikeToggle");
				likeToggle = likeToggleGO.GetComponent<UIToggle> ();
				likeToggle.value = workshopItem.IsUpVote ();			
				likeToggle.GetComponent<Collider>().enabled = !likeToggle.value;
				likeButton = likeToggle.GetComponent<UIButton> ();

				GameObject dislikeToggleGO = GOManager.GetChildByName (mainToggle.gameObject, "DislikeToggle");
				dislikeToggle = dislikeToggleGO.GetComponent<UIToggle> ();
				dislikeToggle.value = workshopItem.IsDownVote ();			
				dislikeToggle.GetComponent<Collider>().enabled = !dislikeToggle.value;
				dislikeButton = dislikeToggle.GetComponent<UIButton> ();

				GameObject subscribeToggleGO = GOManager.GetChildByName (mainToggle.gameObject, "SubscribeToggle");            
				subscribeToggle = subscribeToggleGO.GetComponent<UIToggle> ();
				subscribeToggle.value = GetSubscribeStatus ();
				subscribeButton = subscribeToggle.GetComponent<UIButton> ();
				if (workshopItem.isLocal) {
					likeButton.gameObject.SetActive (false);
					dislikeButton.gameObject.SetActive(false);
					subscribeButton.gameObject.SetActive(false);
				}
			}

			/// <summary>
			/// True once all three toggles have at least one onChange handler.
			/// </summary>
			private bool IsInited ()
			{
				if (likeToggle.onChange.Count > 0 && dislikeToggle.onChange.Count > 0 && subscribeToggle.onChange.Count > 0) {
					return true;
				}
				return false;
			}

			private void SetInited ()
			{
				_isInit = true;
			}

			/// <summary>
			/// Like and dislike act only when the click left their toggle on; subscribe always
			/// calls SubscribeItem, which reads the toggle to choose between subscribing and
			/// unsubscribing.
			/// </summary>
			private void InitToggleEvents (bool mainWorkshop = true)
			{
				EventDelegate.Add (likeButton.onClick, delegate {
					if (likeToggle.value) {
						LikeItem (mainWorkshop);
					}
				});

				EventDelegate.Add (dislikeButton.onClick, delegate {
					if (dislikeToggle.value) {
						DislikeItem (mainWorkshop);
					}
				});			
				EventDelegate.Add (subscribeButton.onClick, delegate {
					SubscribeItem (mainWorkshop);
				});
			}

			public bool GetSubscribeStatus ()
			{
				return WorkshopContentController.GetIfSubscribedItem (workshopItem);
			}

			public void CallSubscribe ()
			{
				WorkshopContentController.SubscribeItem (workshopItem.publishedFileId);
			}

			public void CallUnsubscribe ()
			{
				WorkshopContentController.UnsubscribeItem (workshopItem.publishedFileId);
			}

			public void CallVote ()
			{
				WorkshopContentController.UpVoteItem (workshopItem.publishedFileId, false, true);
			}

			public void CallDownVote ()
			{
				WorkshopContentController.DownVoteItem (workshopItem.publishedFileId, false, true);
			}

			/// <summary>
			/// Spins the tweened button one full turn about z every 2 seconds, looping, until
			/// ResetButtonRotation stops it.
			/// </summary>
			private void RotateButton (TweenRotation tweener)
			{
				tweener.enabled = true;
				Vector3 to = Vector3.zero;
				to.z = 360f;
				tweener.duration = 2f;
				tweener.style = UITweener.Style.Loop;			
				tweener.to = to;
				tweener.PlayForward ();
			}

			private void ResetButtonRotation (TweenRotation tweener)
			{
				tweener.ResetToBeginning ();			
				tweener.enabled = false;
			}

			/// <summary>
			/// Runs as a queued step and passes this row to the main screen's RefreshMainWorkshop.
			/// </summary>
			public void RefreshMainWorkshop ()
			{
				Gui.WorkshopMainScrn.RefreshMainWorkshop (this);
			}

			public void RefreshBoardWorkshop ()
			{
				Gui.BoardScrn.boardWorkshopMenu.RefreshBoardWorkshop (this);
			}

			/// <summary>
			/// Queues a subscribe or an unsubscribe, chosen by the toggle's current value, on the
			/// main screen's executor. The button is disabled and spun right away; the steps lock
			/// the list buttons, show a console message, call Steam, wait, refresh the owning
			/// screen, hide the console and unlock. The last step re-enables the button only if the
			/// row is still subscribed, and stops the spin.
			/// </summary>
			public void SubscribeItem (bool mainWorkshop = true, bool tryEdit = false)
			{
				TweenRotation tweener = subscribeButton.GetComponent<TweenRotation> ();
				subscribeButton.GetComponent<Collider> ().enabled = false;
				RotateButton (tweener);

				if (mainWorkshop) {				
					if (subscribeToggle.value) { //Subscribe
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState (false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.ConsoleScreen.ShowConsole ("SUBSCRIBING");
						}));                    
						// The edit path adds a fade-in and a pause before the call, and afterwards
						// starts the editor and re-enables Edit.
						if (tryEdit) {
							Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
								ShadowNguiController.FadeIn (0.5f, null, ShadowNguiController.LoaderImageE.Random);
							}));
							Gui.WorkshopMainScrn.taskManager.Pause (15);
						}
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (CallSubscribe));
						// Waits until RefreshItemsState reports this row's refreshed item as
						// ready.
						Gui.WorkshopMainScrn.taskManager.AddTask (new TaskFunction (() => {
							return Gui.WorkshopMainScrn.RefreshItemsState (this);
						}));                    
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (RefreshMainWorkshop));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (Gui.ConsoleScreen.HideAndReturn));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState (true);
						}));
					} else { //Unsubscribe
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState (false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.ConsoleScreen.ShowConsole ("UNSUBSCRIBING");
						}));
 
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (CallUnsubscribe));
						// Unsubscribe waits on the item bound now, not on a refreshed one.
						Gui.WorkshopMainScrn.taskManager.AddTask (new TaskFunction (workshopItem.IsReadyToUse));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (RefreshMainWorkshop));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (Gui.ConsoleScreen.HideAndReturn));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState (true);
						}));
					}

					if (tryEdit) {
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (ShowShadowAndLoad));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.WorkshopMainScrn._editButton.GetComponent<Collider> ().enabled = true;
						}));
					}

					Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
						if (subscribeToggle.value && subscribeButton != null) {
							subscribeButton.GetComponent<Collider> ().enabled = true;
						}
						if (tweener != null) {
							ResetButtonRotation (tweener);
						}
					}));
				} else { //BOARD WORKSHOP
					if (subscribeToggle.value) { //Subscribe
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(() => {
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.ConsoleScreen.ShowConsole("SUBSCRIBING");
						}));

						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (CallSubscribe));

						Gui.WorkshopMainScrn.taskManager.AddTask (new TaskFunction (() => {
							return Gui.BoardScrn.boardWorkshopMenu.RefreshItemsState (this);
						}));

						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (RefreshBoardWorkshop));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (Gui.ConsoleScreen.HideAndReturn));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(() => {
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(true);
						}));
					} else { //Unsubscribe
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(() => {
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
							Gui.ConsoleScreen.ShowConsole("UNSUBSCRIBING");
						}));

						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (CallUnsubscribe));
						Gui.WorkshopMainScrn.taskManager.AddTask (new TaskFunction (workshopItem.IsReadyToUse));

						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (RefreshBoardWorkshop));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (Gui.ConsoleScreen.HideAndReturn));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(() => {
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(true);
						}));
					}

					Gui.WorkshopMainScrn.taskManager.AddInstantTask (new TaskAction (() => {
						if (subscribeToggle.value && subscribeButton != null) {
							subscribeButton.GetComponent<Collider> ().enabled = true;
						}
						if (tweener != null) {
							ResetButtonRotation (tweener);
						}
					}));
				}
			}

			/// <summary>
			/// Locks the like toggle, clears and unlocks dislike, selects this row on the owning
			/// screen, syncs every row with the same id, then sends the upvote.
			/// </summary>
			private void LikeItem (bool mainWorkshop = true)
			{
				if (likeToggle.value) {
					likeToggle.GetComponent<Collider>().enabled = false;
					dislikeToggle.value = false;
					dislikeToggle.GetComponent<Collider>().enabled = true;
					if (mainWorkshop) {
						Gui.WorkshopMainScrn.SetCurrentItem (this);
						Gui.WorkshopMainScrn.RefreshVoteState (this);
					} else {
						Gui.BoardScrn.boardWorkshopMenu.SetCurrentItem (this);
						Gui.BoardScrn.boardWorkshopMenu.RefreshVoteState (this);
					}
					WorkshopContentController.UpVoteItem (workshopItem.publishedFileId, false, true);
				}
			}

			/// <summary>
			/// Mirror of LikeItem for a downvote: locks dislike, clears and unlocks like, then
			/// sends the downvote.
			/// </summary>
			private void DislikeItem (bool mainWorkshop = true)
			{
				if (dislikeToggle.value) {
					dislikeToggle.GetComponent<Collider>().enabled = false;
					likeToggle.value = false;
					likeToggle.GetComponent<Collider>().enabled = true;
					if (mainWorkshop) {
						Gui.WorkshopMainScrn.SetCurrentItem (this);
						Gui.WorkshopMainScrn.RefreshVoteState (this);
					} else {
						Gui.BoardScrn.boardWorkshopMenu.SetCurrentItem (this);
						Gui.BoardScrn.boardWorkshopMenu.RefreshVoteState (this);
					}
					WorkshopContentController.DownVoteItem (workshopItem.publishedFileId, false, true);
				}
			}

			private void InitTitle ()
			{
				titleLabel = GOManager.GetChildByName (myGameObject, "Label").GetComponent<UILabel> ();
			}

			/// <summary>
			/// Sets the id to PublishedFileId_t.Invalid and leaves the row's GameObject in place.
			/// </summary>
			public void Destruct ()
			{
				publishedFileId = PublishedFileId_t.Invalid;
			}
		}
	}
}
