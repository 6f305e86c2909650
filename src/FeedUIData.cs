/*
 * Holds feed notification state: the notification list, an unread count and a saved scroll bar
 * position.
 */
using System.Collections.Generic;

public class FeedUIData
{
    private int _unreadNotifications;
    private float _scrollBarValue;

    private List<NotificationData> _notificationDataList = new List<NotificationData>();

    public FeedUIData()
    {

    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect this data.
    /// </summary>
    public List<NotificationData> GetNotificationDataList()
    {
        return _notificationDataList;
    }

    public void AddNotificationData(NotificationData data)
    {
        _notificationDataList.Add(data);
    }

    public int UnreadNotifications
    {
        get { return _unreadNotifications; }
        set { _unreadNotifications = value; }
    }

    public float ScrollBarValue
    {
        get { return _scrollBarValue; }
        set { _scrollBarValue = value; }
    }

    public void ClearData()
    {
        _notificationDataList.Clear();
        _unreadNotifications = 0;
        _scrollBarValue = 0;
    }

    /// <summary>
    /// Keeps only the last saveCount entries by removing the oldest from the front: 10 entries with
    /// saveCount 3 removes 7; the unread count and scroll value are left untouched.
    /// </summary>
    public void ClearAndSaveData(int saveCount)
    {
        if (_notificationDataList.Count > saveCount)
        {
            _notificationDataList.RemoveRange(0, _notificationDataList.Count - saveCount);
        }
    }
}
