/// <summary>
/// Row of the feed table: one notification the feed window shows.
/// </summary>
public class NotificationData
{
    public int id;
    public string name;
    public string text;
}
