/*
 * Data record for a dialog character: id, name, face and faction colour.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class DialogNpcData
    {
        public int id;
        public string name;
        public string face;
        public CalendarDay.ColorE faction;
    }
}
