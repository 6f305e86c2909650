/*
 * Keeps the editor's warning lines in a grid. AddNewMessage makes a line from the WarningItem
 * prefab unless a line of that kind is already listed, and ClearAllMessages destroys every line.
 * CheckCountItemsFromStart rebuilds the list from scratch for the check before publishing.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The level editor's warnings: a list of messages, one per problem, each message at most once.
/// </summary>
public class WarningWindow : WindowBase
{
    private UIGrid _grid;
    private GameObject _itemPrefab;
    private List<WarningItem> _items = new List<WarningItem>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/WarningWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
        _itemPrefab = (GameObject)Resources.Load("Workshop/WarningItem");
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseButton").GetComponent<UIButton>(), () => HideOutWindow());
        SetPosition(new Vector3(0f, 120f, -100.0f));
        return this;
    }

    public void AddNewMessage(WarningItem.MessageTidE messageTid)
    {
        // A kind that is already listed is not added again, so the count equals the number of
        // distinct problems.
        if (_items.Exists(e => e.MessageTid == messageTid)) return;
        _items.Add(new WarningItem(NGUITools.AddChild(_grid.gameObject, _itemPrefab), messageTid));
        _grid.Reposition();
    }

    public int MessageCount()
    {
        return _items.Count;
    }

    public void ClearAllMessages()
    {
        _items.ForEach(e => e.Destruct());
        _items.Clear();
    }

    /// <summary>
    /// Checks the level before publishing; true when it has a problem (a warning was added).
    /// </summary>
    public bool CheckCountItemsFromStart()
    {
        // Clearing first drops earlier warnings, such as a duplicate track name, so the result
        // depends only on this check: an empty level gives one message and true, and any placed
        // item gives false.
        ClearAllMessages();
        if (WorkshopController.GetItemsList().Count == 0)
            AddNewMessage(WarningItem.MessageTidE.NoItemsOnLevel);
        return MessageCount() > 0;
    }

    public override void Destruct()
    {
        ClearAllMessages();
        base.Destruct();
    }
}
