/*
 * Builds the workshop tool palette. It instantiates the window prefab under the NGUI root, binds
 * its category, paging, show/hide, filter and layers buttons, creates the four category panels and
 * the search panel, and loads every prefab under Workshop/Tools into the scroll grid as a
 * ScrollItemBase. Items are shown or hidden by reparenting their clips between the grid and a
 * cache container. Category panels add the items they want through AddItemToScrollGrid, which
 * records them as the active set. ApplyFilter narrows either that set or all items by name, and
 * ApplyItems then re-lays out the grid and scroll view.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Workshop.Windows.ToolsSelectorPanels;
using Holoville.HOTween;
using UnityEngine;
using ButtonBase = Assets.Scripts.Workshop.Windows.ButtonBase;

public class ToolSelectorWindow : WindowBase
{
    /// <summary>
    /// No is the starting value, so the first ChangePanel call in Init always takes effect.
    /// </summary>
    private enum CurrentPanelsE
    {
        No,
        ConstructionPanel,
        PeoplePanel,
        FurniturePanel,
        TrapsPanel
    }

    private ButtonBase _constructionButton;
    private ButtonBase _peopleButton;
    private ButtonBase _furnitureButton;
    private ButtonBase _trapsButton;
    private ButtonBase _hideButton;
    private ButtonBase _showButton;
    private ButtonBase _backBatton;
    private ButtonBase _nextBatton;
    private ButtonBase _clearFilerButton;
    private ButtonBase _layersButton;

    private ConstructionPanel _constructionPanel;
    private PeoplePanel _peoplePanel;
    private FurniturePanel _furniturePanel;
    private TrapsPanel _trapsPanel;
    private SearchFilterPanel _searchFilterPanel;

    private UIGrid _scrollGrid;
    private UIPanel _scrollPanel;
    private UIScrollView _scrollViewComp;
    private UIScrollBar _scrollBar;

    /// <summary>
    /// Every loaded tool item, whichever category it belongs to.
    /// </summary>
    private List<ScrollItemBase> _allItemsList = new List<ScrollItemBase>();
    private CurrentPanelsE _currentPanel = CurrentPanelsE.No;

    /// <summary>
    /// Items the current category placed in the grid; an empty search restores this set.
    /// </summary>
    private List<ScrollItemBase> _currentActiveItems = new List<ScrollItemBase>();
    /// <summary>
    /// Items the last ApplyFilter call put back into the grid; the next call parks them in the
    /// cache before filtering again.
    /// </summary>
    private List<ScrollItemBase> _filteredItems = new List<ScrollItemBase>();
    /// <summary>
    /// Holds clips that are not on display; reparenting a clip here takes it out of the grid.
    /// </summary>
    private UnityEngine.GameObject _cacheContainer = null;

    public ToolSelectorWindow()
    {

    }

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        var go = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Workshop/ToolSelectorWindow_old"));
        var windowPanel = go.GetComponent<UIPanel>();

        base.Init(windowPanel, windowtid);

        _constructionButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "ConstructionButton").GetComponent<UIButton>(), ConstructionButtonClick);
        _peopleButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "PeopleButton").GetComponent<UIButton>(), PeopleButtonClick);
        _furnitureButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "FurnitureButton").GetComponent<UIButton>(), FurnitureButtonClick);
        _trapsButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "TrapsButton").GetComponent<UIButton>(), TrapsButtonClick);

        _backBatton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "BackButton").GetComponent<UIButton>(), BackButtonClick);
        _nextBatton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "NextButton").GetComponent<UIButton>(), NextButtonClick);

        _hideButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "HidePanelButton").GetComponent<UIButton>(), HideWindow);
        _showButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "ShowPanelButton").GetComponent<UIButton>(), ShowWindow);

        _clearFilerButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "ClearFilerButton").GetComponent<UIButton>(), ClearFilter);

        _layersButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "LayersButton").GetComponent<UIButton>(), SwitchLayer);

        _constructionPanel = new ConstructionPanel(GOManager.GetChildByName(DragContent.gameObject, "ConstructionGroup"), this);
        _peoplePanel = new PeoplePanel(GOManager.GetChildByName(DragContent.gameObject, "PeopleGroup"), this);
        _furniturePanel = new FurniturePanel(GOManager.GetChildByName(DragContent.gameObject, "FurnitureGroup"), this);
        _trapsPanel = new TrapsPanel(GOManager.GetChildByName(DragContent.gameObject, "TrapsGroup"), this);

        _searchFilterPanel = new SearchFilterPanel(
            GOManager.GetChildByName(DragContent.gameObject, "SearhInput"),
            this);

        _cacheContainer = GOManager.GetChildByName(DragContent.gameObject, "CacheContainer");

        var mainScrollView = GOManager.GetChildByName(DragContent.gameObject, "Horizontal");
        _scrollPanel = GOManager.GetChildByName(mainScrollView, "Scroll View").GetComponent<UIPanel>();
        _scrollBar = GOManager.GetChildByName(DragContent.gameObject, "ContentScroller").GetComponent<UIScrollBar>();
        // The grid sits on the scroll panel's own object, so the grid's children are the panel's
        // children that UpdateScrollBarValue counts.
        _scrollGrid = _scrollPanel.gameObject.GetComponent<UIGrid>();
        _scrollViewComp = _scrollPanel.GetComponent<UIScrollView>();

        // Loading needs _scrollGrid, so it comes after the scroll view lookups.
        LoadObjectsToMemory();
        ShowInWindow();

        SetPosition(new Vector3(-640f, -360f, -355f));

        // Opens on the furniture category; since _currentPanel starts as No, the change always
        // takes effect.
        ChangePanel(CurrentPanelsE.FurniturePanel);

        return this;
    }

    public List<ScrollItemBase> GetAllItemsList()
    {
        return _allItemsList;
    }

    public void SwitchLayer()
    {
        WindowsController.SwitchWindowVisible(WindowsController.WindowTidE.LayersWindow);
    }

    /// <summary>
    /// Returns a new list, in load order, of items whose bookmarks include the given group; the
    /// stored list is not changed.
    /// </summary>
    public List<ScrollItemBase> GetFilteredItems(WorkshopSelectorObject.TypeGroupE filterType)
    {
        var returnList = new List<ScrollItemBase>();
        _allItemsList.ForEach(e =>
        {
            if (e.GetBookmarksList().Contains(filterType)) returnList.Add(e);
        }
        );
        return returnList;
    }

    /// <summary>
    /// Each loaded prefab is instantiated as a child of the grid, so every tool starts inside the
    /// grid until it is moved to the cache.
    /// </summary>
    private void LoadObjectsToMemory()
    {
        var folder = "Workshop/Tools";
        var resources = Resources.LoadAll<GameObject>(folder);
        var objectCount = resources.Count();

        for (int i = 0; i < objectCount; i++)
        {
            _allItemsList.Add(new ScrollItemBase(NGUITools.AddChild(_scrollGrid.gameObject, resources[i])));
        }
    }

    private void HideWindow()
    {
        // Running tweens on the transform are killed first so a show and a hide started close
        // together do not compete. The window then slides to x -1280 over half a second, keeping
        // its y and z.
        HOTween.Kill(Clip.transform);

        HOTween.To(Clip.transform, 0.5f,
            new TweenParms()
                .Prop("localPosition", new Vector3(-1280f, Clip.transform.localPosition.y, Clip.transform.localPosition.z))
                .Ease(EaseType.EaseInOutSine));
    }

    private void ShowWindow()
    {
        // Slides back to x 0, with the same kill-first step.
        HOTween.Kill(Clip.transform);

        HOTween.To(Clip.transform, 0.5f,
            new TweenParms()
                .Prop("localPosition", new Vector3(0f, Clip.transform.localPosition.y, Clip.transform.localPosition.z))
                .Ease(EaseType.EaseInSine));
    }

    private void ChangePanel(CurrentPanelsE panel)
    {
        // Choosing the current category again does nothing.
        if (_currentPanel == panel) return;
        _currentPanel = panel;

        // The chosen category's button is disabled and the others are enabled. All panels are
        // hidden, then only the chosen one is shown; No leaves them all hidden.
        ApplyButtonsLock(panel);

        _constructionPanel.HidePanel();
        _peoplePanel.HidePanel();
        _furniturePanel.HidePanel();
        _trapsPanel.HidePanel();

        if (panel == CurrentPanelsE.ConstructionPanel) _constructionPanel.ShowPanel();
        else if (panel == CurrentPanelsE.PeoplePanel) _peoplePanel.ShowPanel();
        else if (panel == CurrentPanelsE.FurniturePanel) _furniturePanel.ShowPanel();
        else if (panel == CurrentPanelsE.TrapsPanel) _trapsPanel.ShowPanel();
    }

    public void ShowClearFilterButton(bool state)
    {
        _clearFilerButton.GetButtonComp().gameObject.SetActive(state);
    }

    public void ClearFilter()
    {
        _searchFilterPanel.ClearFilter();
		this.ShowClearFilterButton (false);

    }

    public void ApplyFilter(string str)
    {
        var fillterItemsList = new List<ScrollItemBase>();

        // Matches from the previous filter are parked first, so each call starts from a grid
        // without earlier results.
        _filteredItems.ForEach(e =>
        {
            GOManager.SetParent(_cacheContainer, e.Clip);
        }
        );
        _filteredItems.Clear();

        // An empty string searches only the current category's items, and every name contains the
        // empty string, so all of them return to the grid. Any other text searches all tools
        // across categories, ignoring case.
        if (string.IsNullOrEmpty(str))
        {
            fillterItemsList = _currentActiveItems;
            ShowClearFilterButton(false);
        }
        else
        {
            fillterItemsList = _allItemsList;
            ShowClearFilterButton(true);
        }

        foreach (var obj in fillterItemsList)
        {
            if (!obj.GetName().ToLower().Contains(str.ToLower()))
            {
                GOManager.SetParent(_cacheContainer, obj.Clip);
            }
            else
            {
                GOManager.SetParent(_scrollGrid.gameObject, obj.Clip);
                _filteredItems.Add(obj);
            }
        }

        // Re-lays out the grid and scrollbars for the new set of children.
        ApplyItems();
    }

    private void ApplyButtonsLock(CurrentPanelsE panels)
    {
        _constructionButton.GetButtonComp().isEnabled = !(panels == CurrentPanelsE.ConstructionPanel);
        _peopleButton.GetButtonComp().isEnabled = !(panels == CurrentPanelsE.PeoplePanel);
        _furnitureButton.GetButtonComp().isEnabled = !(panels == CurrentPanelsE.FurniturePanel);
        _trapsButton.GetButtonComp().isEnabled = !(panels == CurrentPanelsE.TrapsPanel);
    }

    /// <summary>
    /// Clears the search, then parks every tool in the cache and forgets the active set, so no tool
    /// stays in the grid.
    /// </summary>
    public void ResetItems()
    {
        ClearFilter();
        foreach (var obj in _allItemsList)
        {
            GOManager.SetParent(_cacheContainer, obj.Clip);
        }
        _currentActiveItems.Clear();
    }

    public void ApplyItems()
    {
        // Grid layout comes first, so the scroll view measures the repositioned items before its
        // scrollbars and position are reset.
        _scrollGrid.Reposition();
        _scrollViewComp.UpdatePosition();
        _scrollViewComp.UpdateScrollbars();
        _scrollViewComp.ResetPosition();
    }

    public void AddItemToScrollGrid(ScrollItemBase obj)
    {
        GOManager.SetParent(_scrollGrid.gameObject, obj.Clip);
        _currentActiveItems.Add(obj);
    }

    #region Buttons

    private void ConstructionButtonClick()
    {
        ChangePanel(CurrentPanelsE.ConstructionPanel);
    }

    private void PeopleButtonClick()
    {
        ChangePanel(CurrentPanelsE.PeoplePanel);
    }

    private void FurnitureButtonClick()
    {
        ChangePanel(CurrentPanelsE.FurniturePanel);
    }

    private void TrapsButtonClick()
    {
        ChangePanel(CurrentPanelsE.TrapsPanel);
    }

    private void BackButtonClick()
    {
        UpdateScrollBarValue(-1);
    }

    private void NextButtonClick()
    {
        UpdateScrollBarValue(+1);
    }

    /// <summary>
    /// Moves the scrollbar one step per click, where the step is 1 divided by the number of grid
    /// children beyond nine; with nine or fewer children, nothing moves. For 13 children the step
    /// is 0.25: going back from 0.1 gives 0 and going forward from 0.9 gives 1, because the value
    /// is clamped to the range 0 to 1.
    /// </summary>
    private void UpdateScrollBarValue(int direction)
    {
        var columnsCount = _scrollPanel.gameObject.transform.childCount;
        if (columnsCount <= 9) return;
        var step = (1.0f / (columnsCount - 9));
        float value = _scrollBar.value;

        if (direction < 0)
        {
            if (value - step >= 0) value += step * direction;
            else value = 0f;
        }
        else
        {
            if (value + step <= 1) value += step * direction;
            else value = 1f;
        }

        _scrollBar.value = value;
    }

    #endregion

    /// <summary>
    /// Drops only the lists and references before the base cleanup; the item clips themselves are
    /// not destroyed here.
    /// </summary>
    public override void Destruct()
    {
        _allItemsList.Clear();
        _currentActiveItems.Clear();
        _scrollGrid = null;
        _scrollPanel = null;
        _cacheContainer = null;
        base.Destruct();
    }
}
