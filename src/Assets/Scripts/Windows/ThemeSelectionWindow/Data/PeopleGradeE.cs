namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// Guest grades; names match the first six of CalendarDay.ColorE, which code maps between by
    /// name. The guest grades are numbered from 1 in the order Enum.GetValues gives them, Closed
    /// after them: GameHUDWindow.GetRandPeoples takes a grade's value as its index there plus one.
    /// </summary>
    public enum PeopleGradeE
    {
        Closed = 6,
        Blue = 1,
        Common = 2,
        Yellow = 3,
        Red = 4,
        Velvet = 5
    }
}
