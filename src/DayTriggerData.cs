/// <summary>
/// Data record for a trigger: an id, type strings, info and a float value.
/// </summary>
public class DayTriggerData
{
    public int id;
    public string type;
    public string modificatorType;
    public string info;
    public float value;
}
