namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// Row of the experience table: the experience a level needs and its unlock tag.
    /// </summary>
    public class ExpData
    {
        public int id;
        public int needExp;
        public string fixedTag;
    }
}
