using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

/// <summary>
/// Data record for a day event: name, description, date parts, trigger ids, random flag, day count,
/// party types and a grade string.
/// </summary>
public class DayEventData
{
    public int id;
    public string name;
    public string description;
    public int day;
    public int month;
    public int year;
    public int[] triggers;
    public bool isRandom;
    public int dayCount;
    public string[] partyTypes;
    public string grade;
}
