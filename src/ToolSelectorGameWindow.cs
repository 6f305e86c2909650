/*
 * Builds the party's item picker from every prefab under Workshop/Tools, and keeps each item's
 * view either in a cache container or in the scroll grid. The tab panels get this window. The
 * shown list is rebuilt in three steps, in the order ApplyFilter uses them: ResetItems moves every
 * view back to the cache, AddItemToScrollGrid brings the chosen ones into the grid, and ApplyItems
 * lays them out and resets the scroll. SpawnStartGameItems places the room's starting items
 * through the same item objects.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.ToolSelectorGameWindow;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The party's item picker, on ToolSelectorWindow's pattern: decor, equipment and food tabs fill
/// one horizontal scroll grid from the loaded tool prefabs, each bound to its party item; hovering
/// an item shows its pop-up card.
/// </summary>
public class ToolSelectorGameWindow : WindowBase
{
    /// <summary>
    /// No is only the starting value, so the first ChangePanel call in Init is not skipped by its
    /// same-tab check.
    /// </summary>
    private enum CurrentPanelsE
    {
        No,
        DecorPanel,
        EquipmentPanel,
        FoodPanel
    }

    public PopUpItem popUpItem;

    private DecorPanel _decorPanel;
    private EquipmentPanel _equipmentPanel;
    private FoodPanel _foodPanel;
    private CurrentPanelsE _currentPanel = CurrentPanelsE.No;

    private UIGrid _scrollGrid;
    private UIPanel _scrollPanel;
    private UIScrollView _scrollViewComp;
    /// <summary>
    /// Parent of every item view the grid is not showing; views move between this container and the
    /// grid and are not created again.
    /// </summary>
    private GameObject _cacheContainer;

    /// <summary>
    /// Every item made in LoadObjectsToMemory, in the order Resources.LoadAll returned the prefabs;
    /// filters and searches pick from this list.
    /// </summary>
    private List<ScrollItemBase> _allItemsList = new List<ScrollItemBase>();
    private List<ScrollItemBase> _currentActiveItems = new List<ScrollItemBase>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        var go = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ToolSelectorGameWindow/ToolSelectorGameWindow"));
        base.Init(go.GetComponent<UIPanel>(), windowtid);

        AddButton(GOManager.GetChildByName(DragContent.gameObject, "DecorButton").GetComponent<UIButton>(), () => ChangePanel(CurrentPanelsE.DecorPanel));
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "EquipmentButton").GetComponent<UIButton>(), () => ChangePanel(CurrentPanelsE.EquipmentPanel));
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "FoodButton").GetComponent<UIButton>(), () => ChangePanel(CurrentPanelsE.FoodPanel));

        _decorPanel = new DecorPanel(GOManager.GetChildByName(DragContent.gameObject, "DecorGroup"), this);
        _equipmentPanel = new EquipmentPanel(GOManager.GetChildByName(DragContent.gameObject, "EquipmentGroup"), this);
        _foodPanel = new FoodPanel(GOManager.GetChildByName(DragContent.gameObject, "FoodGroup"), this);

        popUpItem = new PopUpItem(GOManager.GetChildByName(DragContent.gameObject, "PopUpItem"));
        _cacheContainer = GOManager.GetChildByName(DragContent.gameObject, "CacheContainer");

        var mainScrollView = GOManager.GetChildByName(DragContent.gameObject, "Horizontal");
        _scrollPanel = GOManager.GetChildByName(mainScrollView, "Scroll View").GetComponent<UIPanel>();
        _scrollGrid = _scrollPanel.gameObject.GetComponent<UIGrid>();
        _scrollViewComp = _scrollPanel.GetComponent<UIScrollView>();

        LoadObjectsToMemory();
        SetPosition(new Vector3(-640f, -360f, 0f));
        ChangePanel(CurrentPanelsE.DecorPanel);
        return this;
    }

    /// <summary>
    /// One scroll item per tool prefab, bound to the party item whose prefab it is.
    /// </summary>
    private void LoadObjectsToMemory()
    {
        List<PartyItemData> items = PartyData.GetItemData();
        foreach (GameObject prefab in Resources.LoadAll<GameObject>("Workshop/Tools"))
        {
            // Each view is created as a child of the grid and then moved to the cache container at
            // the end of the loop, so after loading none is in the grid until a panel or filter
            // adds it.
            var item = new ScrollItemBase(NGUITools.AddChild(_scrollGrid.gameObject, prefab));
            item.scrollContrainer = _scrollPanel.transform;
            // Matched by prefab name. When several party items share a prefab, only the first is
            // bound, and a prefab with no party item is still listed.
            PartyItemData data = items.Find(e => e.prefab == prefab.name);
            if (data != null) item.SetPartyItem(data);
            _allItemsList.Add(item);
            GOManager.SetParent(_cacheContainer, item.Clip);
        }
    }

    private void ChangePanel(CurrentPanelsE panel)
    {
        if (_currentPanel == panel) return;
        _currentPanel = panel;

        // All three tabs are hidden before one is shown, so only the chosen tab stays visible.
        _decorPanel.HidePanel();
        _equipmentPanel.HidePanel();
        _foodPanel.HidePanel();

        if (panel == CurrentPanelsE.DecorPanel) _decorPanel.ShowPanel();
        else if (panel == CurrentPanelsE.EquipmentPanel) _equipmentPanel.ShowPanel();
        else if (panel == CurrentPanelsE.FoodPanel) _foodPanel.ShowPanel();
    }

    public List<ScrollItemBase> GetFilteredItems(WorkshopSelectorObject.TypeGroupE filterType)
    {
        // An item whose bookmark list holds several types appears under each of them; the result
        // is a new list in load order.
        return _allItemsList.FindAll(e => e.GetBookmarksList().Contains(filterType));
    }

    public void ResetItems()
    {
        foreach (var obj in _allItemsList)
            GOManager.SetParent(_cacheContainer, obj.Clip);
        _currentActiveItems.Clear();
    }

    public void AddItemToScrollGrid(ScrollItemBase obj)
    {
        GOManager.SetParent(_scrollGrid.gameObject, obj.Clip);
        _currentActiveItems.Add(obj);
    }

    public void ApplyItems()
    {
        // The grid is laid out first, and only then does the scroll view recompute its bounds and
        // scrollbars from that layout and jump back to its start.
        _scrollGrid.Reposition();
        _scrollViewComp.UpdatePosition();
        _scrollViewComp.UpdateScrollbars();
        _scrollViewComp.ResetPosition();
    }

    /// <summary>
    /// Refreshes each item's price and count label after the player's items changed.
    /// </summary>
    public void UpdateList()
    {
        foreach (var obj in _allItemsList)
            obj.UpdateLaberAccordingToPriceAndCount();
    }

    /// <summary>
    /// Shows the items whose name holds the text, case-insensitive; an empty text shows them all.
    /// </summary>
    public void ApplyFilter(string str)
    {
        ResetItems();
        // Both sides are lowered, so "Lamp" matches "AM". The search runs over all items, not just
        // the open tab's.
        foreach (var obj in _allItemsList.FindAll(e => e.GetName().ToLower().Contains(str.ToLower())))
            AddItemToScrollGrid(obj);
        ApplyItems();
    }

    /// <summary>
    /// Places the starting items registered for the party's room, each at its start position.
    /// </summary>
    public void SpawnStartGameItems()
    {
        var room = PartyData.WinScreenData.RoomType;
        // Start items are listed for all rooms; only those registered for this party's room are
        // placed.
        foreach (var start in StartItemController.GetItemList().FindAll(e => e.room == room))
        {
            // Items without a party item are passed over, and a start entry whose id matches no
            // item is skipped.
            var item = _allItemsList.Find(e => e.GetPartyItem() != null && e.GetPartyItem().id == start.itemid);
            if (item == null) continue;
            // SpawnItem can give several edit items, and each one is moved to the same start
            // position.
            foreach (var editItem in item.SpawnItem(false))
                editItem.Clip.transform.position = start.position;
        }
    }

    public override void Destruct()
    {
        _allItemsList.Clear();
        _currentActiveItems.Clear();
        base.Destruct();
    }
}
