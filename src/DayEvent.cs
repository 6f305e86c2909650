using System;
using Assets.Scripts.Windows.ThemeSelectionWindow;

/// <summary>
/// A parsed calendar event with its triggers; currentCount counts down the days it has left.
/// </summary>
public class DayEvent
{
    public int id;
    public string name;
    public string description;
    public DayTrigger[] triggers;
    public int dayCount;
    public int currentCount;
    public CalendarDay.ColorE grade;
    public ThemeSelectionWindow.TypePartyE[] partyTypes;
    public bool isRandom;
    public DateTime date;

    /// <summary>
    /// True when any trigger of the event has this type; null triggers are skipped.
    /// </summary>
    public bool CheckTriggerType(DayEventsController.DayEventType type)
    {
        return GetDayTriggerByType(type) != null;
    }

    public DayTrigger GetDayTriggerByType(DayEventsController.DayEventType type)
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            if (triggers[i] != null && triggers[i].type == type)
            {
                return triggers[i];
            }
        }
        return null;
    }
}
