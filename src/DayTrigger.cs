/// <summary>
/// A parsed day trigger: which value it changes and how.
/// </summary>
public class DayTrigger
{
    public int id;
    public DayEventsController.DayEventType type;
    public DayEventsController.ModificatorType modType;
    public float value;
}
