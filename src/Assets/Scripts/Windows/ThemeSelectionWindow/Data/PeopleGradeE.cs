namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// Guest grades; names and values match the first six of CalendarDay.ColorE, which code maps
    /// between by name.
    /// </summary>
    public enum PeopleGradeE
    {
        Closed = 0,
        Blue = 1,
        Common = 2,
        Yellow = 3,
        Red = 4,
        Velvet = 5
    }
}
