namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// Row of the events table: an event name, its icon and up to six messages, "-" marking an
    /// unused slot.
    /// </summary>
    public class EventData
    {
        public int id;
        public string name;
        public string charIcon;
        public string eventMessage0;
        public string eventMessage1;
        public string eventMessage2;
        public string eventMessage3;
        public string eventMessage4;
        public string eventMessage5;
    }
}
