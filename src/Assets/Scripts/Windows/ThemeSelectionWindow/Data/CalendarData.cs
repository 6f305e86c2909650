namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// Row of the calendar table: one day, its colour and the crowd map row spawned on it (0 for
    /// none).
    /// </summary>
    public class CalendarData
    {
        public int id;
        public int day;
        public int month;
        public int year;
        public CalendarDay.ColorE dayType;
        public int crowdSpawnTid;
    }
}
