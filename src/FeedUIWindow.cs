using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The party feed: a scrolled column of notifications (who said it and what), kept in
/// PartyData.FeedUIData so the feed survives the window; the HUD globe counts the unread ones.
/// </summary>
public class FeedUIWindow : WindowBase
{
    public enum ConditionTypeE
    {
        None
    }

    public enum AvatarTypeE
    {
        Default
    }

    private UIGrid _grid;
    private UIScrollBar _scrollBar;
    private GameObject _itemPrefab;
    private List<GameObject> _items = new List<GameObject>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/FeedUIWindow/FeedUIWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
        _scrollBar = GOManager.GetChildByName(DragContent.gameObject, "ScrollBar").GetComponent<UIScrollBar>();
        _itemPrefab = Resources.Load<GameObject>("Windows/FeedUIWindow/FeedItem");

        foreach (NotificationData data in PartyData.FeedUIData.GetNotificationDataList())
            CreateItem(data);
        _grid.Reposition();

        SetPosition(new Vector3(-960, 540, 0));
        return this;
    }

    private void CreateItem(NotificationData data)
    {
        GameObject item = NGUITools.AddChild(_grid.gameObject, _itemPrefab);
        GOManager.GetChildByName(item, "NameLabel").GetComponent<UILabel>().text = data.name;
        GOManager.GetChildByName(item, "TextLabel").GetComponent<UILabel>().text = data.text;
        _items.Add(item);
    }

    /// <summary>
    /// Adds a notification spoken by the named visitor; the text is the conversation's line. An
    /// unread one lights the HUD globe; the preview window pops it up.
    /// </summary>
    public void AddNotification(List<ConditionTypeE> conditions, string name, bool isRead, string convName)
    {
        NotificationData data = new NotificationData
        {
            id = PartyData.FeedUIData.GetNotificationDataList().Count,
            name = name,
            text = Lang.Transl(convName)
        };
        PartyData.FeedUIData.AddNotificationData(data);
        CreateItem(data);
        _grid.Reposition();

        if (!isRead && WindowsController.Instance.GameHUDWindow != null)
            WindowsController.Instance.GameHUDWindow.SetActiveEarth();
        if (WindowsController.Instance.NotificationPreviewWindow != null)
            WindowsController.Instance.NotificationPreviewWindow.ShowMessage(data);
    }

    /// <summary>
    /// Opens at the place the feed was left at.
    /// </summary>
    public void SetScrollStartPosition()
    {
        _scrollBar.value = PartyData.FeedUIData.ScrollBarValue;
    }

    /// <summary>
    /// Scrolls down to the newest notification after the delay.
    /// </summary>
    public void TweenNotification(float delay)
    {
        HOTween.To(_scrollBar, 0.5f, new TweenParms().Prop("value", 1f).Delay(delay));
    }

    public void ScrollUp(float step)
    {
        SetScroll(_scrollBar.value - step);
    }

    public void ScrollDown(float step)
    {
        SetScroll(_scrollBar.value + step);
    }

    private void SetScroll(float value)
    {
        _scrollBar.value = value;
        PartyData.FeedUIData.ScrollBarValue = _scrollBar.value;
    }

    public override void Destruct()
    {
        _items.Clear();
        base.Destruct();
    }
}
