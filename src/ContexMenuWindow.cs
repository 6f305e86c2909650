/*
 * Builds the editor's context menu from its prefab and wires its Delete and Close buttons. Each
 * opening places the menu at the given point and takes the list of items to act on. Delete hands
 * each of those items to WorkshopController.DestroyItem, then hides the menu.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The level editor's right-click menu over the selected or hovered items; its Delete removes
/// them from the level.
/// </summary>
public class ContexMenuWindow : WindowBase
{
    private List<WorkshopEditItem> _items = new List<WorkshopEditItem>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/ContexMenuWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "DeleteButton").GetComponent<UIButton>(), DeleteClick);
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseButton").GetComponent<UIButton>(), () => HideOutWindow());
        CanShowInPlayMode = false;
        return this;
    }

    public void UpdateAndShow(Vector2 pos, List<WorkshopEditItem> items)
    {
        // The caller's list is held by reference, not copied.
        _items = items;
        SetPosition(new Vector3(pos.x, pos.y, 0f));
        ShowInWindow();
    }

    private void DeleteClick()
    {
        _items.ForEach(WorkshopController.DestroyItem);
        // A fresh list rather than Clear, so the caller's list is left intact and a second Delete
        // before the next UpdateAndShow destroys nothing.
        _items = new List<WorkshopEditItem>();
        HideOutWindow();
    }
}
